/*
 * Contract with four methods, each turning one security association entity (user-role,
 * group-in-group, group-role, user-in-group) into a GraphLinkModel.
 */
using CalreVik.BLL.Core.Entities.Security.Associations;
using CalreVik.Front.BLL.Graph.Model.Common;

namespace CalreVik.Front.BLL.Graph.Mapping.Security;

public interface ISecurityLinksMapping
{
    GraphLinkModel GetUserRoleLink(UserRole userRole);
    GraphLinkModel GetUserGroupInUserGroupLink(UserGroupInUserGroup userGroupInUserGroup);
    GraphLinkModel GetUserGroupRoleLink(UserGroupRole userGroupRole);
    GraphLinkModel GetUserInUserGroupLink(UserInUserGroup userInUserGroup);
}
