/*
 * Pairs one domain id with one domain group id under the contract name DomainInDomainGroup; both
 * keys are non-nullable longs, so omitting either yields 0 rather than null.
 */
using CalreVik.Connectivity.Common;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO
{
    [DataContract(Name = "DomainInDomainGroup")]
    [DebuggerDisplay("DomainInDomainGroupDTO Id={Id}")]
    public class DomainInDomainGroupDTO
    {
        [DataMember]
        public long? Id { get; set; }
        [DataMember]
        public long DomainId { get; set; }
        [DataMember]
        public long DomainGroupId { get; set; }
    }

}
