
using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.ImpactAnalysis
{
    /// <summary>
    /// Impact analysis visualization histories DTO.
    /// </summary>
    [DebuggerDisplay("ImpactAnalysisVisualizationHistoriesDTO Id={Id}")]
    [DataContract(Name = "ImpactAnalysisVisualizationHistories")]
    public class ImpactAnalysisVisualizationHistoriesDTO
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
        /// Gets or sets the impact analysis identifier.
        /// </summary>
        /// <value>
        /// The impact analysis identifier.
        /// </value>
        [DataMember]
        public long? ImpactAnalysisId { get; set; }

        /// <summary>
        /// Gets or sets the visualization time.
        /// </summary>
        /// <value>
        /// The visualization time.
        /// </value>
        [DataMember]
        public DateTime? VisualizationTime { get; set; }

        /// <summary>
        /// Gets or sets the visualization user id.
        /// </summary>
        /// <value>
        /// The visualization user id.
        /// </value>
        [DataMember]
        public long? VisualizationUserId { get; set; }
    }
}
