/*
 * Serves the administration security overview: two page actions return views, and the other
 * actions return JSON that a client-side graph draws. The Vega path builds node view models for
 * user groups, roles and enabled users from the core services and records every built node in the
 * shared _nodes list. It then builds links that find their endpoints in that list, so nodes must
 * be enumerated before links. The Telerik path loads its graph through
 * ISecurityOverviewGraphLoadingService and converts it with TelerikGraphConverter, and it also
 * serves the users behind a chosen group or role on demand.
 */
using CalreVik.BLL.Core.Entities.Security.Associations;
using CalreVik.BLL.Core.Entities.Security;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.Front.BLL.Graph.Model.Common;
using CalreVik.Front.BLL.Graph.Model.Telerik;
using CalreVik.Front.BLL.Graph.Model.Vega;
using CalreVik.Front.BLL.Graph.Services;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.MVC.Models;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.UI.Areas.Technical.Data.GraphSamples;
using Microsoft.AspNetCore.Mvc;
using CalreVik.Front.BLL.Graph.Mapping;

namespace CalreVik.Front.UI.Areas.Administration.Controllers
{
    [FeatureRequirement("Administration_Information_TreeSecurity")]
    [Area("Administration")]
    public class SecurityOverviewController : CalreVikControllerBase
    {
        private readonly IUserGroupService _userGroupService;
        private readonly IUserGroupInUserGroupService _userGroupInUserGroupService;
        private readonly IUserInUserGroupService _userInUserGroupService;
        private readonly IRoleService _roleService;
        private readonly IUserGroupRoleService _userGroupRoleService;
        private readonly IUserService _userService;
        private readonly IUserRoleService _userRoleService;
        private readonly ISecurityOverviewGraphLoadingService _securityOverviewGraphLoadingService;

        /// <summary>
        /// Filled as a side effect whenever a node sequence below is enumerated, and read by the
        /// link builders to find link endpoints. It lives as long as the controller instance, which
        /// ASP.NET Core creates per request by default. Enumerating a node sequence twice adds each
        /// node twice.
        /// </summary>
        private readonly List<VegaNodeViewModel> _nodes = new List<VegaNodeViewModel>();


        public SecurityOverviewController(IUserGroupService userGroupService,
                                          IUserGroupInUserGroupService userGroupInUserGroupService,
                                          IUserInUserGroupService userInUserGroupService,
                                          IRoleService roleService,
                                          IUserGroupRoleService userGroupRoleService,
                                          IUserService userService,
                                          IUserRoleService userRoleService,
                                          ISecurityOverviewGraphLoadingService securityOverviewGraphLoadingService)
        {
            _userGroupService = userGroupService;
            _userGroupInUserGroupService = userGroupInUserGroupService;
            _userInUserGroupService = userInUserGroupService;
            _roleService = roleService;
            _userGroupRoleService = userGroupRoleService;
            _userService = userService;
            _userRoleService = userRoleService;
            _securityOverviewGraphLoadingService = securityOverviewGraphLoadingService;
        }

        [RequireAuthentication]
        public IActionResult SecurityGraph()
        {
            return View();
        }

        /// <summary>
        /// Returns the fixed Vega specification held in VegaGraphExample; because it is passed as a
        /// string, the serializer emits it as one JSON string value rather than as a JSON object.
        /// </summary>
        public JsonResult GraphStructure()
        {
            string graphStructure = VegaGraphExample.VegaGraphSecurityOverview;
            return new JsonResult(graphStructure);
        }

        /// <summary>
        /// Every sequence here is a deferred LINQ projection, so no node or link model is built,
        /// and _nodes stays empty, until the JsonResult is serialized.
        /// </summary>
        public JsonResult GetNodesAndLinksData()
        {
            var userGroupNodeData = GetUserGroupNodes();
            var roleNodeData = GetRoleNodes();
            var userNodeDate = GetUserNodes();
            // Concat is lazy too: group nodes are built first, then role nodes, each in the order
            // its service returns them.
            var nodeData = userGroupNodeData.Concat(roleNodeData);
            var userGroupUserGroupLinkData = GetRelationBetweenUserGroups();
            var userGroupRoleLinkData = GetRelationBetweenUserGroupAndRole();
            var userRoleLinkData = GetRelationBetweenUserAndRole();
            var userUserGroupLinkData = GetRelationBetweenUserAndUserGroup();
            var linkData = userGroupUserGroupLinkData.Concat(userGroupRoleLinkData);
            // The serializer writes nodeData before linkData, following the anonymous type's
            // property order, and that is what fills _nodes before the link builders look
            // endpoints up in it; swapping the two properties would leave the links resolving
            // against an empty list.
            return new JsonResult(new {nodeData, linkData});
        }

        /// <summary>
        /// Builds one node per user group in the service's order, handing each node the
        /// user-in-group service; the node is recorded in _nodes only when the sequence is actually
        /// enumerated.
        /// </summary>
        public IEnumerable<VegaNodeViewModel> GetUserGroupNodes()
        {
            return _userGroupService.GetAllOrdered()
                                    .Select(ug =>
                                            {
                                                var nodeModel = new VegaNodeViewModel(_userInUserGroupService);
                                                nodeModel.LoadFromUserGroup(ug);
                                                // Adding inside the projection is what ties node
                                                // recording to enumeration rather than to calling
                                                // this method.
                                                _nodes.Add(nodeModel);
                                                return nodeModel;
                                            });
        }

        public IEnumerable<VegaNodeViewModel> GetRoleNodes()
        {
            return _roleService.GetAllOrdered()
                               .Select(r =>
                                       {
                                           var nodeModel = new VegaNodeViewModel(_userInUserGroupService);
                                           nodeModel.LoadFromRole(r);
                                           _nodes.Add(nodeModel);
                                           return nodeModel;
                                       });
        }

        public IEnumerable<VegaNodeViewModel> GetUserNodes()
        {
            return _userService.GetAll()
                               .Where(u => u.AccountEnabled)
                               .Select(u =>
                                       {
                                           var nodeModel = new VegaNodeViewModel(_userInUserGroupService);
                                           nodeModel.LoadFromUser(u);
                                           _nodes.Add(nodeModel);
                                           return nodeModel;
                                       });
        }

        /// <summary>
        /// Each link is built against whatever _nodes holds at the moment this sequence is
        /// enumerated, so it only sees nodes that were enumerated before it.
        /// </summary>
        public IEnumerable<VegaLinkViewModel> GetRelationBetweenUserGroups()
        {
            return _userGroupInUserGroupService.GetAll()
                                               .Select(ugiug =>
                                                       {
                                                           var linkModel = new VegaLinkViewModel();
                                                           linkModel.LoadUserGroupInUserGroupLink(_nodes, ugiug);
                                                           return linkModel;
                                                       });
        }

        /// <summary>
        /// Group-to-role links, with the same dependency on _nodes as the group-to-group links
        /// above.
        /// </summary>
        public IEnumerable<VegaLinkViewModel> GetRelationBetweenUserGroupAndRole()
        {
            return _userGroupRoleService.GetAll()
                                        .Select(ugr =>
                                                {
                                                    var linkModel = new VegaLinkViewModel();
                                                    linkModel.LoadUserGroupRoleLink(_nodes, ugr);
                                                    return linkModel;
                                                });
        }

        public IEnumerable<VegaLinkViewModel> GetRelationBetweenUserAndUserGroup()
        {
            return _userInUserGroupService.GetAll()
                                          .Select(uiug =>
                                                  {
                                                      var linkModel = new VegaLinkViewModel();
                                                      linkModel.LoadUserInUserGroupLink(_nodes, uiug);
                                                      return linkModel;
                                                  });
        }

        public IEnumerable<VegaLinkViewModel> GetRelationBetweenUserAndRole()
        {
            return _userRoleService.GetAll()
                                   .Select(ur =>
                                           {
                                               var linkModel = new VegaLinkViewModel();
                                               linkModel.LoadUserRoleLink(_nodes, ur);
                                               return linkModel;
                                           });
        }

        [RequireAuthentication]
        public IActionResult SecurityTree()
        {
            // Unlike SecurityGraph, this view receives a model carrying its controller, action and
            // area labels, with help, the profile button and action tracking under the
            // Administration context turned on.
            CalreVikViewModelBase viewModel = new CalreVikViewModelBase
                                                  {
                                                      ControllerLabel = "SecurityOverview",
                                                      ActionLabel = "SecurityTree",
                                                      AreaLabel = "Administration",
                                                      DisplayingHelp = true,
                                                      DisplayingUserProfileButton = true,
                                                      ActiveActionTracking = true,
                                                      ActionTrackingContext = "Administration"
                                                  };
            return View(viewModel);
        }

        public JsonResult GetNodesAndLinksDataTelerik()
        {
            // The graph is loaded through the loading service with the flags passed as shown and
            // then converted to the Telerik shape; only the converted nodes and links are
            // serialized, under the lower-case names nodes and links.
            var graph = _securityOverviewGraphLoadingService.GetGraph(true, true, false);
            TelerikGraphConverter converter = new();
            var treeGraph = converter.Get(graph, true);
            return new JsonResult(new { nodes = treeGraph.Nodes, links = treeGraph.Links });
        }

        public JsonResult GetUserNodesForUserGroup(long id)
        {
            // Returns the user nodes that the loading service attaches to one user group id, each
            // converted to a TelerikNodeViewModel; the Select is deferred, so the conversion runs
            // while the JsonResult is serialized.
            var userNodes = _securityOverviewGraphLoadingService.GetUserNodeFromUserGroup(id)
                                                                            .Select(n =>
                                                                                    {
                                                                                        var model = new TelerikNodeViewModel();
                                                                                        model.LoadFromGraphNodeModel(n);
                                                                                        return model;
                                                                                    });
            return new JsonResult(userNodes);
        }

        public JsonResult GetUserNodesForRole(long id)
        {

            // Same conversion as GetUserNodesForUserGroup, but for the users reached from a role
            // id.
            var userNodes = _securityOverviewGraphLoadingService.GetUserNodeFromRole(id)
                                                                .Select(n =>
                                                                        {
                                                                            var model = new TelerikNodeViewModel();
                                                                            model.LoadFromGraphNodeModel(n);
                                                                            return model;
                                                                        });
            return new JsonResult(userNodes);
        }
    }
}
