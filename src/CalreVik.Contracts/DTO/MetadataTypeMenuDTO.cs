/*
 * Pairs a metadata type id with a menu id under the contract name MetadataTypeMenu; both are plain
 * longs, so an unset one is sent as 0.
 */
using CalreVik.Connectivity.Common;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO
{
    [DataContract(Name = "MetadataTypeMenu")]
    [DebuggerDisplay("MetadataTypeMenuDTO Id={Id}")]
    public class MetadataTypeMenuDTO
    {
        [DataMember]
        public long? Id { get; set; }
        [DataMember]
        public long MetadataTypeId { get; set; }
        [DataMember]
        public long MenuId { get; set; }
    }

}
