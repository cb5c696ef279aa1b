
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.Scheduler
{
    /// <summary>
    /// Schedule Execution Job Result Message
    /// </summary>
    [DebuggerDisplay("ScheduleExecutionResultMessageDTO Id={Id}")]
    [DataContract(Name = "ScheduleExecutionResultMessage")]
    public class ScheduleExecutionResultMessageDTO
    {
        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>
        /// The id.
        /// </value>
        [DataMember]
        public long? Id { get; set; }

        /// <summary>
        /// Gets or sets the name of the internal.
        /// </summary>
        /// <value>
        /// The name of the internal.
        /// </value>
        [DataMember]
        public string InternalName { get; set; }

        /// <summary>
        /// Gets or sets the internal description.
        /// </summary>
        /// <value>
        /// The internal description.
        /// </value>
        [DataMember]
        public string InternalDescription { get; set; }

        /// <summary>
        /// Gets or sets the message complement information.
        /// </summary>
        /// <value>
        /// The message complement.
        /// </value>
        [DataMember]
        public string MessageComplement { get; set; }
    }
}
