/*
 * Carries one metadata instance under the contract name MetadataInstance: its Uid string, its
 * metadata type, a composite key string, creation, update and deletion audit stamps and a deletion
 * id.
 */
using CalreVik.Connectivity.Common;
using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO
{

    [DataContract(Name = "MetadataInstance")]
    [DebuggerDisplay("MetadataInstanceDTO Id={Id}")]
    public class MetadataInstanceDTO
    {
        [DataMember]
        public long? Id { get; set; }
        [DataMember]
        public string Uid { get; set; }
        [DataMember]
        public long? MetadataTypeId { get; set; }
        [DataMember]
        public string CompositeKey { get; set; }
        [DataMember]
        public DateTime? CreationTime { get; set; }
        /// <summary>
        /// CreationUserId is a plain long while the update and delete user ids are nullable, so it
        /// is always serialized, as 0 when never set.
        /// </summary>
        [DataMember]
        public long CreationUserId { get; set; }
        [DataMember]
        public DateTime? UpdateTime { get; set; }
        [DataMember]
        public long? UpdateUserId { get; set; }
        [DataMember]
        public DateTime? DeleteTime { get; set; }
        [DataMember]
        public long? DeleteUserId { get; set; }
        [DataMember]
        public long? DeletionId { get; set; }
    }

}
