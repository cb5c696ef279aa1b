/*
 * Contract building the security graph with roles, groups and users toggled separately, plus user
 * nodes for one group or role.
 */
using CalreVik.Front.BLL.Graph.Model.Common;

namespace CalreVik.Front.BLL.Graph.Services;

public interface ISecurityOverviewGraphLoadingService
{
    GraphModel GetGraph(bool displayRoles, bool displayUserGroups, bool displayUsers);

    IEnumerable<GraphNodeModel> GetUserNodeFromUserGroup(long userGroupId);
    IEnumerable<GraphNodeModel> GetUserNodeFromRole(long roleId);
}
