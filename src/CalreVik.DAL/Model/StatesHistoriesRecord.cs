/*
 * Ties a task to a task state through TaskId and TaskStateId. It records who created and last
 * updated the entry and when, plus a free-text comment, with navigations to the task, the state
 * and two users.
 */
using System.Diagnostics;
using CalreVik.Framework.DAL.Types;

namespace CalreVik.DAL.Model
{
    [DebuggerDisplay("StatesHistoriesRecord Id={StateHistoryId}")]
    public class StatesHistoriesRecord : IKeyedEntity
    {
        public long StateHistoryId { get; set; }
        public long TaskId { get; set; }
        public long TaskStateId { get; set; }
        /// <summary>
        /// Both user ids are nullable while CreationTime is not, so an entry always holds a
        /// creation time value but may have no creating user.
        /// </summary>
        public long? CreationUserId { get; set; }
        public System.DateTime CreationTime { get; set; }
        public long? UpdateUserId { get; set; }
        public System.DateTime? UpdateTime { get; set; }
        public string Comment { get; set; }

        public virtual UsersRecord Users { get; set; }
        public virtual TasksRecord Tasks { get; set; }
        public virtual TaskStatesRecord TaskStates { get; set; }
        public virtual UsersRecord Users1 { get; set; }

        public bool IsNew
        {
            get
            {
                return (EntityId == null);
            }
        }

        public long? EntityId
        {
            get { return StateHistoryId == 0 ? (long?)null : StateHistoryId; }
        }
    }
}
