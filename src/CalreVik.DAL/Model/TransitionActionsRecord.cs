/*
 * Attaches one action to one transition by their ids, with an optional ExecutionOrder and links to
 * both records; its own key decides IsNew.
 */
using System.Diagnostics;
using CalreVik.Framework.DAL.Types;

namespace CalreVik.DAL.Model
{
    [DebuggerDisplay("TransitionActionsRecord Id={TransitionActionId}")]
    public class TransitionActionsRecord : IKeyedEntity
    {
        public long TransitionActionId { get; set; }
        public long TransitionId { get; set; }
        public long ActionId { get; set; }
        /// <summary>
        /// ExecutionOrder is nullable, so code that orders actions by it must decide where unset
        /// entries go.
        /// </summary>
        public int? ExecutionOrder { get; set; }

        public virtual ActionsRecord Actions { get; set; }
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
            get { return TransitionActionId == 0 ? (long?)null : TransitionActionId; }
        }
    }
}
