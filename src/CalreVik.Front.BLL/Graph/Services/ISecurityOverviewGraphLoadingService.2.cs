using CalreVik.Front.BLL.Graph.Model.Common;
using System.Collections.Generic;

namespace CalreVik.Front.BLL.Graph.Services
{
    /// <summary>
    ///     Defines graph loading service for security overview
    /// </summary>
    public interface ISecurityOverviewGraphLoadingService
    {
        /// <summary>
        /// Search the context's graph model for security overview.
        /// </summary>
        /// <param name="displayRoles">Display the roles</param>
        /// <param name="displayUserGroups">Display the user groups</param>
        /// <param name="displayUsers">Display the users</param>
        GraphModel GetGraph(bool displayRoles, bool displayUserGroups, bool displayUsers);

        /// <summary>
        /// Get all user node from a user group
        /// </summary>
        /// <param name="userGroupId">User group id</param>
        /// <returns>List of user nodes</returns>
        IEnumerable<GraphNodeModel> GetUserNodeFromUserGroup(long userGroupId);

        /// <summary>
        /// Get all user node from a role
        /// </summary>
        /// <param name="roleId">Role id</param>
        /// <returns>List of user nodes</returns>
        IEnumerable<GraphNodeModel> GetUserNodeFromRole(long roleId);
    }
}
