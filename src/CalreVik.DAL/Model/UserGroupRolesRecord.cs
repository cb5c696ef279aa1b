/*
 * Grants one role to one user group within one domain, holding the three ids and a reference to
 * each record.
 */
using CalreVik.Framework.DAL.Types;
using System.Diagnostics;

namespace CalreVik.DAL.Model
{
    [DebuggerDisplay("UserGroupRolesRecord Id={UserGroupRoleId}")]
    public class UserGroupRolesRecord : IKeyedEntity
    {
        public long UserGroupRoleId { get; set; }
        public long UserGroupId { get; set; }
        public long RoleId { get; set; }
        /// <summary>
        /// DomainId is non-nullable here, unlike in UserGridOptionsRecord, so every group role row
        /// carries a domain id, which is 0 if unset.
        /// </summary>
        public long DomainId { get; set; }

        public virtual DomainsRecord Domains { get; set; }
        public virtual RolesRecord Roles { get; set; }
        public virtual UserGroupsRecord UserGroups { get; set; }

        #region IKeyedEntity method implementations

        public bool IsNew => EntityId.HasValue == false;

        public long? EntityId
        {
            get
            {
                // The row is unsaved while its key is 0.
                if (UserGroupRoleId != 0)
                    return UserGroupRoleId;
                return null;
            }
        }

        #endregion IKeyedEntity method implementations
    }
}
