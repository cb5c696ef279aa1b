/*
 * Serves the administration meta-model page and the data behind its graph. MetaModel and
 * MetadataTypeSelection each build a MetaModelViewModel from the same injected services plus the
 * base controller's NavigationContextManager and ContextAccessor. The popin version is also loaded
 * with a list of metadata type ids. The two JSON endpoints follow one path: they load a graph from
 * the graph loading service (whole, or limited to given type ids), convert it with a fresh
 * TelerikGraphConverter, and return only its Nodes and Links.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.Contracts.Constants;
using CalreVik.BLL.Services.Meta.MetadataCategories;
using CalreVik.Front.BLL.Graph.Services;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.UI.Areas.Administration.Models.MetaModel;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.BLL.Authentication.NavigationContext;
using CalreVik.Front.BLL.Graph.Mapping;

namespace CalreVik.Front.UI.Areas.Administration.Controllers
{
    /// <summary>
    /// Every action needs the meta-model administration right key; only MetaModel also carries
    /// RequireAuthentication.
    /// </summary>
    [Area("Administration")]
    [FeatureRequirement(RightKeys.Administration_Information_MetaModels)]
    public class MetaModelController : CalreVikControllerBase
    {
        private readonly IMetadataCategoryManagementService _metadataCategoryManagementService;
        private readonly IMetadataTypeService _metadataTypeService;
        private readonly IMetaModelGraphLoadingService _metaModelGraphLoadingService;
        private readonly IActiveUserRightsProvider _activeUserRightsProvider;
        private readonly IApplicationSettingService _applicationSettingService;
        public MetaModelController(IMetadataCategoryManagementService metadataCategoryManagementService,
            IMetadataTypeService metadataTypeService, IMetaModelGraphLoadingService metaModelGraphLoadingService,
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
            var viewModel = new MetaModelViewModel(_metadataCategoryManagementService, 
                _metadataTypeService, _activeUserRightsProvider, 
                NavigationContextManager, _applicationSettingService, ContextAccessor);
            return View(viewModel);
        }

        /// <summary>
        /// Has no HTTP verb attribute, so it answers any verb, and it returns the unfiltered graph.
        /// </summary>
        public JsonResult GetNodesAndLinksDataTelerik()
        {
            var model = _metaModelGraphLoadingService.GetGraph();

            var telerikConverter = new TelerikGraphConverter();

            var converted = telerikConverter.Get(model);

            return Json(new { Nodes = converted.Nodes, Links = converted.Links });
        }

        [HttpPost]
        public JsonResult GetRestrictNodesAndLinksDataTelerik(List<long> metadataTypeIds)
        {
            var model = _metaModelGraphLoadingService.GetGraph(metadataTypeIds);

            var telerikConverter = new TelerikGraphConverter();

            var converted = telerikConverter.Get(model);

            return Json(new { Nodes = converted.Nodes, Links = converted.Links });
        }

        public IActionResult MetadataTypeSelection(List<long> metadataTypeIdSelected)
        {
            // An empty selection falls back to every metadata type the current user may see in
            // navigation, so the popin opens with all visible types listed.
            if (metadataTypeIdSelected.Count == 0)
            {
                metadataTypeIdSelected = _activeUserRightsProvider.GetNavigationRights(false).CurrentVisibleMetadataTypeRights.ToList();
            }
            var viewModel = new MetaModelViewModel(_metadataCategoryManagementService, 
                _metadataTypeService, _activeUserRightsProvider, 
                NavigationContextManager, _applicationSettingService, ContextAccessor);
            // Load runs after construction, so the partial shows the chosen ids or the fallback
            // set.
            viewModel.Load(metadataTypeIdSelected);

            return PartialView("Popins/_MetadataTypeSelection", viewModel);
        }
    }

    
}
