using System;
using System.Diagnostics;
using System.Runtime.Serialization;


namespace CalreVik.Contracts.DTO
{
    /// <summary>
    /// Represents the Data Contract DTO instance of table 'MetadataTypeMenu'.
    /// </summary>
    [DebuggerDisplay("MetadataTypeMenuDTO Id={Id}")]
    [DataContract(Name = "MetadataTypeMenu")]
    public class MetadataTypeMenuDTO
    {
        /// <summary>
        /// Both link ids are non-nullable Int64. If unset they carry 0, not absent.
        /// </summary>
        [DataMember]
        public Int64? Id { get; set; }
        [DataMember]
        public Int64 MetadataTypeId { get; set; }
        [DataMember]
        public Int64 MenuId { get; set; }
    }
}
