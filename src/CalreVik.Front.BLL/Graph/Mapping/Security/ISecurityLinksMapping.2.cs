/*
 * Maps each kind of security association to one graph link: user to role, group in group, group to
 * role, and user in group.
 */
using CalreVik.BLL.Core.Entities.Security.Associations;
using CalreVik.Front.BLL.Graph.Model.Common;

namespace CalreVik.Front.BLL.Graph.Mapping.Security
{
    public interface ISecurityLinksMapping
    {
        GraphLinkModel GetUserRoleLink(UserRole userRole);
        GraphLinkModel GetUserGroupInUserGroupLink(UserGroupInUserGroup userGroupInUserGroup);       
        GraphLinkModel GetUserGroupRoleLink(UserGroupRole userGroupRole);
        GraphLinkModel GetUserInUserGroupLink(UserInUserGroup userInUserGroup);
    }
}
