/*
 * Builds one link as a pair of positions in a node list. Each association kind has its own loader.
 * Each loader finds a node by its element id and Type, so the node list must be complete and in
 * its final order before any links load.
 */
using CalreVik.BLL.Core.Entities.Security.Associations;
using CalreVik.Front.BLL.Graph.Model.Common;
using System;
using System.Collections.Generic;

namespace CalreVik.Front.BLL.Graph.Model.Vega;

public class VegaLinkViewModel
{
    /// <summary>
    /// Index of the link's start node in the node list, not an element id; it is -1 when no node
    /// matched.
    /// </summary>
    public long source { get; set; }
    public long target { get; set; }

    /// <summary>
    /// Ends are resolved to the positions in the node list of the nodes whose id is the link's
    /// From and To, e.g. "U12"; FindIndex gives -1 when no node matches.
    /// </summary>
    public void LoadFromGraphLinkModel(List<GraphNodeModel> nodeModels, GraphLinkModel linkModel)
    {
        source = nodeModels.FindIndex(n => n.Id == linkModel.From);
        target = nodeModels.FindIndex(n => n.Id == linkModel.To);
    }

    public void LoadUserGroupInUserGroupLink(List<VegaNodeViewModel> nodes,
        UserGroupInUserGroup userGroupInUserGroup)
    {
        // The child group is the source and the parent group the target. The Type test keeps a
        // group from matching a user or role that shares its id.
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
        // The user is the source and the group the target.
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
