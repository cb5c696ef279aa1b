/*
 * Lets administrators view and change the display order of metadata types through a Kendo grid.
 * The page action only sets page labels. The grid gets categories and the ordered type list from
 * the JSON actions, and posts edited rows back to Update. Update writes each row's order through
 * the management service, together with that type's menu item. It then removes the navigation menu
 * from the user session once all the orders have been written.
 */
using RouteKeys = CalreVik.Contracts.Constants.RouteKeys;
using System.Linq;
using System.Collections.Generic;
using Microsoft.AspNetCore.Mvc;
using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.MVC.Models;
using CalreVik.BLL.Services.Meta.MetadataTypes;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.Front.BLL.MVC.RightManagement;
using NLog;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using CalreVik.Front.UI.Areas.Administration.Models.MetadataTypesOrder;
using CalreVik.Front.BLL.Session;
using CalreVik.Contracts.Constants;
using CalreVik.BLL.Services.Menu;

namespace CalreVik.Front.UI.Areas.Administration.Controllers
{
    [Area("Administration")]
    [FeatureRequirement("Custom_Metadata")]
    public class MetadataTypesOrderController : CalreVikControllerBase
    {
        private readonly IMetadataTypeService _metadataTypeService;
        private readonly IMetadataCategoryService _metadataCategoryService;
        private readonly IMenuService _menuService;
        private readonly IMetadataTypeManagementService _metadataTypeManagementService;
        private readonly IUserSessionAccessProvider _userSessionAccessProvider;
        private readonly IMenuManagementService _menuManagementService;
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        public MetadataTypesOrderController(IMetadataTypeService metadataTypeService, IMetadataCategoryService metadataCategoryService, IMenuService menuService, IMetadataTypeManagementService metadataTypeManagementService, IUserSessionAccessProvider userSessionAccessProvider, IMenuManagementService menuManagementService)
        {
            _metadataTypeService = metadataTypeService;
            _metadataCategoryService = metadataCategoryService;
            _menuService = menuService;
            _metadataTypeManagementService = metadataTypeManagementService;
            _userSessionAccessProvider = userSessionAccessProvider;
            _menuManagementService = menuManagementService;
        }

        [RequireAuthentication]
        public IActionResult MetadataTypesOrderList()
        {
            var viewModel = new CalreVikViewModelBase
            {
                AreaLabel = "Administration",
                ControllerLabel = "MetadataTypesOrder",
                ActionLabel = RouteKeys.ActionKeys.MetadataTypesOrderList,
                DisplayingHelp = true,
                DisplayingUserProfileButton = true
            };

            return View(viewModel);
        }

        public ActionResult GetMetadataTypeCategories()
        {
            // Sends categories as id and label pairs, sorted by label. Each category's Id must be
            // set, because its Value is read.
            var elements = _metadataCategoryService.GetAll()
                .Select(
                    c => new CategoryViewModel
                    {
                        CategoryID = c.Id.Value,
                        CategoryName = c.GetLabel()
                    })
                .OrderBy(e => e.CategoryName);

            return Json(elements.ToList());
        }

        public IActionResult GetAllMetadataType([DataSourceRequest]DataSourceRequest request)
        {
            Logger.Debug("Executing GetAllMetadataType");

            var metadatatTypes = _metadataTypeService.GetAllOrdered().ToList();

            // The mapping runs only when ToDataSourceResult enumerates it. Each row resolves its
            // own picture service through GetService before Load fills the row from the entity.
            var list = metadatatTypes.Select(
                    m => {
                        var model = new MetadataTypeGridOrderViewModel(GetService<CalreVik.Front.BLL.Pictures.MetadataPicture.IMetadataTypePictureService>());
                        model.Load(m);

                        return model;
                    });

            // ToDataSourceResult applies the grid request's paging, sorting and filtering in
            // memory, because the full list was already materialised by ToList above.
            return Json(list.ToDataSourceResult(request));
        }

        public IActionResult Update([DataSourceRequest]DataSourceRequest request, [Bind(Prefix = "models")]IEnumerable<MetadataTypeGridOrderViewModel> metadataTypes)
        {
            var models = metadataTypes.ToList();

            // When model state is invalid, nothing is saved and the session is left untouched. The
            // rows are still returned with the ModelState errors attached, so the grid can show
            // them.
            if (ModelState.IsValid)
            {
                foreach (var model in models)
                {
                    // Each posted row needs Id and Order set, since both are read through Value.
                    // The menu item is looked up by the fixed route
                    // AdvancedModule/MetadataGrid/ShowTypeServer for that type id, and is passed
                    // on together with the new order.
                    var metadataType = _metadataTypeService.GetById(model.Id.Value);
                    var menuItem = _menuService.GetMetadataTypeMenuByRoute("AdvancedModule", "MetadataGrid", "ShowTypeServer", model.Id.Value);

                    // A row whose id matches no stored type is skipped, and the rest of the batch
                    // continues.
                    if (metadataType != null)
                    {
                        _metadataTypeManagementService.UpdateMetadataTypeOrder(metadataType, menuItem, model.Order.Value);
                    }
                }

                // NavigationMenu is removed once, after the loop. This means the session no longer
                // holds the menu entry built before the reorder.
                var session = _userSessionAccessProvider.GetSession(false);
                session.Remove("NavigationMenu");
            }

            return Json(models.ToDataSourceResult(request, ModelState));
        }
    }
}
