/*
 * Holds one task with a name, description, optional deadline, a Done flag, and creation, update
 * and deletion audit fields. It also has three user navigations and collections for assignments,
 * metadata links and state histories, each started empty. A zero TaskId makes EntityId null and
 * IsNew true.
 */
using CalreVik.Framework.DAL.Types;
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace CalreVik.DAL.Model
{
    [DebuggerDisplay("Tasks Id={TaskId}")]
    public class TasksRecord : IKeyedEntity, ILogicalDeleteEntity
    {
        public TasksRecord()
        {
            Assignment = new HashSet<AssignmentRecord>();
            MetadataTasks = new HashSet<MetadataTasksRecord>();
            StatesHistories = new HashSet<StatesHistoriesRecord>();
        }

        public long TaskId { get; set; }
        public string InternalName { get; set; }
        public string InternalDescription { get; set; }
        public DateTime CreationTime { get; set; }
        public long? CreationUserId { get; set; }
        public DateTime? UpdateTime { get; set; }
        public long? UpdateUserId { get; set; }
        public DateTime? DeleteTime { get; set; }
        public long? DeleteUserId { get; set; }
        /// <summary>
        /// DeadLine is nullable, so a task may have no deadline; Done is stored separately and is
        /// not derived from it or from StatesHistories.
        /// </summary>
        public DateTime? DeadLine { get; set; }
        public bool Done { get; set; }

        public virtual UsersRecord Users { get; set; }
        public virtual UsersRecord Users1 { get; set; }
        public virtual UsersRecord Users2 { get; set; }
        public virtual ICollection<AssignmentRecord> Assignment { get; set; }
        public virtual ICollection<MetadataTasksRecord> MetadataTasks { get; set; }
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
            // After a key such as 42 is set, this returns 42 and IsNew turns false.
            get { return TaskId == 0 ? (long?)null : TaskId; }
        }
    }
}
