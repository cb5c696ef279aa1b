using System;
using System.Diagnostics;
using System.Runtime.Serialization;


namespace CalreVik.Contracts.DTO
{
    /// <summary>
    /// Represents the Data Contract DTO instance of table 'UserGroupInUserGroup'.
    /// </summary>
    [DebuggerDisplay("UserGroupInUserGroupDTO Id={Id}")]
    [DataContract(Name = "UserGroupInUserGroup")]
    public class UserGroupInUserGroupDTO
    {
        /// <summary>
        /// Parent and child ids are nullable, so groups can nest. This type itself does not prevent
        /// a cycle or a self link.
        /// </summary>
        [DataMember]
        public Int64? Id { get; set; }
        [DataMember]
        public Int64? ParentUserGroupId { get; set; }
        [DataMember]
        public Int64? ChildUserGroupId { get; set; }
    }
}
