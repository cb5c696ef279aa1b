/*
 * Lets administrators arrange the metadata types shown on the portal. Index loads the types that
 * the management service returns as visible on the portal and maps each one with the picture
 * service. It then sorts them with SortMetadataTypesToOrder, which also places unordered types
 * after the ordered ones. SavePortalMetadataTypeOrder receives new orders as JSON, copies them
 * onto the stored entities and saves them in a single SaveList call. It then removes the portal
 * menu from the session and reports the outcome as a user notification, not as an error status.
 */
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.Meta.MetadataTypes;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.BLL.Pictures.MetadataPicture;
using CalreVik.Front.UI.Areas.Administration.Models.PortalPersonalization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using NLog;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using CalreVik.Front.BLL.Session;
using CalreVik.Front.BLL.Notification;
using CalreVik.Framework.Extensions;

namespace CalreVik.Front.UI.Areas.Administration.Controllers
{
    [Area("Administration")]
    [FeatureRequirement("Custom_Portal")]
    public class PortalPersonalizationController : CalreVikControllerBase
    {
        private readonly IMetadataTypeManagementService _metadataTypeManagementService;
        private readonly IMetadataTypeService _metadataTypeService;
        private readonly IHttpContextAccessor _httpContextAccessor;
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        private readonly IMetadataTypePictureService _metadataTypePictureService;

        public PortalPersonalizationController(IMetadataTypeManagementService metadataTypeManagementService, IMetadataTypeService metadataTypeService, IHttpContextAccessor httpContextAccessor, IMetadataTypePictureService metadataTypePictureService)
        {
            _metadataTypeManagementService = metadataTypeManagementService;
            _metadataTypeService = metadataTypeService;
            _httpContextAccessor = httpContextAccessor;
            _metadataTypePictureService = metadataTypePictureService;
        }

        [RequireAuthentication]
        public IActionResult Index()
        {
            var viewModel = new CustomPortalViewModel(ContextAccessor)
            {
                AreaLabel = "Administration",
                ControllerLabel = "PortalPersonalization",
                ActionLabel = "Index",
                DisplayingHelp = true,
                DisplayingUserProfileButton = true,
                ActiveActionTracking = true,
                ActionTrackingContext = "Administration"
            };

            var metadataTypes = _metadataTypeManagementService.GetAllVisibleOnPortal()
                .Select(d =>
                {
                    var r = new CustomPortalMetadataTypeViewModel();
                    r.Load(d, _metadataTypePictureService);
                    return r;
                }).ToList();

            viewModel.MetadataTypes = SortMetadataTypesToOrder(metadataTypes);

            return View(viewModel);
        }

        /// <summary>
        /// Sorts the types by PortalDisplayOrder and numbers the unordered ones after the highest
        /// existing order, changing those view models in place. With no orders at all, it sorts by
        /// MainLabel instead. For example, orders [3, null, 1, null] first sort to [null, null, 1,
        /// 3], because nullable ordering puts nulls first and the sort is stable. The two nulls
        /// then get 4 and 5 in that order, and the final sort gives [1, 3, 4, 5].
        /// </summary>
        private static List<CustomPortalMetadataTypeViewModel> SortMetadataTypesToOrder(List<CustomPortalMetadataTypeViewModel> metadataTypesToOrder)
        {
            // In the all-null case, label order is the only order available. The later blocks
            // leave it as it is, because no type has a value. An empty list also takes this path
            // and is returned empty.
            if (metadataTypesToOrder.All(m => m.PortalDisplayOrder == null))
            {
                metadataTypesToOrder = metadataTypesToOrder.OrderBy(x => x.MainLabel).ToList();
            }

            if (metadataTypesToOrder.Any(m => m.PortalDisplayOrder.HasValue))
            {
                metadataTypesToOrder = metadataTypesToOrder.OrderBy(x => x.PortalDisplayOrder).ToList();
            }

            if (metadataTypesToOrder.Any(m => !m.PortalDisplayOrder.HasValue))
            {
                if (metadataTypesToOrder.Any(m => m.PortalDisplayOrder.HasValue))
                {
                    var orderedMetadataTypes = metadataTypesToOrder.Where(v => v.PortalDisplayOrder.HasValue).ToList();
                    var max = orderedMetadataTypes.Max(x => x.PortalDisplayOrder);

                    // max cannot be null here, because at least one type has an order. The loop
                    // numbers the unordered types in their current list order.
                    foreach (var model in metadataTypesToOrder.Where(y => !y.PortalDisplayOrder.HasValue))
                    {
                        max = max + 1;
                        model.PortalDisplayOrder = max;
                    }

                    metadataTypesToOrder = metadataTypesToOrder.OrderBy(x => x.PortalDisplayOrder).ToList();
                }
            }

            return metadataTypesToOrder;
        }

        [HttpPost]
        public IActionResult SavePortalMetadataTypeOrder([FromBody]ICollection<CustomPortalMetadataTypeViewModel> updatedModels)
        {
            var notifications = new List<UserNotification>();
            try
            {
                var metadataTypesToUpdate = new List<MetadataType>();

                // Every posted Id must match a stored type. If a lookup throws or returns null,
                // the exception reaches the catch below before SaveList runs, so SaveList is never
                // called for that batch.
                foreach (var updatedModel in updatedModels)
                {
                    var metadataType = _metadataTypeService.GetById(updatedModel.Id);
                    metadataType.PortalDisplayOrder = updatedModel.PortalDisplayOrder;

                    metadataTypesToUpdate.Add(metadataType);
                }

                _metadataTypeService.SaveList(metadataTypesToUpdate);

                // The PortalMenu entry is removed after saving, so the session no longer holds the
                // menu built from the old order.
                _httpContextAccessor.RemoveFromSession(SessionKeys.PortalMenu);

                notifications.Add(new UserNotification("success", UITranslationProvider.GetLabel("CustomPortal", "portalDisplayOrderSuccessMessage"), null));
            }
            catch (System.Exception ex)
            {
                notifications.Add(new UserNotification("error", UITranslationProvider.GetLabel("CustomPortal", "portalDisplayOrderErrorMessage"), null));
                Logger.Error(ex.Message, "Error while updating metadata type display portal");
            }

            // Returns 200 OK in both paths. The client tells success from failure by the
            // notification type, which is either success or error.
            return Ok(notifications);
        }
    }
}
