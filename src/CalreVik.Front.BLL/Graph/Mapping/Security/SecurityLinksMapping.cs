/*
 * Turns each security association row into a directed graph link. Its ends use the same prefixed
 * ids as the security nodes: "U" plus a user id, "G" plus a group id, "R" plus a role id. Only
 * From and To are set, so LinkType stays null.
 */
using CalreVik.BLL.Core.Entities.Security.Associations;
using CalreVik.Front.BLL.Graph.Model.Common;

namespace CalreVik.Front.BLL.Graph.Mapping.Security
{
  public class SecurityLinksMapping : ISecurityLinksMapping
  {
    public GraphLinkModel GetUserRoleLink(UserRole userRole)
    {
      var link = new GraphLinkModel
      {
        From = "U" + userRole.UserId,
        To = "R" + userRole.RoleId
      };
      
      return link;
    }

    public GraphLinkModel GetUserGroupInUserGroupLink(UserGroupInUserGroup userGroupInUserGroup)
    {
      // Nesting points from the child group to its parent, so child 7 in parent 3 gives G7 to G3.
      var link = new GraphLinkModel
      {
        From = "G" + userGroupInUserGroup.ChildUserGroupId,
        To = "G" + userGroupInUserGroup.ParentUserGroupId
      };
      
      return link;
    }

    public GraphLinkModel GetUserGroupRoleLink(UserGroupRole userGroupRole)
    {
      var link = new GraphLinkModel
      {
        From = "G" + userGroupRole.UserGroupId,
        To = "R" + userGroupRole.RoleId
      };
      
      return link;
    }

    public GraphLinkModel GetUserInUserGroupLink(UserInUserGroup userInUserGroup)
    {
      var link = new GraphLinkModel
      {
        From  = "U" + userInUserGroup.UserId,
        To = "G" + userInUserGroup.UserGroupId
      };
      
      return link;
    }
  }
}
