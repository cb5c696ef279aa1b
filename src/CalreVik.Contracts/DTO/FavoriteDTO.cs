/*
 * Pairs a metadata id with a user id under the contract name Favorite; all three ids are nullable,
 * so any of them may travel empty.
 */
using CalreVik.Connectivity.Common;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO
{
    [DataContract(Name = "Favorite")]
    [DebuggerDisplay("FavoriteDTO Id={Id}")]
    public class FavoriteDTO
    {
        [DataMember]
        public long? Id { get; set; }
        [DataMember]
        public long? MetadataId { get; set; }
        [DataMember]
        public long? UserId { get; set; }
    }

}
