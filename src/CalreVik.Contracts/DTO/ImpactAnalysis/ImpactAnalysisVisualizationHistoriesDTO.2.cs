/*
 * Serializable history row holding an impact-analysis id plus a visualization time and user id,
 * all nullable.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.ImpactAnalysis
{
    /// <summary>
    /// The contract name keeps the plural "Histories" from the class name.
    /// </summary>
    [DebuggerDisplay("ImpactAnalysisVisualizationHistoriesDTO Id={Id}")]
    [DataContract(Name="ImpactAnalysisVisualizationHistories")]
    public class ImpactAnalysisVisualizationHistoriesDTO
    {
        [DataMember]
        public long? Id { get; set; }
        [DataMember]
        public long? ImpactAnalysisId { get; set; }
        [DataMember]
        public DateTime? VisualizationTime { get; set; }
        [DataMember]
        public long? VisualizationUserId { get; set; }
    }
}
