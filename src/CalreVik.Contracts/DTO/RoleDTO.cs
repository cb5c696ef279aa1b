/*
 * Describes a role under the contract name Role, with a name, description, deletability and
 * visibility flags, separate priority and display orders, and deletion audit stamps but no
 * creation stamps.
 */
using CalreVik.Connectivity.Common;
using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO
{

    [DataContract(Name = "Role")]
    [DebuggerDisplay("RoleDTO Id={Id}")]
    public class RoleDTO
    {
        [DataMember]
        public long? Id { get; set; }
        [DataMember]
        public string InternalName { get; set; }
        [DataMember]
        public string InternalDescription { get; set; }
        [DataMember]
        public bool UserDeletable { get; set; }
        [DataMember]
        public bool IsVisible { get; set; }
        /// <summary>
        /// PriorityOrder and DisplayOrder are independent nullable ints, each of which may be sent
        /// empty.
        /// </summary>
        [DataMember]
        public int? PriorityOrder { get; set; }
        [DataMember]
        public int? DisplayOrder { get; set; }
        [DataMember]
        public DateTime? DeleteTime { get; set; }
        [DataMember]
        public long? DeleteUserId { get; set; }
    }

}
