/*
 * Carries one 'UserGroup' row under the contract name "UserGroup". It holds a name and
 * description; administrator, technical administrator, customer visibility, deletability,
 * visibility and Active Directory flags; two optional GUIDs and a string identifier for LDAP; and
 * a nullable sort position.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;


namespace CalreVik.Contracts.DTO
{
    /// <summary>
    /// Represents the Data Contract DTO instance of table 'UserGroup'.
    /// </summary>
    [DebuggerDisplay("UserGroupDTO Id={Id}")]
    [DataContract(Name = "UserGroup")]
    public class UserGroupDTO
    {
        [DataMember]
        public Int64? Id { get; set; }
        [DataMember]
        public String InternalName { get; set; }
        /// <summary>
        /// IsAdministrator and IsTechnicalAdministrator are separate flags. Both, one or neither
        /// may be true.
        /// </summary>
        [DataMember]
        public Boolean IsAdministrator { get; set; }
        [DataMember]
        public Boolean IsTechnicalAdministrator { get; set; }
        [DataMember]
        public Boolean VisibleForCustomer { get; set; }
        /// <summary>
        /// LDAPGuid1 and LDAPGuid2 are nullable Guids, set independently of each other and of
        /// LDAPId.
        /// </summary>
        [DataMember]
        public Guid? LDAPGuid1 { get; set; }
        [DataMember]
        public Guid? LDAPGuid2 { get; set; }
        /// <summary>
        /// LDAPId is a string, so it is not checked against either Guid.
        /// </summary>
        [DataMember]
        public String LDAPId { get; set; }
        [DataMember]
        public String InternalDescription { get; set; }
        [DataMember]
        public Boolean UserDeletable { get; set; }
        [DataMember]
        public Boolean IsVisible { get; set; }
        [DataMember]
        public Int32? DisplayOrder { get; set; }
        /// <summary>
        /// IsActiveDirectoryGroup is not tied here to whether any LDAP value is filled. It
        /// deserializes as false when absent.
        /// </summary>
        [DataMember]
        public Boolean IsActiveDirectoryGroup { get; set; }
    }
}
