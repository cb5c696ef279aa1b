using System;
using System.Diagnostics;
using System.Runtime.Serialization;


namespace CalreVik.Contracts.DTO
{
    /// <summary>
    /// Represents the Data Contract DTO instance of table 'DomainInDomainGroup'.
    /// </summary>
    [DebuggerDisplay("DomainInDomainGroupDTO Id={Id}")]
    [DataContract(Name = "DomainInDomainGroup")]
    public class DomainInDomainGroupDTO
    {
        /// <summary>
        /// Only this Id is nullable. Both link ids are plain Int64 and read 0 when not set.
        /// </summary>
        [DataMember]
        public Int64? Id { get; set; }
        /// <summary>
        /// DomainId and DomainGroupId are never null, so an unset link carries 0 rather than being
        /// absent.
        /// </summary>
        [DataMember]
        public Int64 DomainId { get; set; }
        [DataMember]
        public Int64 DomainGroupId { get; set; }
    }
}
