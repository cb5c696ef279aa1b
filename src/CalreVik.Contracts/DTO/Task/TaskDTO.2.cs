/*
 * Serializable task record with a name, description, optional deadline and Done flag. It also
 * holds creation, update and deletion pairs of time and user id.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.Task
{
    [DebuggerDisplay("TaskDTO Id={Id}")]
    [DataContract(Name="Task")]
    public class TaskDTO
    {
        [DataMember]
        public long? Id { get; set; }
        [DataMember]
        public string InternalName { get; set; }
        [DataMember]
        public string InternalDescription { get; set; }
        /// <summary>
        /// Nullable, so a task may have no deadline.
        /// </summary>
        [DataMember]
        public DateTime? DeadLine { get; set; }
        /// <summary>
        /// A plain bool, so Done is always serialized and defaults to false when not supplied.
        /// </summary>
        [DataMember]
        public bool Done { get; set; }
        [DataMember]
        public DateTime? CreationTime { get; set; }
        [DataMember]
        public long? CreationUserId { get; set; }
        [DataMember]
        public DateTime? UpdateTime { get; set; }
        [DataMember]
        public long? UpdateUserId { get; set; }
        [DataMember]
        public DateTime? DeleteTime { get; set; }
        [DataMember]
        public long? DeleteUserId { get; set; }
    }
}
