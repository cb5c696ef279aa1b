
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.Scheduler
{
    /// <summary>
    /// Schedule Technology
    /// </summary>
    [DebuggerDisplay("ScheduleTechnologyDTO Id={Id}")]
    [DataContract(Name = "ScheduleTechnology")]
    public class ScheduleTechnologyDTO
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
        /// Gets or sets the display order.
        ///
        /// </summary>
        /// <value>
        /// The display order.
        /// </value>
        [DataMember]
        public int? DisplayOrder { get; set; }

        /// <summary>
        /// Gets or sets the name of the Job to be called.
        /// </summary>
        /// <value>
        /// The name of the job.
        /// </value>
        [DataMember]
        public string JobInternalName { get; set; }

        /// <summary>
        /// Gets or sets the name of the category for the job to be called.
        /// </summary>
        /// <value>
        /// The name of the category.
        /// </value>
        [DataMember]
        public string CategoryInternalName { get; set; }

        /// <summary>
        /// Gets or sets the default schedule agent identifier.
        /// </summary>
        /// <value>
        /// The default schedule agent identifier.
        /// </value>
        [DataMember]
        public long? DefaultScheduleAgentId { get; set; }
    }
}
