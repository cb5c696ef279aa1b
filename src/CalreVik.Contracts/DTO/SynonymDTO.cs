/*
 * Describes a synonym record under the contract name Synonym, with a name, description, an Applied
 * flag, an optional display order and creation, update and deletion audit stamps.
 */
using CalreVik.Connectivity.Common;
using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO
{

    [DataContract(Name = "Synonym")]
    [DebuggerDisplay("SynonymDTO Id={Id}")]
    public class SynonymDTO
    {
        [DataMember]
        public long? Id { get; set; }
        [DataMember]
        public string InternalName { get; set; }
        [DataMember]
        public string InternalDescription { get; set; }
        /// <summary>
        /// Values is a single string; this class does no splitting or parsing of it.
        /// </summary>
        [DataMember]
        public string Values { get; set; }
        [DataMember]
        public int? DisplayOrder { get; set; }
        [DataMember]
        public bool Applied { get; set; }
        [DataMember]
        public DateTime? CreationTime { get; set; }
        [DataMember]
        public long? CreationUserId { get; set; }
        [DataMember]
        public DateTime? UpdateTime { get; set; }
        [DataMember]
        public long? UpdateUserId { get; set; }
        [DataMember]
        public DateTime? DeleteTime { get; set; }
        [DataMember]
        public long? DeleteUserId { get; set; }
    }

}
