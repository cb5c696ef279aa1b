using CalreVik.BLL.Core.Entities.Security.Associations;
using CalreVik.Front.BLL.Graph.Model.Common;
using System;
using System.Collections.Generic;

namespace CalreVik.Front.BLL.Graph.Model.Vega;

public class VegaLinkViewModel
{
    public long source { get; set; }
    public long target { get; set; }

    /// <summary>
    /// Drops the first character of each end id and parses the rest as a number, e.g. "x12" gives
    /// 12; an end id that is empty or not numeric after that character throws.
    /// </summary>
    public void LoadFromGraphLinkModel(GraphLinkModel linkModel)
    {
        source = Convert.ToInt64(linkModel.From.Substring(1));
        target = Convert.ToInt64(linkModel.To.Substring(1));
    }

    public void LoadUserGroupInUserGroupLink(List<VegaNodeViewModel> nodes,
        UserGroupInUserGroup userGroupInUserGroup)
    {
        // Ends are resolved to positions in the node list, matched on id and type, because user,
        // group and role ids can collide; FindIndex gives -1 when no node matches.
        source = nodes.FindIndex(n =>
            n.ElementId == userGroupInUserGroup.ChildUserGroupId && n.Type == "UserGroup");
        target = nodes.FindIndex(n =>
            n.ElementId == userGroupInUserGroup.ParentUserGroupId && n.Type == "UserGroup");
    }

    public void LoadUserGroupRoleLink(List<VegaNodeViewModel> nodes, UserGroupRole userGroupRole)
    {
        source = nodes.FindIndex(n =>
            n.ElementId == userGroupRole.UserGroupId && n.Type == "UserGroup");
        target = nodes.FindIndex(n => n.ElementId == userGroupRole.RoleId && n.Type == "Role");
    }

    public void LoadUserInUserGroupLink(List<VegaNodeViewModel> nodes, UserInUserGroup userInUserGroup)
    {
        source = nodes.FindIndex(n => n.ElementId == userInUserGroup.UserId && n.Type == "User");
        target = nodes.FindIndex(n =>
            n.ElementId == userInUserGroup.UserGroupId && n.Type == "UserGroup");
    }

    public void LoadUserRoleLink(List<VegaNodeViewModel> nodes, UserRole userRole)
    {
        source = nodes.FindIndex(n => n.ElementId == userRole.UserId && n.Type == "User");
        target = nodes.FindIndex(n => n.ElementId == userRole.RoleId && n.Type == "Role");
    }
}
