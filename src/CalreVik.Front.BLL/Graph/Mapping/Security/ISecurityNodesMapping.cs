/*
 * Contract with three methods, turning a user group, role or user entity into a GraphNodeModel.
 */
using CalreVik.BLL.Core.Entities.Security;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.Front.BLL.Graph.Model.Common;

namespace CalreVik.Front.BLL.Graph.Mapping.Security;

public interface ISecurityNodesMapping
{
    GraphNodeModel GetUserGroupNode(UserGroup userGroup);
    GraphNodeModel GetRoleNode(Role role);
    GraphNodeModel GetUserNode(User user);
}
