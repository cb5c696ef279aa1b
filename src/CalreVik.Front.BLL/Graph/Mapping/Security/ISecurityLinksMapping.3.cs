/*
 * Declares how security associations between users, user groups and roles become graph links, with
 * one method per association type, each returning a GraphLinkModel.
 */
using CalreVik.BLL.Core.Entities.Associations;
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
