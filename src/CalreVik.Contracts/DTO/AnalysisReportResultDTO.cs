/*
 * Carries an analysis report result across a service boundary under the contract name
 * AnalysisReportResult; only members marked DataMember are serialized.
 */
using CalreVik.Connectivity.Common;
using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO
{

    [DataContract(Name = "AnalysisReportResult")]
    [DebuggerDisplay("AnalysisReportResultDTO Id={Id}")]
    public class AnalysisReportResultDTO
    {
        [DataMember]
        public long? Id { get; set; }
        /// <summary>
        /// MetadataId is not nullable, so a payload that omits it deserializes to 0.
        /// </summary>
        [DataMember]
        public long MetadataId { get; set; }
        [DataMember]
        public string Result { get; set; }
        [DataMember]
        public long? DurationTimeTicks { get; set; }
        [DataMember]
        public DateTime? CreationTime { get; set; }
        [DataMember]
        public long? CreationUserId { get; set; }
    }

}
