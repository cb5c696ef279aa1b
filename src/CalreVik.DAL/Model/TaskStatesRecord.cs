/*
 * Describes one possible task state with a name, description, color, optional order and nullable
 * start and final flags, along with the state history entries that refer to it; a zero key marks
 * it unsaved.
 */
using CalreVik.Framework.DAL.Types;
using System.Collections.Generic;
using System.Diagnostics;

namespace CalreVik.DAL.Model
{
    [DebuggerDisplay("TaskStatesRecord Id={TaskStateId}")]
    public class TaskStatesRecord : IKeyedEntity
    {
        public TaskStatesRecord()
        {
            StatesHistories = new HashSet<StatesHistoriesRecord>();
        }

        public long TaskStateId { get; set; }
        public string InternalName { get; set; }
        public string InternalDescription { get; set; }
        public string DisplayColor { get; set; }
        public int? DisplayOrder { get; set; }
        /// <summary>
        /// IsStart and IsFinal are bool?, so each can be true, false or unset, unlike the plain
        /// bools on StatesRecord.
        /// </summary>
        public bool? IsStart { get; set; }
        public bool? IsFinal { get; set; }

        public virtual ICollection<StatesHistoriesRecord> StatesHistories { get; set; }

        public bool IsNew
        {
            get
            {
                return (EntityId == null);
            }
        }

        public long? EntityId
        {
            get { return TaskStateId == 0 ? (long?)null : TaskStateId; }
        }
    }
}
