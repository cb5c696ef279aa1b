/*
 * Serializable task-state lookup with a name, description, display colour string, display order,
 * and IsStart and IsFinal flags.
 */
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.Task
{
    [DebuggerDisplay("TaskStateDTO Id={Id}")]
    [DataContract(Name="TaskState")]
    public class TaskStateDTO
    {
        [DataMember]
        public long? Id { get; set; }
        [DataMember]
        public string InternalName { get; set; }
        [DataMember]
        public string InternalDescription { get; set; }
        [DataMember]
        public string DisplayColor { get; set; }
        [DataMember]
        public int? DisplayOrder { get; set; }
        /// <summary>
        /// Nullable bools, so each flag can be true, false or unset.
        /// </summary>
        [DataMember]
        public bool? IsStart { get; set; }
        [DataMember]
        public bool? IsFinal { get; set; }
    }
}
