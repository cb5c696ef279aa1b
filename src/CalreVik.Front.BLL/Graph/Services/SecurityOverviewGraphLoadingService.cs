using CalreVik.BLL.Core.Entities.Security;
using CalreVik.BLL.Core.Entities.Security.Associations;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Core.Utilities;
using CalreVik.Front.BLL.Graph.Mapping.Security;
using CalreVik.Front.BLL.Graph.Model.Common;
using System.Collections.Generic;
using System.Linq;
using CalreVik.Framework.Extensions;

namespace CalreVik.Front.BLL.Graph.Services
{
    /// <summary>
    /// Builds the security overview from every role, user group and user in the database, with each
    /// entity kind and its links switched on by the display flags.
    /// </summary>
    public class SecurityOverviewGraphLoadingService : ISecurityOverviewGraphLoadingService
    {
        private readonly IUITranslationProvider _translationProvider;
        private readonly IRoleService _roleService;
        private readonly IUserGroupService _userGroupService;
        private readonly IUserService _userService;
        private readonly IUserGroupRoleService _userGroupRoleService;
        private readonly IUserRoleService _userRoleService;
        private readonly IUserGroupInUserGroupService _userGroupInUserGroupService;
        private readonly IUserInUserGroupService _userInUserGroupService;
        private readonly ISecurityNodesMapping _securityNodesMapping;
        private readonly ISecurityLinksMapping _securityLinksMapping;
        private readonly ISecurityLegendMapping _securityLegendMapping;

        public SecurityOverviewGraphLoadingService(IUITranslationProvider translationProvider,
            IRoleService roleService,
            IUserGroupService userGroupService,
            IUserService userService,
            IUserGroupRoleService userGroupRoleService,
            IUserRoleService userRoleService,
            IUserGroupInUserGroupService userGroupInUserGroupService,
            IUserInUserGroupService userInUserGroupService,
            ISecurityNodesMapping securityNodesMapping,
            ISecurityLinksMapping securityLinksMapping,
            ISecurityLegendMapping securityLegendMapping)
        {
            _translationProvider = translationProvider;
            _roleService = roleService;
            _userGroupService = userGroupService;
            _userService = userService;
            _userGroupRoleService = userGroupRoleService;
            _userRoleService = userRoleService;
            _userGroupInUserGroupService = userGroupInUserGroupService;
            _userInUserGroupService = userInUserGroupService;
            _securityNodesMapping = securityNodesMapping;
            _securityLinksMapping = securityLinksMapping;
            _securityLegendMapping = securityLegendMapping;
        }

        /// <summary>
        /// A link kind is added only when both node kinds it joins are displayed, e.g. user-role
        /// links need displayRoles and displayUsers, so no link points at a node left out of the
        /// graph.
        /// </summary>
        public GraphModel GetGraph(bool displayRoles, bool displayUserGroups, bool displayUsers)
        {
            //Create an empty graph
            GraphModel graph = new GraphModel();
            //Load the legend for the graph
            graph.Legend = _securityLegendMapping.GetSecurityLegend();

            //Load all the roles of the database
            if (displayRoles)
            {
                // Nodes and links are chained with Concat and stay lazy, so the services are
                // queried only when the caller enumerates the graph, and again on each
                // enumeration.
                IEnumerable<GraphNodeModel> roleNodes =
                    _roleService.GetAll().Select(r => _securityNodesMapping.GetRoleNode(r));
                //Add it to the nodes of the graph
                graph.Nodes = graph.Nodes.Concat(roleNodes);

                // User-role links are built under the roles branch, so with roles hidden they are
                // never added even when users are shown.
                if (displayUsers)
                {
                    //Load all the user role association of the database
                    IEnumerable<GraphLinkModel> userRoleAssociations =
                        _userRoleService.GetAll().Select(ur => _securityLinksMapping.GetUserRoleLink(ur));
                    //Add it to the links of the graph
                    graph.Links = graph.Links.Concat(userRoleAssociations);
                }

                // User group to role links live here rather than in the user group branch, so they
                // need both flags.
                if (displayUserGroups)
                {
                    //Load all the user group role association of the database
                    IEnumerable<GraphLinkModel> userGroupRoleAssociations =
                        _userGroupRoleService.GetAll().Select(ugr => _securityLinksMapping.GetUserGroupRoleLink(ugr));

                    //Add it to the links of the graph
                    graph.Links = graph.Links.Concat(userGroupRoleAssociations);
                }
            }

            //Load all the user groups of the database
            if (displayUserGroups)
            {
                // Groups nested in groups are linked whenever user groups are shown, as both ends
                // are user group nodes.
                IEnumerable<GraphNodeModel> userGroupNodes =
                    _userGroupService.GetAll().Select(ug => _securityNodesMapping.GetUserGroupNode(ug));
                //Add it to the nodes of the graph
                graph.Nodes = graph.Nodes.Concat(userGroupNodes);
                //Load all the user group in user group association of the database
                IEnumerable<GraphLinkModel> userGroupUserGroupAssociations =
                    _userGroupInUserGroupService.GetAll()
                        .Select(ugiug => _securityLinksMapping.GetUserGroupInUserGroupLink(ugiug));
                //Add it to the links of the graph
                graph.Links = graph.Links.Concat(userGroupUserGroupAssociations);

                // User membership links need user nodes too, which are added further down.
                if (displayUsers)
                {
                    IEnumerable<GraphLinkModel> userUserGroupAssociations = _userInUserGroupService.GetAll()
                        .Select(uiug => _securityLinksMapping.GetUserInUserGroupLink(uiug));
                    graph.Links = graph.Links.Concat(userUserGroupAssociations);
                }
            }

            //Load all the users of the database
            if (displayUsers)
            {
                // Users are appended last, after roles and user groups, which fixes the node order
                // the caller receives.
                IEnumerable<GraphNodeModel> userNodes =
                    _userService.GetAll().Select(u => _securityNodesMapping.GetUserNode(u));
                //Add it to the nodes of the graph
                graph.Nodes = graph.Nodes.Concat(userNodes);
            }

            return graph;
        }

        /// <summary>
        /// Return all user that have a kind of association with a given user group
        /// </summary>
        /// <param name="userGroupId">The user group</param>
        /// <returns>A list of user</returns>
        public IEnumerable<GraphNodeModel> GetUserNodeFromUserGroup(long userGroupId)
        {
            // Returns one node per membership row, so a user listed twice for the group appears
            // twice; a row without a user id throws during enumeration.
            IEnumerable<GraphNodeModel> users = _userInUserGroupService.GetAll()
                .Where(uiug => uiug.UserGroupId == userGroupId).Select((uiug) =>
                    _securityNodesMapping.GetUserNode(
                        _userService.GetById(uiug.UserId.GetValueOrThrow())));
            return users;
        }

        /// <summary>
        /// Return all user that have a kind of association with a given role
        /// </summary>
        /// <param name="roleId">The role</param>
        /// <returns>A list of user</returns>
        public IEnumerable<GraphNodeModel> GetUserNodeFromRole(long roleId)
        {
            // Same rules as for user groups: one node per user-role row, evaluated lazily,
            // throwing on a missing user id.
            IEnumerable<GraphNodeModel> users = _userRoleService.GetAll()
                .Where(ur => ur.RoleId == roleId)
                .Select((ur) =>
                    _securityNodesMapping.GetUserNode(
                        _userService.GetById(ur.UserId.GetValueOrThrow())));
            return users;
        }
    }
}
