/*
 * Serves the administration licence page: Index renders the page, GetAllLicense feeds its grid
 * with JSON, and AddLicense and LicensesDelete change licence keys. Both write actions report
 * their outcome by registering a UserNotification instead of putting it in the response.
 * AddLicense then redirects to Index, and LicensesDelete returns a bare OK. A successful add also
 * clears cached menu entries from the session, so the menus must be rebuilt to include the newly
 * licensed module. All data work goes through the injected licence and metadata services, and the
 * controller keeps nothing of its own between requests.
 */
using System.Linq;
using System.Collections.Generic;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.BLL.Notification;
using CalreVik.Framework.Extensions;
using CalreVik.Front.UI.Areas.Administration.Models.License;
using Microsoft.AspNetCore.Mvc;
using NLog;
using CalreVik.Framework.Exceptions;
using CalreVik.Framework.Helpers;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.Front.BLL.Session;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Services.Licence;
using CalreVik.BLL.Core.Services.Abstractions.Licences;

namespace CalreVik.Front.UI.Areas.Administration.Controllers
{
    /// <summary>
    /// Every action needs the Settings_Licence feature, but only Index also carries
    /// RequireAuthentication.
    /// </summary>
    [Area("Administration")]
    [FeatureRequirementAttribute("Settings_Licence")]
    public class LicensesController : CalreVikControllerBase
    {
        /// <summary>
        /// The management service performs the upserts and removals, while the key, module and
        /// metadata services are used only for lookups.
        /// </summary>
        private readonly ILicenceManagementService _licenceManagementService;
        private readonly ILicenceKeyService _licenceKeyService;
        private readonly ILicenceModuleService _licenceModuleService;
        private readonly IMetadataCategoryService _metadataCategoryService;
        private readonly IMetadataTypeService _metadataTypeService;

        public LicensesController(
            ILicenceManagementService licenceManagementService,
            ILicenceKeyService licenceKeyService,
            ILicenceModuleService licenceModuleService,
            IMetadataCategoryService metadataCategoryService,
            IMetadataTypeService metadataTypeService)
        {
            _licenceManagementService = licenceManagementService;
            _licenceKeyService = licenceKeyService;
            _licenceModuleService = licenceModuleService;
            _metadataCategoryService = metadataCategoryService;
            _metadataTypeService = metadataTypeService;

        }

        // Bulk list licences

        [RequireAuthentication]
        public IActionResult Index()
        {
            // The labels identify this page for help, the profile button and action tracking under
            // the Administration context.
            LicenseActionViewModel licenses = new LicenseActionViewModel
            {
                AreaLabel = "Administration",
                ControllerLabel = "Licenses",
                ActionLabel = "Index",
                DisplayingHelp = true,
                DisplayingUserProfileButton = true,
                ActiveActionTracking = true,
                ActionTrackingContext = "Administration"
            };

            // The view is addressed by full path because it lives in a License folder, not in one
            // named after this controller.
            return View("~/Areas/Administration/Views/License/Licenses.cshtml", licenses);
        }

        //  Add a new license by the input

        [HttpPost]
        public IActionResult AddLicense(LicenseActionViewModel licenseActionModel)
        {
            var resultTextMessage = string.Empty;
            UserNotification userNotification = null;

            // The service is called only when binding succeeds and the License text is non-empty;
            // anything else is reported as WrongLicenceKey.
            if (ModelState.IsValid && !string.IsNullOrEmpty(licenseActionModel.License))
            {
                // UpsertLicenceKey returns a result enum, whose description becomes the message
                // text, and the module id that ReloadMenu needs.
                var result = _licenceManagementService.UpsertLicenceKey(licenseActionModel.License);
                resultTextMessage = result.ResultEnum.GetDescription();

                // Only AddSuccess counts as success; every other enum value is shown as an error
                // and leaves the session menus untouched.
                if (result.ResultEnum == LicenceManagementServiceResultEnum.AddSuccess)
                {
                    userNotification = new UserNotification("success", resultTextMessage, string.Empty);
                    ReloadMenu(result);
                }
                else
                {
                    userNotification = new UserNotification("error", resultTextMessage, string.Empty);
                }
            }
            else
            {
                resultTextMessage = LicenceManagementServiceResultEnum.WrongLicenceKey.GetDescription();
                userNotification = new UserNotification("error", resultTextMessage, string.Empty);
            }

            // The notification manager is resolved from the service container at call time rather
            // than injected through the constructor.
            var userNotificationManager = GetService<IUserNotificationManager>();

            userNotificationManager.RegisterNotification(userNotification);

            return RedirectToAction("Index");
        }

        /// <summary>
        /// Always drops the cached NavigationMenu. PortalMenu is dropped only when the module is
        /// GDPR or DataQuality and the metadata category of the same name has at least one type
        /// flagged ShowInPortalMenu. GetValueOrThrow means a result without a ModuleId throws here.
        /// </summary>
        private void ReloadMenu(LicenceManagementServiceResult result) 
        {
            ContextAccessor.RemoveFromSession("NavigationMenu");

            var module = _licenceModuleService.GetById(result.ModuleId.GetValueOrThrow(), false, false);
            if (module.InternalName == "GDPR")
            {
                var metadataCategory = _metadataCategoryService.GetByName("GDPR");
                // Example: a GDPR licence whose category holds type A (ShowInPortalMenu false) and
                // type B (true) makes Any true, so PortalMenu is cleared. With no flagged types,
                // the portal menu stays in the session.
                var typeWithPortalMenu = _metadataTypeService.GetByMetadataCategory(metadataCategory.Id.GetValueOrThrow()).Any(mt => mt.ShowInPortalMenu);

                if (typeWithPortalMenu)
                {
                    ContextAccessor.RemoveFromSession(SessionKeys.PortalMenu);
                }
            }

            // This mirrors the GDPR branch; the two ifs are independent, but one InternalName can
            // match at most one of them.
            if (module.InternalName == "DataQuality")
            {
                var metadataCategory = _metadataCategoryService.GetByName("DataQuality");
                var typeWithPortalMenu = _metadataTypeService.GetByMetadataCategory(metadataCategory.Id.GetValueOrThrow()).Any(mt => mt.ShowInPortalMenu);

                if (typeWithPortalMenu)
                {
                    ContextAccessor.RemoveFromSession(SessionKeys.PortalMenu);
                }
            }
        }

        // Action to get all license by the page

        public IActionResult GetAllLicense([DataSourceRequest]DataSourceRequest request)
        {
            // Every stored key becomes a grid row. Rows are ordered by ExpirationDate ascending
            // before the Kendo request applies its own paging, sorting and filtering.
            var existingKeys =  _licenceManagementService.GetAllLicenceKeyModels();

            var licensesGridVM = new List<LicenseGridViewModel>();

            foreach (var key in existingKeys)
            {
                LicenseGridViewModel ligvm = new LicenseGridViewModel();
                ligvm.Load(key);
                licensesGridVM.Add(ligvm);
            }

            return Json(licensesGridVM.OrderBy(li => li.ExpirationDate).ToDataSourceResult(request));
        }

        //  Delete a license by the input selected

        [HttpPost]
        public IActionResult LicensesDelete(List<string> licensesKey)
        {
            // An empty selection returns to Index without touching any licence and without
            // registering a notification.
            if (!ModelState.IsValid || !licensesKey.Any())
            {
                return RedirectToAction("Index");
            }

            UserNotification userNotification = null;
            var deletedModuleToReport = string.Empty;
            var sharedModuleToReport = string.Empty;

            // Keys that no longer resolve are skipped silently, and only removals that report a
            // module id contribute to a report.
            foreach (var item in licensesKey)
            {
                var licenceKey = _licenceKeyService.GetByKey(item);

                if(licenceKey != null)
                {
                    var deleteResult = _licenceManagementService.RemoveLicenceKey(licenceKey.Id.Value);
                    if (deleteResult.ModuleId != null)
                    {
                        var moduleLicence = _licenceModuleService.GetById(deleteResult.ModuleId.Value, false, false);

                        if (deleteResult.ResultEnum == LicenceManagementServiceResultEnum.DeleteSuccess)
                        {
                            // Names accumulate with ";" separators. For example, deleting the keys
                            // for GDPR and DataQuality gives "GDPR;DataQuality;", which becomes
                            // the notification detail.
                            deletedModuleToReport = deletedModuleToReport + moduleLicence.InternalName + ";";
                        }
                        else if (deleteResult.ResultEnum == LicenceManagementServiceResultEnum.DeleteError)
                        {
                            // DeleteError results go to a separate list, which is reported as an
                            // error.
                            sharedModuleToReport = sharedModuleToReport + moduleLicence.InternalName + ";";
                        }
                    }
                }
            }

            if (!string.IsNullOrEmpty(deletedModuleToReport))
            {
                var successTextMessage = LicenceManagementServiceResultEnum.DeleteSuccess.GetDescription();
                userNotification = new UserNotification("success", successTextMessage, deletedModuleToReport);
            }
            
            // This check runs after the success check and reuses the same variable, so when both
            // lists have entries only the error notification is registered.
            if (!string.IsNullOrEmpty(sharedModuleToReport))
            {
                var warningTextMessage = LicenceManagementServiceResultEnum.DeleteError.GetDescription();
                userNotification = new UserNotification("error", warningTextMessage, sharedModuleToReport);
            }
            
            var userNotificationManager = GetService<IUserNotificationManager>();
            userNotificationManager.RegisterNotification(userNotification);
            // The response is 200 with no body, and the outcome exists only as the registered
            // notification.
            return Ok();
        }

        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
    }
}
