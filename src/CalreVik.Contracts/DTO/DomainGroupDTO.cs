/*
 * Describes a domain group for transfer under the contract name DomainGroup; Id and DisplayOrder
 * are nullable, so either can be sent empty, and both strings may also be null.
 */
using CalreVik.Connectivity.Common;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO
{
    [DataContract(Name = "DomainGroup")]
    [DebuggerDisplay("DomainGroupDTO Id={Id}")]
    public class DomainGroupDTO
    {
        [DataMember]
        public long? Id { get; set; }
        [DataMember]
        public string InternalName { get; set; }
        [DataMember]
        public string InternalDescription { get; set; }
        [DataMember]
        public int? DisplayOrder { get; set; }
    }

}
