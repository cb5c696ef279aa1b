/*
 * Handles the administration screen that sets the display order of metadata types. The list action
 * turns every type, in stored order, into a grid row, and a JSON action gives the licensed
 * categories that have at least one type, for grouping. The save action takes the reordered rows
 * as a JSON body and writes each row's order to the type and to the menu entry found under the
 * AdvancedModule/MetadataGrid/ShowTypeServer route for that type id. It then removes the
 * NavigationMenu entry from the session and answers with a list of user notifications.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using CalreVik.Contracts.Constants;
using Microsoft.AspNetCore.Http;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.Meta.MetadataTypes;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.UI.Areas.Administration.Models.MetadataTypesOrder;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.BLL.Notification;
using CalreVik.Front.BLL.Session;
using CalreVik.BLL.Services.Menu;
using NLog;

namespace CalreVik.Front.UI.Areas.Administration.Controllers
{
    [Area("Administration")]
    [FeatureRequirement(RightKeys.Custom_Metadata)]
    public class MetadataTypesOrderController : CalreVikControllerBase
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        private readonly IMetadataTypeService _metadataTypeService;
        private readonly IMetadataCategoryService _metadataCategoryService;
        private readonly IMenuService _menuService;
        private readonly IMetadataTypeManagementService _metadataTypeManagementService;
        private readonly IUserSessionAccessProvider _userSessionAccessProvider;
        private readonly IMenuManagementService _menuManagementService;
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
            var viewModel = new MetadataTypesOrderListViewModel(ContextAccessor)
            {
                AreaLabel = "Administration",
                ControllerLabel = "MetadataTypesOrder",
                ActionLabel = RouteKeys.ActionKeys.MetadataTypesOrderList,
                DisplayingHelp = true,
                DisplayingUserProfileButton = true
            };

            // Rows keep the order returned by GetAllOrdered; ToList runs the query once before
            // projection.
            var entities = _metadataTypeService.GetAllOrdered().ToList();
            viewModel.MetadataTypes = entities.Select(m =>
            {
                // Each row is built with the base controller's picture service and filled from its
                // entity through Load.
                var item = new MetadataTypeGridOrderViewModel(MetadataTypePictureService);
                item.Load(m);
                return item;
            }).ToList();

            return View(viewModel);
        }

        public ActionResult GetMetadataTypeCategories()
        {
            var allCategories = MetadataCategoryManagementService.GetAllForLicensing();

            // Id is nullable, and .Value throws if a licensed category has none. Categories are
            // sorted by their translated label.
            var grps = allCategories.Select(c => new CategoryViewModel()
            {
                CategoryID = c.Id!.Value,
                CategoryName = c.GetLabel()
            }).OrderBy(e => e.CategoryName);

            var metadataTypes = _metadataTypeService.GetAll();

            // Keeps only categories that at least one metadata type points to. For example, with
            // categories 1 and 2 and all types in category 2, only category 2 is returned.
            var csGrids = grps.Where(c => metadataTypes.Any(m => m.MetadataCategoryId == c.CategoryID));


            return Json(csGrids.ToList());
        }

        [HttpPost]
        public IActionResult SaveMetadataTypeOrder([FromBody] List<MetadataTypeGridOrderViewModel> metadataTypes)
        {
            var notifications = new List<UserNotification>();
            // A missing or empty body returns 400 before model validation runs.
            if (metadataTypes == null || !metadataTypes.Any())
            {
                return BadRequest("No metadata types provided.");
            }

            // An invalid model state updates nothing but still returns 200, with the
            // displayOrderErrorMessage label.
            if (ModelState.IsValid)
            {
                foreach (var metadataType in metadataTypes)
                {
                    // Each row's Id, and later its Order, is read with .Value, so a row missing
                    // either throws.
                    var entity = _metadataTypeService.GetById(metadataType.Id!.Value);

                    var entityMenu = _menuService.GetMetadataTypeMenuByRoute("AdvancedModule", "MetadataGrid", "ShowTypeServer", metadataType.Id!.Value);

                    // Ids that no longer resolve to a type are skipped without a notification; the
                    // menu lookup has already run for them.
                    if (entity != null)
                    {
                        _metadataTypeManagementService.UpdateMetadataTypeOrder(entity, entityMenu, metadataType.Order!.Value);
                    }
                }
                // Dropping NavigationMenu from the session keeps the menu stored there from still
                // showing the old order.
                var session = _userSessionAccessProvider.GetSession(false);
                session.Remove("NavigationMenu");

                notifications.Add(new UserNotification(UserNotification.NotificationType.Success, UITranslationProvider.GetLabel("UI.Administration.MetadataTypeOrderList", "displayOrderSuccessMessage"), null));
            }
            else
            {
                notifications.Add(new UserNotification(UserNotification.NotificationType.Success, UITranslationProvider.GetLabel("UI.Administration.MetadataTypeOrderList", "displayOrderErrorMessage"), null));
            }


            // Both branches return 200 with one notification; only the label differs.
            return Ok(notifications);
        }
    }
}
