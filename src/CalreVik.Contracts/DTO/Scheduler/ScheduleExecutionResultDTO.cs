
using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.Scheduler
{
    /// <summary>
    /// Schedule Execution Job Result
    /// </summary>
    [DebuggerDisplay("ScheduleExecutionResultDTO Id={Id}")]
    [DataContract(Name = "ScheduleExecutionResult")]
    public class ScheduleExecutionResultDTO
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
        /// Gets or sets the association identifier.
        /// </summary>
        /// <value>
        /// The association identifier.
        /// </value>
        [DataMember]
        public long? AssociationId { get; set; }

        /// <summary>
        /// Gets or sets the metadata identifier.
        /// </summary>
        /// <value>
        /// The metadata identifier.
        /// </value>
        [DataMember]
        public long? MetadataId { get; set; }

        /// <summary>
        /// Gets or sets the schedule execution identifier.
        /// </summary>
        /// <value>
        /// The schedule execution identifier.
        /// </value>
        [DataMember]
        public long ScheduleExecutionId { get; set; }

        /// <summary>
        /// Gets or sets the schedule execution result status identifier.
        /// </summary>
        /// <value>
        /// The schedule execution result status identifier.
        /// </value>
        [DataMember]
        public long ScheduleExecutionResultStatusId { get; set; }

        /// <summary>
        /// Gets or sets the schedule execution result message identifier.
        /// </summary>
        /// <value>
        /// The schedule execution result message identifier.
        /// </value>
        [DataMember]
        public long? ScheduleExecutionResultMessageId { get; set; }

        /// <summary>
        /// Gets or sets the approve time.
        /// </summary>
        /// <value>
        /// The approve time.
        /// </value>
        [DataMember]
        public DateTime? ApproveTime { get; set; }

        /// <summary>
        /// Gets or sets the approve user id.
        /// </summary>
        /// <value>
        /// The approve user id.
        /// </value>
        [DataMember]
        public long? ApproveUserId { get; set; }
    }
}
