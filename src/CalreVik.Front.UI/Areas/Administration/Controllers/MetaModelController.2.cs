/*
 * Serves the Administration meta-model page and the data behind its graph. The page action and the
 * selection popup both build a MetaModelViewModel from the same five injected services plus the
 * base controller's NavigationContextManager. The popup also loads that view model with a list of
 * metadata type ids. The two JSON actions get a graph from the graph loading service, either whole
 * or for a posted list of ids. They convert it with TelerikGraphConverter and return its nodes and
 * links as two separate arrays.
 */
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Services.Meta.MetadataCategories;
using CalreVik.Front.BLL.Graph.Mapping;
using CalreVik.Front.BLL.Graph.Model.Telerik;
using CalreVik.Front.BLL.Graph.Services;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.BLL.Authentication.NavigationContext;
using CalreVik.Front.UI.Areas.Administration.Models.MetaModel;
using Microsoft.AspNetCore.Mvc;

namespace CalreVik.Front.UI.Areas.Administration.Controllers
{
    [Area("Administration")]
    [FeatureRequirement("Administration_Information_MetaModels")]
    public class MetaModelController : CalreVikControllerBase
    {
        private readonly IMetadataCategoryManagementService _metadataCategoryManagementService;
        private readonly IMetadataTypeService _metadataTypeService;
        private readonly IMetaModelGraphLoadingService _metaModelGraphLoadingService;
        private readonly IActiveUserRightsProvider _activeUserRightsProvider;
        private readonly IApplicationSettingService _applicationSettingService;

        public MetaModelController(
            IMetadataCategoryManagementService metadataCategoryManagementService,
            IMetadataTypeService metadataTypeService,
            IMetaModelGraphLoadingService metaModelGraphLoadingService,
            IActiveUserRightsProvider activeUserRightsProvider,
            IApplicationSettingService applicationSettingService)
        {
            _metadataCategoryManagementService = metadataCategoryManagementService;
            _metadataTypeService = metadataTypeService;
            _metaModelGraphLoadingService = metaModelGraphLoadingService;
            _activeUserRightsProvider = activeUserRightsProvider;
            _applicationSettingService = applicationSettingService;
        }

        [RequireAuthentication]
        public IActionResult MetaModel()
        {
            var viewModel = new MetaModelViewModel(_metadataCategoryManagementService, _metadataTypeService, _activeUserRightsProvider, NavigationContextManager, _applicationSettingService);

            return View(viewModel);
        }

        /// <summary>
        /// Returns the whole meta-model graph as an object with nodes and links. A new converter is
        /// created on each request, so no converter state is shared between calls.
        /// </summary>
        public JsonResult GetNodesAndLinksDataTelerik()
        {
            var graph = _metaModelGraphLoadingService.GetGraph();

            var graphMapper = new TelerikGraphConverter();

            var graphModel = graphMapper.Get(graph, true);

            return new JsonResult(
                new
                {
                    nodes = graphModel.Nodes,
                    links = graphModel.Links
                });
        }

        /// <summary>
        /// Has the same response shape as the unrestricted action. Here the posted ids are passed
        /// to the loading service's GetGraph overload instead of loading the full graph.
        /// </summary>
        [HttpPost]
        public JsonResult GetRestrictNodesAndLinksDataTelerik(List<long> metadataTypeIds)
        {
            var graph = _metaModelGraphLoadingService.GetGraph(metadataTypeIds);

            var graphMapper = new TelerikGraphConverter();

            var graphModel = graphMapper.Get(graph, true);

            return new JsonResult(
                new
                {
                    nodes = graphModel.Nodes,
                    links = graphModel.Links
                });
        }

        public IActionResult MetadataTypeSelection(List<long> metadataTypeIdSelected )
        {
            // An empty selection falls back to every metadata type id that the current user's
            // navigation rights mark as visible. For example, posting no ids loads the popup with
            // the user's visible types instead of with nothing.
            if (metadataTypeIdSelected.Count == 0) { 
                metadataTypeIdSelected = _activeUserRightsProvider.GetNavigationRights().CurrentVisibleMetadataTypeRights.ToList();
            }
            
            var viewModel = new MetaModelViewModel(_metadataCategoryManagementService, _metadataTypeService, _activeUserRightsProvider, NavigationContextManager, _applicationSettingService);

            viewModel.Load(metadataTypeIdSelected);

            // Returns a partial view for the popup, not a full page with layout.
            return PartialView("Popins/_MetadataTypeSelection", viewModel);
        }
    }
}
