/*
 * Serves the administration pages for metadata types: listing them, creating and showing their
 * structure, saving edits, restoring icons, hiding, showing and deleting types, and supplying JSON
 * for Kendo grids and drop-downs. The actions build view models from the injected services.
 * Creation, details and failed saves all share one Razor template,
 * MetadataTypeStructureAction.cshtml. Each write action follows the same pattern: call a
 * management service, register a success or error UserNotification, reload navigation rights after
 * a success, and redirect to the details or list page. Actions that touch a type's icon or menu
 * also remove the "NavigationMenu" session entry and stamp the portal menu's last update time, and
 * their redirects can carry a refreshIcon query flag.
 */
namespace CalreVik.Front.UI.Areas.Administration.Controllers
{
    using RouteKeys = CalreVik.Contracts.Constants.RouteKeys;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using CalreVik.BLL.Core.Criteria.Meta;
    using CalreVik.BLL.Core.Entities.Associations;
    using CalreVik.BLL.Core.Entities.Meta;
    using CalreVik.BLL.Core.Services.Abstractions;
    using CalreVik.BLL.Services;
    using CalreVik.BLL.Services.Associations.DefinitionSearch;
    using CalreVik.BLL.Services.Menu;
    using CalreVik.BLL.Services.Meta;
    using CalreVik.BLL.Services.Meta.MetadataTypes;
    using CalreVik.BLL.Services.Meta.Structure;
    using CalreVik.BLL.Services.NavigationContext;
    using CalreVik.BLL.Services.Portal;
    using CalreVik.Contracts.Constants;
    using CalreVik.Framework.Extensions;
    using CalreVik.Framework.Helpers;
    using CalreVik.Framework.ImageProcessing;
    using ImageTypes = CalreVik.Framework.ImageProcessing.ImageTypes;
    using CalreVik.Front.BLL.Authentication;
    using CalreVik.Front.BLL.Authentication.NavigationContext;
    using CalreVik.Front.BLL.Enums;
    using CalreVik.Front.BLL.MVC.Controllers;
    using CalreVik.Front.BLL.MVC.Models;
    using CalreVik.Front.BLL.MVC.RightManagement;
    using CalreVik.Front.BLL.Notification;
    using CalreVik.Front.BLL.Pictures.MetadataPicture;
    using CalreVik.Front.BLL.Session;
    using CalreVik.Front.UI.Areas.Administration.Models.AssociationDefinitions;
    using CalreVik.Front.UI.Areas.Administration.Models.ListsOfValues.EditorTemplates;
    using CalreVik.Front.UI.Areas.Administration.Models.MetadataStructure;
    using CalreVik.Front.UI.Models.Shared.Metadata;
    using CalreVik.Front.UI.Models.Shared.Metadata.Structure;
    using Kendo.Mvc.Extensions;
    using Kendo.Mvc.UI;
    using Microsoft.AspNetCore.Http;
    using Microsoft.AspNetCore.Mvc;
    using NLog;

    /// <summary>
    /// Controller handling the metadata structure.
    /// </summary>
    [Area("Administration")]
    [FeatureRequirement("Custom_Metadata")]
    public class MetadataStructureController : CalreVikControllerBase
    {
        #region Fields

        /// <summary>
        /// Single logger shared by every controller instance, used for debug traces of grid loading
        /// and saves and for rejected icon uploads.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Source of the ordered category list that LoadMetadataCategories turns into view models
        /// for the create and details pages.
        /// </summary>
        private readonly IMetadataCategoryService _metadataCategoryService;

        /// <summary>
        /// Performs saves, batch and single deletes and re-showing of metadata types, and reports
        /// each outcome as a MetadataTypeManagementResult carrying a result value, the type name
        /// and its id.
        /// </summary>
        private readonly IMetadataTypeManagementService _metadataTypeManagementService;

        /// <summary>
        /// Checks for default pictures, deletes and copies custom icon files, and is handed to
        /// every grid row view model.
        /// </summary>
        private readonly IMetadataTypePictureService _metadataTypePictureService;

        private readonly IMetadataTypeService _metadataTypeService;

        private readonly IAssociationDefinitionSearchService _associationDefinitionSearchService;

        /// <summary>
        /// Used only by the GET details action to read the association customization access flag;
        /// every other action uses the base class ActiveUserRightsProvider.
        /// </summary>
        private readonly IActiveUserRightsProvider _rightsProvider;

        private readonly IMetadataStructureService _metadataStructureService;

        private readonly IMenuManagementService _menuManagementService;

        /// <summary>
        /// Gives the current HTTP session, from which the cached "NavigationMenu" entry is removed
        /// after icon or type changes.
        /// </summary>
        private readonly IUserSessionAccessProvider _userSessionAccessProvider;

        /// <summary>
        /// Stamps the portal menu's last update time after icon changes and after some delete
        /// outcomes.
        /// </summary>
        private readonly IPortalMenuService _portalMenuService;
        #endregion
        #region ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="MetadataStructureController"/> class.
        /// </summary>
        /// <param name="metadataTypeService">The Metadata type service.</param>
        /// <param name="metadataCategoryService">The metadata category service.</param>
        /// <param name="metadataTypeManagementService">The metadata type management service.</param>
        /// <param name="metadataTypePictureService">The Metadata type picture service.</param>
        /// <param name="associationDefinitionSearchService">The association definition search service.</param>
        /// <param name="rightsProvider">The rights provider.</param>
        /// <param name="metadataStructureService">The service for the Metadata structure.</param>
        /// <param name="menuManagementService">The menu management service.</param>
        /// <param name="userSessionAccessProvider">The user session access provider.</param>
        /// <param name="portalMenuService">The portal menu service.</param>
        /// <remarks>
        /// This method is automatically called by IoC mechanism.
        /// Do not declare it within other code parts!
        /// </remarks>
        public MetadataStructureController(
            IMetadataTypeService metadataTypeService,
            IMetadataCategoryService metadataCategoryService,
            IMetadataTypeManagementService metadataTypeManagementService,
            IMetadataTypePictureService metadataTypePictureService,
            IAssociationDefinitionSearchService associationDefinitionSearchService,
            IActiveUserRightsProvider rightsProvider,
            IMetadataStructureService metadataStructureService,
            IMenuManagementService menuManagementService,
            IUserSessionAccessProvider userSessionAccessProvider,
            IPortalMenuService portalMenuService)
        {
            // All dependencies are stored as given, with no null checks.
            _metadataCategoryService = metadataCategoryService;
            _metadataTypeManagementService = metadataTypeManagementService;
            _metadataTypePictureService = metadataTypePictureService;
            _associationDefinitionSearchService = associationDefinitionSearchService;
            _rightsProvider = rightsProvider;
            _metadataStructureService = metadataStructureService;
            _menuManagementService = menuManagementService;
            _userSessionAccessProvider = userSessionAccessProvider;
            _portalMenuService = portalMenuService;
            _metadataTypeService = metadataTypeService;
        }
        #endregion
        #region Index
        /// <summary>
        /// Redirects to the metadata types list.
        /// </summary>
        /// <returns>View to display</returns>
        public IActionResult Index()
        {
            // The default action has no page of its own and only redirects to the list.
            return RedirectToAction("MetadataTypesList");
        }
        #endregion

        #region Metadata types list
        /// <summary>
        /// Display the metadata type structure view
        /// </summary>
        /// <returns>View to display</returns>
        [RequireAuthentication]
        public IActionResult MetadataTypesList()
        {
            // The list page gets only layout settings from the shared base view model: area,
            // controller and action labels, help and profile buttons, and action tracking in the
            // Administration context.
            var videoStructureManageViewModel = new CalreVikViewModelBase
            {
                AreaLabel = "Administration",
                ControllerLabel = "MetadataStructure",
                ActionLabel = "MetadataTypesList",
                DisplayingHelp = true,
                DisplayingUserProfileButton = true,
                ActiveActionTracking = true,
                ActionTrackingContext = "Administration"
            };

            // The view name differs from the action name (MetadataTypeList, without the s), so it
            // is passed explicitly.
            return View("MetadataTypeList", videoStructureManageViewModel);
        }
        #endregion

        #region Metadata type create
        /// <summary>
        /// Display the view to create a new metadata type
        /// </summary>
        /// <returns>View to display</returns>
        [RequireAuthentication]
        public IActionResult MetadataCreate()
        {
            // Create uses the same view model and template as the details page; ActionLabel is the
            // only layout setting that differs from the details action.
            var metadataStructureViewModel = new MetadataStructureViewModel
            {
                AreaLabel = "Administration",
                ControllerLabel = "MetadataStructure",
                ActionLabel = RouteKeys.ActionKeys.MetadataCreate,
                DisplayingHelp = true,
                DisplayingUserProfileButton = true,
                ActiveActionTracking = true,
                ActionTrackingContext = "Administration"
            };
            // A new type starts with the full ordered category list assigned.
            metadataStructureViewModel.MetadataType.MetadataCategories = LoadMetadataCategories();
            // Transparent is also the fallback colour MetadataDetails uses when a type has no
            // colour.
            metadataStructureViewModel.Color = "transparent";

            return View("~/Areas/Administration/Views/MetadataTypes/MetadataTypeStructureAction.cshtml", metadataStructureViewModel);
        }
        #endregion

        #region Get all MetadataType
        /// <summary>
        /// Gets the all MetadataType.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>All MetadataType</returns>
        public IActionResult GetAllMetadataType([DataSourceRequest] DataSourceRequest request)
        {
            Logger.Debug("Executing GetAllMetadataType");
            // The whole list is materialised first, so Kendo's paging, sorting and filtering below
            // run in memory over every type.
            List<MetadataType> metadataTypeList = _metadataTypeManagementService.GetAllOrderedForLicensing(false).ToList();
            IEnumerable<MetadataTypeGridViewModel> metadataTypeListViewModel = metadataTypeList.Select(
                m =>
                {
                    // Each row view model gets the picture service and is then loaded from its
                    // entity. The Select is lazy, so this runs only when ToDataSourceResult
                    // enumerates it.
                    var metadataTypeViewModel = new MetadataTypeGridViewModel(_metadataTypePictureService);
                    metadataTypeViewModel.Load(m);
                    return metadataTypeViewModel;
                });

            // ToDataSourceResult applies the grid request in memory. For example, page 2 of size
            // 10 over 25 types returns rows 11 to 20 with a total of 25.
            return Json(metadataTypeListViewModel.ToDataSourceResult(request));
        }
        #endregion

        #region Metadata type details
        /// <summary>
        /// Display the details view for a metadata type
        /// </summary>
        /// <param name="id">The id of the metadata type</param>
        /// <param name="refreshIcon">The value indicating if the logo should be refresh</param>
        /// <returns>View to display</returns>
        [HttpGet]
        [RequireAuthentication]
        public IActionResult MetadataDetails(long id, [FromQuery] int? refreshIcon)
        {
            // These navigation rights are passed to the structure view model's Load below,
            // together with the structure.
            INavigationRightsCache navigationRightsCache = ActiveUserRightsProvider.GetNavigationRights();
            MetadataType metadataType = _metadataTypeService.GetById(id);

            // An unknown id leads back to the list instead of rendering an empty page.
            if (metadataType == null)
            {
                return RedirectToAction("MetadataTypesList");
            }

            var metadataTypeStructureViewModel = new MetadataStructureViewModel
            {
                AreaLabel = "Administration",
                ControllerLabel = "MetadataStructure",
                ActionLabel = RouteKeys.ActionKeys.MetadataDetails,
                DisplayingHelp = true,
                DisplayingUserProfileButton = true,
                ActiveActionTracking = true,
                ActionTrackingContext = "Administration"
            };
            // Details load every field and category, whatever their visibility, with field details
            // included.
            var metadataStructureParameters = new MetadataStructureParameters(
                type: metadataType,
                loadFieldDetails: true,
                fieldVisibilityFilter: FieldVisibilityFilter.ShowAll,
                categoryVisibilityFilter: CategoryVisibilityFilter.ShowAll);

            MetadataStructure metadataStructure = _metadataStructureService.GetMetadataStructure(metadataStructureParameters);

            // The structure fills the view model's sections and the entity fills its MetadataType
            // sub-model. Categories are appended last.
            metadataTypeStructureViewModel.Load(metadataStructure, navigationRightsCache);
            metadataTypeStructureViewModel.MetadataType.Load(metadataType);
            metadataTypeStructureViewModel.CanBrowseCustomAssociation = _rightsProvider.GetNavigationRights().HaveAssociationCustomizationAccess;
            // Only the presence of the query value matters: refreshIcon=0 and refreshIcon=1 both
            // set the flag, and leaving it out clears it. Redirects in this controller pass 1
            // after an icon change.
            metadataTypeStructureViewModel.RefreshIcon = refreshIcon.HasValue;
            // A type with no colour is shown as transparent; the POST action stores white as no
            // colour, so white also ends up here.
            metadataTypeStructureViewModel.Color = metadataType.Color ?? "transparent";

            // The data quality checkbox is set from whether any data-quality association
            // definition exists for this type.
            IEnumerable<AssociationDefinition> asso = _associationDefinitionSearchService.FindDataQualityAssociationDefinitionForMetadataType(metadataType);
            metadataTypeStructureViewModel.MetadataType.ActivateDataQuality = asso.Any();

            List<MetadataCategoryViewModel> metadataCategoriesList = LoadMetadataCategories();
            // Categories are appended to whatever MetadataType.Load left in the list. By contrast,
            // the create action and the invalid-model path assign the list outright.
            metadataTypeStructureViewModel.MetadataType.MetadataCategories.AddRange(metadataCategoriesList);
            return View("~/Areas/Administration/Views/MetadataTypes/MetadataTypeStructureAction.cshtml", metadataTypeStructureViewModel);
        }
        #endregion
        #region RestoreDefaultIcon
        /// <summary>
        /// Restores the default icon of a metadata type.
        /// </summary>
        /// <param name="metadataId">The metadata id.</param>
        /// <returns>
        /// Metadata Type details view
        /// </returns>
        [HttpPost]
        public IActionResult RestoreDefaultIcon(long metadataId)
        {
            // The notification manager is resolved through the base class service lookup rather
            // than injected.
            var userNotificationManager = GetService<IUserNotificationManager>();

            MetadataType metadataType = _metadataTypeService.GetById(metadataId, true);
            if (metadataType == null)
            {
                return RedirectToAction("MetadataTypesList");
            }

            bool res = true;
            // There are two outcomes. When a default picture exists for the key, restoring means
            // deleting the custom files. Otherwise the key itself is cleared and the menu entry
            // updated.
            if (_metadataTypePictureService.HaveDefaultPicture(metadataType.PictureKey))
            {
                bool deletePictureWithKey = _metadataTypePictureService.DeleteCustomPicture(metadataType.PictureKey);
                // The custom icon can sit under the picture key or under the internal-name based
                // PNG file name also used by the save action. Success means at least one of the
                // two deletions returned true.
                bool deletePictureWithName = _metadataTypePictureService.DeleteCustomPicture(metadataType.InternalName.RemoveAllNonAlphaNumeric(null) + ".png");
                res = deletePictureWithKey || deletePictureWithName;
            }
            else
            {
                // In this branch the key is removed from the type, the type is saved and its menu
                // entry updated; res stays true, so the branch always reports success.
                metadataType.PictureKey = null;
                _metadataTypeService.Save(metadataType);
                _menuManagementService.UpdateMenuForMetadataType(metadataType);
            }

            ISession context = _userSessionAccessProvider.GetSession();
            // The cached navigation menu is dropped from the session in both branches, whatever
            // the result.
            context.Remove("NavigationMenu");

            UserNotification userNotification = null;
            if (!res)
            {
                // Messages come from the MetadataTypeManagementResult translation labels,
                // formatted with the type's label.
                string errorMessage = UITranslationProvider.GetLabelFormat("Enum.MetadataTypeManagementResult", "updateError", metadataType.GetLabel());
                userNotification = new UserNotification("error", errorMessage);
            }
            else
            {
                // The portal menu timestamp is stamped only when the restore succeeded.
                _portalMenuService.SetPortalMenuLastDateTimeUpdate();
                string message = UITranslationProvider.GetLabelFormat("Enum.MetadataTypeManagementResult", "updateSuccess", metadataType.GetLabel());
                userNotification = new UserNotification("success", message);
            }

            userNotificationManager.RegisterNotification(userNotification);
            // refreshIcon=1 makes the details page set RefreshIcon whether or not the restore
            // succeeded.
            return RedirectToAction("MetadataDetails", new { id = metadataType.Id, refreshIcon = 1 });
        }
        #endregion
        #region Metadata Type update/delete action
        /// <summary>
        /// Stores the MetadataType changes to the database if the model is valid.
        /// </summary>
        /// <param name="metadataStructureViewModel">The Metadata Structure ViewModel.</param>
        /// <returns>
        /// Metadata Type details view
        /// </returns>
        [HttpPost]
        public IActionResult MetadataDetails(MetadataStructureViewModel metadataStructureViewModel)
        {
            var userNotificationManager = GetService<IUserNotificationManager>();
            UserNotification userNotification = null;

            // On validation errors the category list is rebuilt from the service and the posted
            // model is rendered again, without saving.
            if (!ModelState.IsValid)
            {
                metadataStructureViewModel.MetadataType.MetadataCategories = LoadMetadataCategories();
                return View("~/Areas/Administration/Views/MetadataTypes/MetadataTypeStructureAction.cshtml", metadataStructureViewModel);
            }

            // The icon file name is computed only when a picture was uploaded. It is passed to
            // Save and later used as the target name for CopyPicture.
            string pictureInternalName = null;
            if (metadataStructureViewModel.IconPicture != null)
            {
                // A new type uses the posted internal name. An existing type uses the stored one,
                // so the file follows the saved type's name even if the form changed it.
                if (metadataStructureViewModel.MetadataType.IsNew)
                {
                    pictureInternalName = metadataStructureViewModel.MetadataType.InternalName.RemoveAllNonAlphaNumeric(null) + ".png";
                }
                else
                {
                    MetadataType metadataTypeToGet = _metadataTypeService.GetById(metadataStructureViewModel.MetadataType.Id.GetValueOrThrow("Impossible to retrieve the ID of the metadata type"));
                    pictureInternalName = metadataTypeToGet.InternalName.RemoveAllNonAlphaNumeric(null) + ".png";
                }
            }

            // Pure white is stored as no colour, so such a type later shows with the transparent
            // fallback in MetadataDetails.
            if (metadataStructureViewModel.Color == "#ffffff")
            {
                metadataStructureViewModel.Color = null;
            }

            // The user id comes from the navigation context, and the other arguments copy the
            // form's settings one for one. The result carries the outcome, the type name and the
            // id used for the redirects below.
            MetadataTypeManagementResult saveResult = _metadataTypeManagementService.Save(
                metadataStructureViewModel.MetadataType,
                metadataStructureViewModel.MetadataType.MetadataCategoryId,
                NavigationContextManager.UserId.Value,
                metadataStructureViewModel.MetadataType.PortalMenuAssociationLinkTypeId,
                metadataStructureViewModel.Color,
                metadataStructureViewModel.MetadataType.ShowInPortal,
                metadataStructureViewModel.MetadataType.AllowComments,
                metadataStructureViewModel.MetadataType.IsVisible,
                metadataStructureViewModel.MetadataType.ActivateDataQuality,
                pictureInternalName,
                metadataStructureViewModel.MetadataType.ShowCreationUserInList,
                metadataStructureViewModel.MetadataType.ShowCreationTimeInList,
                metadataStructureViewModel.MetadataType.ShowUpdateUserInList,
                metadataStructureViewModel.MetadataType.ShowUpdateTimeInList,
                metadataStructureViewModel.MetadataType.IsReferenceData,
                metadataStructureViewModel.MetadataType.EnableRanking,
                metadataStructureViewModel.MetadataType.DetectedByBrowserExtension,
                metadataStructureViewModel.MetadataType.UsedForDataMarketplace,
                metadataStructureViewModel.MetadataType.Abbreviation,
                metadataStructureViewModel.MetadataType.UsedForAiSearch);

            // A duplicate keeps the user on the form with a model error under the key
            // metadataExist and the category list re-added.
            if (saveResult.MetadataTypeManagementResultEnum == MetadataTypeManagementResultEnum.AlreadyExist)
            {
                string errorMessage = UITranslationProvider.GetLabelFormat("Enum.MetadataTypeManagementResult", "alreadyExist", saveResult.MetadataTypeName);

                ModelState.AddModelError("metadataExist", errorMessage);
                List<MetadataCategoryViewModel> metadataCategoriesList = LoadMetadataCategories();
                metadataStructureViewModel.MetadataType.MetadataCategories.AddRange(metadataCategoriesList);

                return View("~/Areas/Administration/Views/MetadataTypes/MetadataTypeStructureAction.cshtml", metadataStructureViewModel);
            }

            // create or update
            if ((saveResult.MetadataTypeManagementResultEnum == MetadataTypeManagementResultEnum.UpdateSuccess) ||
                (saveResult.MetadataTypeManagementResultEnum == MetadataTypeManagementResultEnum.AddSuccess))
            {
                // Navigation rights are reloaded only after a successful add or update. The enum
                // description serves as a format string that receives the type name as {0}.
                ActiveUserRightsProvider.ReloadNavigationRights();
                string message = string.Format(saveResult.MetadataTypeManagementResultEnum.GetDescription(), saveResult.MetadataTypeName);
                userNotification = new UserNotification("success", message);
                userNotificationManager.RegisterNotification(userNotification);

                Logger.Debug("End of metadatatype " + saveResult.MetadataTypeName + " update, return to MetadataTypesList");
            }

            bool refreshIcon = false;
            // The icon is copied only when Save reported neither AddError nor UpdateError. Since
            // AlreadyExist has already returned, this covers the success results and any other
            // value.
            if (saveResult.MetadataTypeManagementResultEnum != MetadataTypeManagementResultEnum.AddError)
            {
                if (saveResult.MetadataTypeManagementResultEnum != MetadataTypeManagementResultEnum.UpdateError)
                {
                    // add icon picture in application data
                    if (metadataStructureViewModel.IconPicture != null)
                    {
                        // Only the first uploaded file is used; it is written as a 40 by 40 PNG
                        // under the name computed above.
                        IFormFile iconPicture = metadataStructureViewModel.IconPicture.FirstOrDefault();

                        PictureUpdateResult pictureUpdateResult = _metadataTypePictureService.CopyPicture(
                            iconPicture,
                            new PictureFormat(40, 40, ImageTypes.ImageTypeDefinitions.Png),
                            pictureInternalName);

                        if (pictureUpdateResult == PictureUpdateResult.Success)
                        {
                            _portalMenuService.SetPortalMenuLastDateTimeUpdate();
                        }
                        else
                        {
                            // A rejected picture registers an error notification with the result's
                            // description and redirects to details without refreshIcon. This
                            // return comes before the session's NavigationMenu entry is removed.
                            Logger.Info(" Invalid Logo picture provided");
                            userNotification = new UserNotification("error", pictureUpdateResult.GetDescription(), string.Empty);
                            userNotificationManager.RegisterNotification(userNotification);
                            return RedirectToAction("MetadataDetails", new { id = saveResult.MetadataTypeId });
                        }

                        // The flag is set only after the copy succeeded.
                        refreshIcon = true;
                    }
                }
            }

            ISession context = _userSessionAccessProvider.GetSession();
            // The cached menu is removed on every path that reaches this point, including results
            // other than success.
            context.Remove("NavigationMenu");

            // Both redirects target the saved type's id; the query flag is added only when a new
            // icon was stored.
            if (!refreshIcon)
            {
                return RedirectToAction("MetadataDetails", new { id = saveResult.MetadataTypeId });
            }
            else
            {
                return RedirectToAction("MetadataDetails", new { id = saveResult.MetadataTypeId, refreshIcon = 1 });
            }
        }
        #endregion

        #region Delete metadata
        /// <summary>
        /// Deletes the metadata.
        /// </summary>
        /// <param name="listMetadataId">The list metadata identifier.</param>
        /// <returns>Operation success</returns>
        [HttpPost]
        public IActionResult DeleteMetadataAny(List<long> listMetadataId)
        {
            // The two strings accumulate the names of failed and deleted types.
            List<UserNotification> listUserNotification = new List<UserNotification>();
            var stringBuilder = string.Empty;
            var stringbuilderBis = string.Empty;

            // An empty id list returns a one-element array holding a default notification, without
            // calling the service.
            if (!listMetadataId.Any())
            {
                var userNotification = new UserNotification();
                listUserNotification.Add(userNotification);
                return Json(listUserNotification);
            }

            // The service handles the whole batch and returns one result per type.
            List<MetadataTypeManagementResult> metadataTypeManagementResult = _metadataTypeManagementService.MetadataTypesDelete(listMetadataId).ToList();

            // Names are gathered per outcome as semicolon-terminated lists. For example, failures
            // A and B give "A;B;", which is trimmed to "A;B" below. Other result values are
            // ignored.
            foreach (MetadataTypeManagementResult metadata in metadataTypeManagementResult)
            {
                if (metadata.MetadataTypeManagementResultEnum == MetadataTypeManagementResultEnum.DeleteError)
                {
                    stringBuilder = stringBuilder + metadata.MetadataTypeName + ";";
                }

                if (metadata.MetadataTypeManagementResultEnum == MetadataTypeManagementResultEnum.DeleteSuccess)
                {
                    stringbuilderBis = stringbuilderBis + metadata.MetadataTypeName + ";";
                }
            }

            // At most two notifications are returned: one error listing the failed names and one
            // success listing the deleted names, each using the enum description as its message.
            if (!string.IsNullOrEmpty(stringBuilder))
            {
                var userNotification = new UserNotification("error", MetadataTypeManagementResultEnum.DeleteError.GetDescription(), stringBuilder.Trim(';'));
                listUserNotification.Add(userNotification);
            }

            if (!string.IsNullOrEmpty(stringbuilderBis))
            {
                // Rights are reloaded only when at least one deletion succeeded.
                ActiveUserRightsProvider.ReloadNavigationRights();
                var userNotification = new UserNotification("success", MetadataTypeManagementResultEnum.DeleteSuccess.GetDescription(), stringbuilderBis.Trim(';'));
                listUserNotification.Add(userNotification);
            }

            return Json(listUserNotification);
        }

        #endregion

        #region Delete metadata
        /// <summary>
        /// Delete metadata type then redirect to the list.
        /// </summary>
        /// <param name="metadataStructure">The metada type to delete.</param>
        /// <returns>View.</returns>
        [HttpPost]
        [RequireAuthentication]
        public IActionResult MetadataDelete(MetadataStructureViewModel metadataStructure)
        {
            UserNotification userNotification = null;
            // The posted model's id goes to the single-type delete; its outcomes are reported with
            // the hideError and hideSuccess labels.
            MetadataTypeManagementResult result = _metadataTypeManagementService.MetadataTypeDelete(metadataStructure.MetadataType.Id.GetValueOrThrow());

            if (result.MetadataTypeManagementResultEnum == MetadataTypeManagementResultEnum.DeleteError)
            {
                string message = UITranslationProvider.GetLabelFormat("Enum.MetadataTypeManagementResult", "hideError", result.MetadataTypeName);
                userNotification = new UserNotification("error", message);

                // On an error, the portal menu timestamp is still updated when the posted model
                // says the type was shown in the portal.
                if (metadataStructure.MetadataType.ShowInPortal)
                {
                    _portalMenuService.SetPortalMenuLastDateTimeUpdate();
                }
            }

            if (result.MetadataTypeManagementResultEnum == MetadataTypeManagementResultEnum.DeleteSuccess)
            {
                ActiveUserRightsProvider.ReloadNavigationRights();
                string message = UITranslationProvider.GetLabelFormat("Enum.MetadataTypeManagementResult", "hideSuccess", result.MetadataTypeName);
                userNotification = new UserNotification("success", message);
            }

            // If the result is neither DeleteError nor DeleteSuccess, the notification passed here
            // is still null.
            var userNotificationManager = GetService<IUserNotificationManager>();
            userNotificationManager.RegisterNotification(userNotification);
            return RedirectToAction("MetadataTypesList");
        }
        #endregion

        #region Show Metadata Type
        /// <summary>
        /// Show metadata type then redirect to the list.
        /// </summary>
        /// <param name="id">The Metadata type ID.</param>
        /// <returns>View.</returns>
        public IActionResult ShowMetadataType(long id)
        {
            UserNotification userNotification = null;
            // A type is made visible again. UpdateError and UpdateSuccess map to the visibleError
            // and visibleSuccess labels, and rights are reloaded only on success.
            MetadataTypeManagementResult result = _metadataTypeManagementService.ShowMetadataType(id);

            if (result.MetadataTypeManagementResultEnum == MetadataTypeManagementResultEnum.UpdateError)
            {
                string message = UITranslationProvider.GetLabelFormat("Enum.MetadataTypeManagementResult", "visibleError", result.MetadataTypeName);
                userNotification = new UserNotification("error", message);
            }

            if (result.MetadataTypeManagementResultEnum == MetadataTypeManagementResultEnum.UpdateSuccess)
            {
                ActiveUserRightsProvider.ReloadNavigationRights();
                string message = UITranslationProvider.GetLabelFormat("Enum.MetadataTypeManagementResult", "visibleSuccess", result.MetadataTypeName);
                userNotification = new UserNotification("success", message);
            }

            var userNotificationManager = GetService<IUserNotificationManager>();
            userNotificationManager.RegisterNotification(userNotification);
            // The user returns to the details page of the same type.
            return RedirectToAction("MetadataDetails", new { id });
        }
        #endregion

        #region private method
        /// <summary>
        /// Gets active metadata categories.
        /// </summary>
        /// <returns>List of metadata category </returns>
        private List<MetadataCategoryViewModel> LoadMetadataCategories()
        {
            // One view model is built per category, in the order the service returns them. An
            // empty result gives an empty list, never null.
            List<MetadataCategoryViewModel> metadataCategoriesList = new List<MetadataCategoryViewModel>();
            IEnumerable<MetadataCategory> metadataCategories = _metadataCategoryService.GetAllOrdered();

            foreach (MetadataCategory metadataCategory in metadataCategories)
            {
                var metadataCategoryViewModel = new MetadataCategoryViewModel();
                metadataCategoryViewModel.Load(metadataCategory);
                metadataCategoriesList.Add(metadataCategoryViewModel);
            }

            return metadataCategoriesList;
        }
        #endregion

        #region Association Definitions
        /// <summary>
        /// Gets the destination association definitions.
        /// </summary>
        /// <param name="metadataTypeId">The metadata type id.</param>
        /// <param name="request">The kendo data request.</param>
        /// <returns>A list associations defintion to apply</returns>
        public IActionResult GetAllAssociationDefinitionsForMetadataType(long metadataTypeId, [DataSourceRequest] DataSourceRequest request)
        {
            MetadataType metadataTypeSelected = _metadataTypeService.GetById(metadataTypeId);
            // The three true flags are passed unchanged to the related-definitions search. Each
            // definition becomes a grid row, and the Kendo request is applied in memory.
            IEnumerable<AssociationDefinition> associationDefinitions = _associationDefinitionSearchService.FindAssociationDefinitionsRelatedTo(metadataTypeSelected, true, true, true);

            var associationDefinitionViewModel = associationDefinitions
                .Select(
                    a =>
                    {
                        var viewModel = new MetadataAssociationGridViewModel();
                        viewModel.Load(a);
                        return viewModel;
                    });

            return Json(associationDefinitionViewModel.ToDataSourceResult(request));
        }
        #endregion

        #region Get portal association link types for metadata type

        /// <summary>
        /// Gets the portal association link types for metadata type.
        /// </summary>
        /// <param name="metadataTypeId">The metadata type id.</param>
        /// <returns>List of possible association link type for the portal menu </returns>
        public IActionResult GetAssociationLinkTypeForPortalMenu(long metadataTypeId)
        {
            var listAssociationLinkTypeViewModel = new List<DropDownListViewModel>();

            // An unknown id yields an empty JSON array rather than an error.
            MetadataType metadataType = _metadataTypeService.GetById(metadataTypeId);
            if (metadataType != null)
            {
                IEnumerable<AssociationDefinition> listAssociationDefinition = _associationDefinitionSearchService.GetPortalMenuAutoAssociationsForMetadataType(metadataType);
                // Each portal-menu auto-association contributes its link type with no
                // de-duplication, so two definitions sharing a link type give two entries.
                IEnumerable<AssociationLinkType> listAssociationLinkType = listAssociationDefinition.Select(ad => ad.AssociationLinkType);
                foreach (AssociationLinkType alt in listAssociationLinkType)
                {
                    // Each option holds the link type's label as text and its id as value, with an
                    // empty string as the third constructor argument.
                    listAssociationLinkTypeViewModel.Add(new DropDownListViewModel(alt.GetLabel(), alt.Id.Value, string.Empty));
                }
            }

            return Json(listAssociationLinkTypeViewModel);
        }
        #endregion
    }
}
