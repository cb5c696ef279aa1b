/*
 * Describes a domain for transfer under the contract name Domain, with its name and description,
 * two flags, a display order and creation and deletion audit stamps.
 */
using CalreVik.Connectivity.Common;
using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO
{

    [DataContract(Name = "Domain")]
    [DebuggerDisplay("DomainDTO Id={Id}")]
    public class DomainDTO
    {
        [DataMember]
        public long? Id { get; set; }
        [DataMember]
        public string InternalName { get; set; }
        [DataMember]
        public string InternalDescription { get; set; }
        /// <summary>
        /// IsCommon and UserDeletable are plain bools, so a payload that omits them deserializes to
        /// false.
        /// </summary>
        [DataMember]
        public bool IsCommon { get; set; }
        [DataMember]
        public bool UserDeletable { get; set; }
        [DataMember]
        public int? DisplayOrder { get; set; }
        [DataMember]
        public DateTime? CreationTime { get; set; }
        [DataMember]
        public long? CreationUserId { get; set; }
        [DataMember]
        public DateTime? DeleteTime { get; set; }
        [DataMember]
        public long? DeleteUserId { get; set; }
    }

}
