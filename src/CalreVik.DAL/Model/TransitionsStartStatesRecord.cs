/*
 * Pairs one transition with one state by TransitionId and StateId, with navigations to both; its
 * constructor sets nothing beyond default values.
 */
using System.Diagnostics;
using CalreVik.Framework.DAL.Types;

namespace CalreVik.DAL.Model
{
    [DebuggerDisplay("TransitionsStartStatesRecord Id={TransitionsStartStatesId}")]
    public class TransitionsStartStatesRecord : IKeyedEntity
    {
        public TransitionsStartStatesRecord()
        {
        }

        public long TransitionsStartStatesId { get; set; }
        public long StateId { get; set; }
        public long TransitionId { get; set; }

        public virtual StatesRecord States { get; set; }
        public virtual TransitionsRecord Transitions { get; set; }

        public bool IsNew
        {
            get
            {
                return (EntityId == null);
            }
        }

        public long? EntityId
        {
            // A new instance has key 0, so EntityId is null and IsNew is true until the key is
            // set.
            get { return TransitionsStartStatesId == 0 ? (long?)null : TransitionsStartStatesId; }
        }
    }
}
