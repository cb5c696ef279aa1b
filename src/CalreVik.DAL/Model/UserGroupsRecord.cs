/*
 * Holds one user group: its name and description, and flags for administrator, technical
 * administrator, customer visibility, deletability and visibility. It also keeps optional
 * directory ids, a display order and four sets of rows that point to it. Two of those sets hold
 * UserGroupInUserGroupsRecord, one for each side of a group nesting. EntityId and IsNew report
 * whether UserGroupId has been assigned.
 */
using CalreVik.Framework.DAL.Types;
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace CalreVik.DAL.Model
{
    [DebuggerDisplay("UserGroupsRecord Id={UserGroupId}")]
    public class UserGroupsRecord : IKeyedEntity
    {
        public UserGroupsRecord()
        {
            // All four sets start empty, so a new group can be filled before saving without null
            // checks.
            UserGroupInUserGroups = new HashSet<UserGroupInUserGroupsRecord>();
            // UserGroupInUserGroups and UserGroupInUserGroups1 share one element type; nothing in
            // this class says which one holds parent links and which holds child links.
            UserGroupInUserGroups1 = new HashSet<UserGroupInUserGroupsRecord>();
            UserGroupRoles = new HashSet<UserGroupRolesRecord>();
            UserInUserGroups = new HashSet<UserInUserGroupsRecord>();
        }

        public long UserGroupId { get; set; }
        public string InternalName { get; set; }
        public string InternalDescription { get; set; }
        public bool IsAdministrator { get; set; }
        public bool IsTechnicalAdministrator { get; set; }
        public bool VisibleForCustomer { get; set; }
        public Guid? LDAPGuid1 { get; set; }
        public Guid? LDAPGuid2 { get; set; }
        public string LDAPId { get; set; }
        public bool UserDeletable { get; set; }
        public bool IsVisible { get; set; }
        public int? DisplayOrder { get; set; }
        public bool IsActiveDirectoryGroup { get; set; }

        public virtual ICollection<UserGroupInUserGroupsRecord> UserGroupInUserGroups { get; set; }
        public virtual ICollection<UserGroupInUserGroupsRecord> UserGroupInUserGroups1 { get; set; }
        public virtual ICollection<UserGroupRolesRecord> UserGroupRoles { get; set; }
        public virtual ICollection<UserInUserGroupsRecord> UserInUserGroups { get; set; }

        #region IKeyedEntity method implementations

        public bool IsNew => EntityId.HasValue == false;

        public long? EntityId
        {
            get
            {
                if (UserGroupId != 0)
                    return UserGroupId;
                return null;
            }
        }

        #endregion IKeyedEntity method implementations
    }
}
