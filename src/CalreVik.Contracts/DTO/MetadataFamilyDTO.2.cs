/*
 * Carries one 'MetadataFamily' row under the contract name "MetadataFamily": a nullable key, a
 * name, a description and a nullable sort position.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;


namespace CalreVik.Contracts.DTO
{
    /// <summary>
    /// Represents the Data Contract DTO instance of table 'MetadataFamily'.
    /// </summary>
    [DebuggerDisplay("MetadataFamilyDTO Id={Id}")]
    [DataContract(Name = "MetadataFamily")]
    public class MetadataFamilyDTO
    {
        [DataMember]
        public Int64? Id { get; set; }
        [DataMember]
        public String InternalName { get; set; }
        [DataMember]
        public String InternalDescription { get; set; }
        [DataMember]
        public Int32? DisplayOrder { get; set; }
    }
}
