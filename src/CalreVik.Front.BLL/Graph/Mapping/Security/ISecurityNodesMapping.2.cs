/*
 * Maps user groups, roles and users to nodes of the security graph, one node for each entity.
 */
using CalreVik.BLL.Core.Entities.Security;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.Front.BLL.Graph.Model.Common;

namespace CalreVik.Front.BLL.Graph.Mapping.Security
{
    public interface ISecurityNodesMapping
    {
        GraphNodeModel GetUserGroupNode(UserGroup userGroup);
        GraphNodeModel GetRoleNode(Role role);
        GraphNodeModel GetUserNode(User user);
    }
}
