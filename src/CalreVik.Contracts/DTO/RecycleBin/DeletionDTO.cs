
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.RecycleBin
{
    /// <summary>
    /// Deletion DTO.
    ///
    /// </summary>
    [DebuggerDisplay("DeletionDTO Id={Id}")]
    [DataContract(Name = "Deletion")]
    public class DeletionDTO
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
        /// Gets or sets the delete type identifier.
        /// </summary>
        /// <value>
        /// The delete type identifier.
        /// </value>
        [DataMember]
        public long? DeleteTypeId { get; set; }

        /// <summary>
        /// Gets or sets the schedule execution identifier.
        /// </summary>
        /// <value>
        /// The schedule execution identifier.
        /// </value>
        [DataMember]
        public long? ScheduleExecutionId { get; set; }
    }
}
