/*
 * Nests one user group inside another by pairing a parent group id with a child group id. It holds
 * two references to UserGroupsRecord, one for each end.
 */
using CalreVik.Framework.DAL.Types;
using System.Diagnostics;

namespace CalreVik.DAL.Model
{
    [DebuggerDisplay("UserGroupInUserGroupsRecord Id={UserGroupInUserGroupId}")]
    public class UserGroupInUserGroupsRecord : IKeyedEntity
    {
        public long UserGroupInUserGroupId { get; set; }
        public long ParentUserGroupId { get; set; }
        public long ChildUserGroupId { get; set; }

        /// <summary>
        /// Nothing in this class decides which of the two properties is the parent and which is the
        /// child.
        /// </summary>
        public virtual UserGroupsRecord UserGroups { get; set; }
        public virtual UserGroupsRecord UserGroups1 { get; set; }

        #region IKeyedEntity method implementations

        public bool IsNew => EntityId.HasValue == false;

        public long? EntityId
        {
            get
            {
                if (UserGroupInUserGroupId != 0)
                    return UserGroupInUserGroupId;
                return null;
            }
        }

        #endregion IKeyedEntity method implementations
    }
}
