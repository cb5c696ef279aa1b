/*
 * Serializable assignment linking a task id to a user id and a role id, all nullable. It also
 * carries a comment and creation and deletion pairs of time and user id.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.Task
{
    [DebuggerDisplay("AssignmentDTO Id={Id}")]
    [DataContract(Name="Assignment")]
    public class AssignmentDTO
    {
        [DataMember]
        public long? Id { get; set; }
        [DataMember]
        public long? TaskId { get; set; }
        [DataMember]
        public long? UserId { get; set; }
        [DataMember]
        public long? RoleId { get; set; }
        [DataMember]
        public string Comment { get; set; }
        [DataMember]
        public DateTime? CreationTime { get; set; }
        [DataMember]
        public long? CreationUserId { get; set; }
        /// <summary>
        /// Deletion is carried as a time and user pair rather than as a flag.
        /// </summary>
        [DataMember]
        public DateTime? DeleteTime { get; set; }
        [DataMember]
        public long? DeleteUserId { get; set; }
    }
}
