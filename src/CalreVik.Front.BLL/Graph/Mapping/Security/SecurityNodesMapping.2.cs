/*
 * Creates graph nodes for user groups, roles and users. Each node id is prefixed "G", "R" or "U"
 * to match the link ends built from the security associations. The colors and icons are the ones
 * the security legend uses. Only group nodes touch a service, to count the group's users, so
 * building many group nodes makes one service call per group.
 */
using CalreVik.BLL.Core.Entities.Security;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Utilities;
using CalreVik.Framework.Extensions;
using CalreVik.Front.BLL.Graph.Model.Common;

namespace CalreVik.Front.BLL.Graph.Mapping.Security
{
  public class SecurityNodesMapping : ISecurityNodesMapping
  {
    private readonly IUserInUserGroupService _userInUserGroupService;

    public SecurityNodesMapping(IUserInUserGroupService userInUserGroupService)
    {
      _userInUserGroupService = userInUserGroupService;
    }

    public GraphNodeModel GetUserGroupNode(UserGroup userGroup)
    {
      // The Id must have a value here, because it is used both for this count and for the node id.
      var nbActiveUser = _userInUserGroupService.GetNumberOfUsersByUserGroup(userGroup.Id.GetValueOrThrow());

      var node = new GraphNodeModel()
      {
        Id = "G" + userGroup.Id.GetValueOrThrow(),
        Label = userGroup.GetLabel(),
        Color = "#6E81BD",
        Type = "UserGroup",
        Icon = "/media/SecurityPictures/group.png",
        Stroke = 0,
        DataQuality = null,
        Warning = null,
        Shape = "M-0.9,-0.9H0.9V0.9H-0.9Z",
        Size = 2000,
        NumberOfActiveUser = nbActiveUser
      };

      return node;
    }

    public GraphNodeModel GetRoleNode(Role role)
    {
      var node = new GraphNodeModel()
      {
        Id = "R" + role.Id.GetValueOrThrow(),
        Label = role.GetLabel(),
        Color = "#FF483D",
        Type = "Role",
        Icon = "/media/SecurityPictures/role.png",
        DataQuality = null,
        Warning = null,
        Shape = "M-0.9,-0.9H0.9V0.9H-0.9Z",
        Size = 2000
      };

      return node;
    }

    public GraphNodeModel GetUserNode(User user)
    {
      var node = new GraphNodeModel()
      {
        Id = "U" + user.Id.GetValueOrThrow(),
        Label = UserHelper.GetFullName(user),
        Color = "#85C630",
        Type = "User",
        Icon = "/media/SecurityPictures/user.png",
        DataQuality = null,
        Warning = null,
        Shape = "M-0.9,-0.9H0.9V0.9H-0.9Z",
        Size = 2000
      };

      return node;
    }
  }
}
