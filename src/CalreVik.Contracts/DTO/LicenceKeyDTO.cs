/*
 * Holds a key string and the id of its module under the contract name LicenceKey; Id and ModuleId
 * are nullable and may be sent empty.
 */
using CalreVik.Connectivity.Common;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO
{
    [DataContract(Name = "LicenceKey")]
    [DebuggerDisplay("LicenceKeyDTO Id={Id}")]
    public class LicenceKeyDTO
    {
        [DataMember]
        public long? Id { get; set; }
        [DataMember]
        public string Key { get; set; }
        [DataMember]
        public long? ModuleId { get; set; }
    }

}
