/*
 * Puts one user into one user group by their ids, with a reference to each record.
 */
using CalreVik.Framework.DAL.Types;
using System.Diagnostics;

namespace CalreVik.DAL.Model
{
    /// <summary>
    /// Unlike the other records, the debugger text shows only the id, without the class name.
    /// </summary>
    [DebuggerDisplay("Id={UserInUserGroupId}")]
    public class UserInUserGroupsRecord : IKeyedEntity
    {
        public long UserInUserGroupId { get; set; }
        public long UserId { get; set; }
        public long UserGroupId { get; set; }

        public virtual UsersRecord Users { get; set; }
        public virtual UserGroupsRecord UserGroups { get; set; }

        #region IKeyedEntity method implementations

        public bool IsNew => EntityId.HasValue == false;

        public long? EntityId
        {
            get
            {
                // Zero means not yet stored: EntityId is null and IsNew is true.
                if (UserInUserGroupId != 0)
                    return UserInUserGroupId;
                return null;
            }
        }

        #endregion IKeyedEntity method implementations
    }
}
