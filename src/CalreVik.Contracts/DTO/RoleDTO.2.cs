/*
 * Carries one 'Role' row under the contract name "Role". It holds naming, deletability and
 * visibility flags, and two nullable ordering values.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;


namespace CalreVik.Contracts.DTO
{
    /// <summary>
    /// Represents the Data Contract DTO instance of table 'Role'.
    /// </summary>
    [DebuggerDisplay("RoleDTO Id={Id}")]
    [DataContract(Name = "Role")]
    public class RoleDTO
    {
        [DataMember]
        public Int64? Id { get; set; }
        [DataMember]
        public String InternalName { get; set; }
        [DataMember]
        public String InternalDescription { get; set; }
        [DataMember]
        public Boolean UserDeletable { get; set; }
        [DataMember]
        public Boolean IsVisible { get; set; }
        /// <summary>
        /// PriorityOrder and DisplayOrder are distinct nullable integers. Setting one leaves the
        /// other untouched.
        /// </summary>
        [DataMember]
        public Int32? PriorityOrder { get; set; }
        [DataMember]
        public Int32? DisplayOrder { get; set; }
    }
}
