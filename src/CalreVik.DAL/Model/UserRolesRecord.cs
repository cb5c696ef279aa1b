/*
 * Grants one role directly to one user within one domain, mirroring UserGroupRolesRecord but keyed
 * on UserId.
 */
using CalreVik.Framework.DAL.Types;
using System.Diagnostics;

namespace CalreVik.DAL.Model
{
    [DebuggerDisplay("UserRolesRecord Id={UserRoleId}")]
    public class UserRolesRecord : IKeyedEntity
    {
        public long UserRoleId { get; set; }
        public long UserId { get; set; }
        public long RoleId { get; set; }
        /// <summary>
        /// DomainId is a plain long, so a user role row cannot be free of a domain; if unset, it
        /// reads 0.
        /// </summary>
        public long DomainId { get; set; }

        public virtual DomainsRecord Domains { get; set; }
        public virtual RolesRecord Roles { get; set; }
        public virtual UsersRecord Users { get; set; }

        #region IKeyedEntity method implementations

        public bool IsNew => EntityId.HasValue == false;

        public long? EntityId
        {
            get
            {
                // A UserRoleId of 0 makes IsNew true.
                if (UserRoleId != 0)
                    return UserRoleId;
                return null;
            }
        }

        #endregion IKeyedEntity method implementations
    }
}
