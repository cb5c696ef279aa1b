/*
 * Describes a licence module under the contract name LicenceModule, with an optional id, a name, a
 * description and an optional display order.
 */
using CalreVik.Connectivity.Common;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO
{
    [DataContract(Name = "LicenceModule")]
    [DebuggerDisplay("LicenceModuleDTO Id={Id}")]
    public class LicenceModuleDTO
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
