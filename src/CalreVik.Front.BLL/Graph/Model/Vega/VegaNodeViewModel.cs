/*
 * Describes one drawable graph node, filled wholly by one of several loaders from either a generic
 * node model or a user group, role or user entity. The Type strings set here are the ones
 * VegaLinkViewModel matches when resolving link ends, so the two must change together.
 */
using CalreVik.BLL.Core.Entities.Security;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Utilities;
using CalreVik.Front.BLL.Graph.Model.Common;
using System;

namespace CalreVik.Front.BLL.Graph.Model.Vega;

public class VegaNodeViewModel
{
    /// <summary>
    /// Set only by the second constructor; LoadFromUserGroup calls it, so group nodes need that
    /// constructor.
    /// </summary>
    private readonly IUserInUserGroupService _userInUserGroupService;

    public VegaNodeViewModel()
    {
    }

    public VegaNodeViewModel(IUserInUserGroupService userInUserGroupService)
    {
        _userInUserGroupService = userInUserGroupService;
    }

    public long ElementId { get; set; }
    public string Label { get; set; }
    public string Color { get; set; }
    public string Type { get; set; }
    public string Icon { get; set; }
    public string Shape { get; set; }
    public int Size { get; set; }
    public int? NumberOfActiveUser { get; set; }

    /// <summary>
    /// Drops the one-letter prefix of the node id, e.g. "U12" gives 12; Convert.ToInt64 throws when
    /// the rest is not numeric text.
    /// </summary>
    public void LoadFromGraphNodeModel(GraphNodeModel nodeModel)
    {
        ElementId = Convert.ToInt64(nodeModel.Id.Substring(1));
        Label = nodeModel.Label;
        Color = nodeModel.Color;
        Type = nodeModel.Type;
        Icon = nodeModel.Icon;
        Shape = nodeModel.Shape;
        Size = nodeModel.Size;
        NumberOfActiveUser = nodeModel.NumberOfActiveUser;
    }

    public void LoadFromUserGroup(UserGroup userGroup)
    {
        ElementId = Convert.ToInt64(userGroup.Id);
        Label = userGroup.GetLabel();
        Color = "#6E81BD";
        Type = "UserGroup";
        Icon = "/images/Graph/group.png";
        // An SVG path for a square from -0.9 to 0.9 on each axis; the role and user loaders use
        // the same shape and size.
        Shape = "M-0.9,-0.9H0.9V0.9H-0.9Z";
        Size = 2000;
        // Only group nodes carry a user count; the role and user loaders set it to null.
        NumberOfActiveUser = _userInUserGroupService.GetNumberOfUsersByUserGroup(userGroup.Id);
    }

    public void LoadFromRole(Role role)
    {
        ElementId = Convert.ToInt64(role.Id);
        Label = role.GetLabel();
        Color = "#FF483D";
        Type = "Role";
        Icon = "/images/Graph/role.png";
        Shape = "M-0.9,-0.9H0.9V0.9H-0.9Z";
        Size = 2000;
        NumberOfActiveUser = null;
    }

    public void LoadFromUser(User user)
    {
        ElementId = Convert.ToInt64(user.Id);
        Label = UserHelper.GetFullName(user);
        Color = "#85C630";
        Type = "User";
        Icon = "/images/Graph/user.png";
        Shape = "M-0.9,-0.9H0.9V0.9H-0.9Z";
        Size = 2000;
        NumberOfActiveUser = null;
    }
}
