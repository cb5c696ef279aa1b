/*
 * Names a metadata creation origin under the contract name MetadataCreationOrigin, carrying only a
 * nullable id, an internal name and an internal description.
 */
using CalreVik.Connectivity.Common;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO
{
    [DataContract(Name = "MetadataCreationOrigin")]
    [DebuggerDisplay("MetadataCreationOriginDTO Id={Id}")]
    public class MetadataCreationOriginDTO
    {
        [DataMember]
        public long? Id { get; set; }
        [DataMember]
        public string InternalName { get; set; }
        [DataMember]
        public string InternalDescription { get; set; }
    }

}
