/*
 * Serializable data contract, exposed as MetadataSubscription, carrying three optional numeric
 * identifiers and one flag.
 */
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO
{
    [DataContract(Name = "MetadataSubscription")]
    [DebuggerDisplay("MetadataSubscriptionDTO Id={Id}")]
    public class MetadataSubscriptionDTO
    {
        /// <summary>
        /// Nullable, so null means no identifier is set.
        /// </summary>
        [DataMember]
        public long? Id { get; set; }
        
        [DataMember]
        public long? MetadataId { get; set; }
        
        [DataMember]
        public long? UserId { get; set; }
        
        /// <summary>
        /// Not nullable, so it is false when not set.
        /// </summary>
        [DataMember]
        public bool IsParentMetadata { get; set; }
    }
}
