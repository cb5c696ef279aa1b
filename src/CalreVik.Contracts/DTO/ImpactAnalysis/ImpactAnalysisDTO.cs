
using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.ImpactAnalysis
{
    /// <summary>
    /// Impact analysis DTO.
    /// </summary>
    [DebuggerDisplay("ImpactAnalysisDTO Id={Id}")]
    [DataContract(Name = "ImpactAnalysis")]
    public class ImpactAnalysisDTO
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
        /// Gets or sets the metadata identifier.
        /// </summary>
        /// <value>
        /// The metadata identifier.
        /// </value>
        [DataMember]
        public long? MetadataId { get; set; }

        /// <summary>
        /// Gets or sets the internal description.
        /// </summary>
        /// <value>
        /// The internal description.
        /// </value>
        [DataMember]
        public string InternalDescription { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is published.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is published; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool IsPublished { get; set; }

        /// <summary>
        /// Gets or sets the content.
        /// </summary>
        /// <value>
        /// The content.
        /// </value>
        [DataMember]
        public string Content { get; set; }

        /// <summary>
        /// Gets or sets the creation time.
        /// </summary>
        /// <value>
        /// The creation time.
        /// </value>
        [DataMember]
        public DateTime? CreationTime { get; set; }

        /// <summary>
        /// Gets or sets the creation user id.
        /// </summary>
        /// <value>
        /// The creation user id.
        /// </value>
        [DataMember]
        public long? CreationUserId { get; set; }

        /// <summary>
        /// Gets or sets the update time.
        /// </summary>
        /// <value>
        /// The update time.
        /// </value>
        [DataMember]
        public DateTime? UpdateTime { get; set; }

        /// <summary>
        /// Gets or sets the update user id.
        /// </summary>
        /// <value>
        /// The update user id.
        /// </value>
        [DataMember]
        public long? UpdateUserId { get; set; }

        /// <summary>
        /// Gets or sets the delete time.
        /// </summary>
        /// <value>
        /// The delete time.
        /// </value>
        [DataMember]
        public DateTime? DeleteTime { get; set; }

        /// <summary>
        /// Gets or sets the delete user id.
        /// </summary>
        /// <value>
        /// The delete user id.
        /// </value>
        [DataMember]
        public long? DeleteUserId { get; set; }
    }
}
