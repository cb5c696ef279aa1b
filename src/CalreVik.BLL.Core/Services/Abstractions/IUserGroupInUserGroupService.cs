/*
 * Contract for UserGroupInUserGroup links between a parent and a child group. It offers reads by
 * either side or by the pair, saves and physical deletes. Two methods walk the group hierarchy
 * from a parent downward or from a child upward and return UserGroup entities.
 */
using CalreVik.BLL.Core.Entities.Security;
using CalreVik.BLL.Core.Entities.Security.Associations;
using CalreVik.Framework.IoC;

namespace CalreVik.BLL.Core.Services.Abstractions
{
    [Contract]
    public interface IUserGroupInUserGroupService
    {
        IEnumerable<UserGroupInUserGroup> GetAll();
        UserGroupInUserGroup GetById(long id, bool allowNonExisting = false);
        void ClearCache();

        void Save(UserGroupInUserGroup userGroupInUserGroup);
        void SaveList(IList<UserGroupInUserGroup> userGroupInUserGroups);

        void DeletePhysical(UserGroupInUserGroup userGroupInUserGroup);
        void DeleteListPhysical(IList<UserGroupInUserGroup> userGroupInUserGroups);

        IEnumerable<UserGroupInUserGroup> GetByParentId(long id);
        /// <summary>
        /// Returns a nullable link for the parent and child pair; its parameter order is parent
        /// then child, whereas GetByChildIdAndParentId takes child then parent.
        /// </summary>
        UserGroupInUserGroup? Exist(long parentGroupId, long childGroupId);

        IEnumerable<UserGroupInUserGroup> GetByChildId(long id);

        UserGroupInUserGroup? GetByChildIdAndParentId(long childId, long parentId);

        /// <summary>
        /// maxDeepness defaults to int.MaxValue and deepness to 0, so a caller that passes only the
        /// group id gets those two values.
        /// </summary>
        IEnumerable<UserGroup> GetNestedGroupsInParent(long parentGroupId, int maxDeepness = int.MaxValue, int deepness = 0);
        IEnumerable<UserGroup> GetInheritedGroupsByChild(long childGroupId, int maxDeepness = int.MaxValue, int deepness = 0);
    }
}
