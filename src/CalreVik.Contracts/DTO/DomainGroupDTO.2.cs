/*
 * Carries one 'DomainGroup' row under the contract name "DomainGroup": a nullable key, a name, a
 * description and a sort position, with no behaviour of its own.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;


namespace CalreVik.Contracts.DTO
{
    /// <summary>
    /// Represents the Data Contract DTO instance of table 'DomainGroup'.
    /// </summary>
    [DebuggerDisplay("DomainGroupDTO Id={Id}")]
    [DataContract(Name = "DomainGroup")]
    public class DomainGroupDTO
    {
        [DataMember]
        public Int64? Id { get; set; }
        [DataMember]
        public String InternalName { get; set; }
        [DataMember]
        public String InternalDescription { get; set; }
        /// <summary>
        /// DisplayOrder is nullable, so a group can be sent with no position at all.
        /// </summary>
        [DataMember]
        public Int32? DisplayOrder { get; set; }
    }
}
