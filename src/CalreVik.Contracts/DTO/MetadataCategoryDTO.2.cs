/*
 * Carries one 'MetadataCategory' row under the contract name "MetadataCategory". It holds an
 * optional link to a metadata family, naming, a sort position and a colour.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;


namespace CalreVik.Contracts.DTO
{
    /// <summary>
    /// Represents the Data Contract DTO instance of table 'MetadataCategory'.
    /// </summary>
    [DebuggerDisplay("MetadataCategoryDTO Id={Id}")]
    [DataContract(Name = "MetadataCategory")]
    public class MetadataCategoryDTO
    {
        [DataMember]
        public Int64? Id { get; set; }
        [DataMember]
        public Int64? MetadataFamilyId { get; set; }
        [DataMember]
        public String InternalName { get; set; }
        [DataMember]
        public String InternalDescription { get; set; }
        [DataMember]
        public Int32? DisplayOrder { get; set; }
        /// <summary>
        /// Color is a free string. No format is checked here.
        /// </summary>
        [DataMember]
        public String Color { get; set; }
    }
}
