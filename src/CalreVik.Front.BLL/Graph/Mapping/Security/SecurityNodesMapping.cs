/*
 * Builds the nodes of the security graph: user groups, roles and users. Each kind gets its own id
 * prefix ("G", "R" or "U"), colour, icon and type name, so ids taken from different entities
 * cannot clash in one graph. All three share the same square shape and size. Only group nodes need
 * a service call, to count their users.
 */
using System;
using CalreVik.BLL.Core.Entities.Security;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.Front.BLL.Graph.Model.Common;
using CalreVik.Framework.Extensions;

namespace CalreVik.Front.BLL.Graph.Mapping.Security;

public class SecurityNodesMapping : ISecurityNodesMapping
{
    private readonly IUserInUserGroupService _userInUserGroupService;

    public SecurityNodesMapping(IUserInUserGroupService userInUserGroupService)
    {
        _userInUserGroupService = userInUserGroupService;
    }

    public GraphNodeModel GetUserGroupNode(UserGroup userGroup)
    {
        // Group ids need a set Id, and GetValueOrThrow enforces this; the user count is requested
        // with the nullable Id as it stands.
        return new GraphNodeModel
               {
                   Id                  = "G" + userGroup.Id.GetValueOrThrow(),
                   Label               = userGroup.GetLabel(),
                   Color               = "#6E81BD",
                   Type                = "UserGroup",
                   Icon                = "/media/SecurityPictures/group.png",
                   Stroke              = 0,
                   DataQuality         = null,
                   Warning             = null,
                   Shape               = "M-0.9,-0.9H0.9V0.9H-0.9Z",
                   Size                = 2000,
                   NumberOfActiveUser  = _userInUserGroupService.GetNumberOfUsersByUserGroup(userGroup.Id)
               };
    }

    public GraphNodeModel GetRoleNode(Role role)
    {
        // Unlike group nodes, role nodes leave Stroke unset, so it keeps the model's default.
        return new GraphNodeModel
               {
                   Id          = "R" + role.Id.GetValueOrThrow(),
                   Label       = role.GetLabel(),
                   Color       = "#FF483D",
                   Type        = "Role",
                   Icon        = "/media/SecurityPictures/role.png",
                   DataQuality = null,
                   Warning     = null,
                   Shape       = "M-0.9,-0.9H0.9V0.9H-0.9Z",
                   Size        = 2000
               };
    }

    public GraphNodeModel GetUserNode(CalreVik.BLL.Core.Entities.Users.User user)
    {
        // The user's label is the full name built by UserHelper rather than a GetLabel call; user
        // nodes also leave Stroke unset.
        return new GraphNodeModel
               {
                   Id          = "U" + user.Id.GetValueOrThrow(),
                   Label       = CalreVik.BLL.Core.Utilities.UserHelper.GetFullName(user),
                   Color       = "#85C630",
                   Type        = "User",
                   Icon        = "/media/SecurityPictures/user.png",
                   DataQuality = null,
                   Warning     = null,
                   Shape       = "M-0.9,-0.9H0.9V0.9H-0.9Z",
                   Size        = 2000
               };
    }
}
