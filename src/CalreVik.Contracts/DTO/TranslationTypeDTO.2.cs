/*
 * Carries one 'TranslationType' row under the contract name "TranslationType": a nullable key, a
 * name, a description and a nullable sort position.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;


namespace CalreVik.Contracts.DTO
{
    /// <summary>
    /// Represents the Data Contract DTO instance of table 'TranslationType'.
    /// </summary>
    [DebuggerDisplay("TranslationTypeDTO Id={Id}")]
    [DataContract(Name = "TranslationType")]
    public class TranslationTypeDTO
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
