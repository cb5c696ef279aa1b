/*
 * Serves the administration screens for association definitions: it lists them in Kendo grids,
 * shows one definition's structure, saves edits, and deletes or hides definitions one at a time or
 * in bulk. Read actions go through the search, structure and field services and map entities into
 * grid or structure view models. Write actions call the management service and turn its result
 * enum into user notifications. Each successful save, delete or hide reloads the active user's
 * navigation rights so that menus reflect the change. Bulk actions return JSON notification lists
 * to the grid page, while single-item actions register notifications with the notification manager
 * and redirect.
 */
using System.Collections.Generic;
using System.Linq;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using CalreVik.BLL.Core.Criteria.Meta;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Extensions;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using CalreVik.BLL.Services.Associations.AssociationDefinitionManagement;
using CalreVik.BLL.Services.Associations.DefinitionSearch;
using CalreVik.BLL.Services.Associations.Structure;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.Portal;
using CalreVik.Contracts.Constants;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Helpers;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.MVC.Models;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.BLL.Notification;
using CalreVik.Front.BLL.Preferences;
using CalreVik.Front.UI.Areas.Administration.Models.AssociationDefinitions;
using CalreVik.Front.UI.Areas.Administration.Models.UserGroupRole;
using CalreVik.Front.UI.Models.Shared.Metadata.Association;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using NLog;

namespace CalreVik.Front.UI.Areas.Administration.Controllers.Associations;

/// <summary>
/// Puts every action under the Administration area's routes and gates the whole controller behind
/// the Custom_Association feature. RequireAuthentication is applied per action, not here.
/// </summary>
[Area("Administration")]
[FeatureRequirement("Custom_Association")]
public class AssociationDefinitionsController : CalreVikControllerBase
{
    /// <summary>
    /// One static NLog logger shared by every instance of this controller and named after the
    /// class.
    /// </summary>
    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

    private readonly IAssociationDefinitionStructureService _associationDefinitionStructureService;
    private readonly IAssociationDefinitionService           _associationDefinitionService;
    private readonly IFieldService                           _fieldService;
    private readonly IAssociationDefinitionSearchService     _associationDefinitionSearchService;
    private readonly IAssociationDefinitionManagementService _associationDefinitionManagementService;
    private readonly IPortalMenuCalculationService           _portalMenuCalculationService;
    private readonly IAssociationLinkTerminationService      _associationLinkTerminationService;

    /// <summary>
    /// All collaborators arrive through constructor injection. Helpers such as
    /// ActiveUserRightsProvider, UITranslationProvider, ContextAccessor and GetService come from
    /// CalreVikControllerBase.
    /// </summary>
    public AssociationDefinitionsController(
        IAssociationDefinitionStructureService associationDefinitionStructureService,
        IAssociationDefinitionService associationDefinitionService,
        IFieldService fieldService,
        IAssociationDefinitionSearchService associationDefinitionSearchService,
        IAssociationDefinitionManagementService associationDefinitionManagementService,
        IPortalMenuCalculationService portalMenuCalculationService,
        IAssociationLinkTerminationService associationLinkTerminationService)
    {
        _associationDefinitionStructureService = associationDefinitionStructureService;
        _associationDefinitionService = associationDefinitionService;
        _fieldService = fieldService;
        _associationDefinitionSearchService = associationDefinitionSearchService;
        _associationDefinitionManagementService = associationDefinitionManagementService;
        _portalMenuCalculationService = portalMenuCalculationService;
        _associationLinkTerminationService = associationLinkTerminationService;
    }

    /// <summary>
    /// Default action (index)
    /// </summary>
    /// <returns>A redirection to the association definitions list</returns>
    public IActionResult Index()
    {
        // Sends the bare controller URL to the list page, so the list has a single entry point.
        return RedirectToAction(nameof(MetadataAssociationsList));
    }

    [RequireAuthentication]
    public IActionResult MetadataAssociationsList()
    {
        // The list page's model carries only layout and tracking settings. The grid rows are
        // fetched afterwards by the page through GetAllAssociationDefinitions.
        var model = new CalreVikViewModelBase(ContextAccessor)
        {
            AreaLabel = "Administration",
            ActionLabel = "MetadataAssociationsList",
            ControllerLabel = "AssociationDefinitions",
            DisplayingHelp = true,
            DisplayingUserProfileButton = true,
            ActiveActionTracking = true,
            ActionTrackingContext = "Administration"
        };
        return View("AssociationDefinitionsList", model);
    }

    /// <summary>
    /// Grid data source for the list page. Deleted and data-quality definitions are filtered out by
    /// the search criteria, and Kendo then applies the request's own filtering, sorting and paging.
    /// </summary>
    public IActionResult GetAllAssociationDefinitions([DataSourceRequest] Kendo.Mvc.UI.DataSourceRequest request)
    {
        var queryAssociationDefinition = new AssociationDefinitionCriteria()
        {
            ExcludeDeletedDefinitions = true,
            ExcludeDataQuality = true
        };

        // The Select is lazy, so each entity is loaded into a grid row only when the ordered query
        // below is enumerated.
        IEnumerable<MetadataAssociationGridViewModel> associationsViewModel =
            _associationDefinitionSearchService.FindAssociationDefinitions(queryAssociationDefinition)
                .Select(a =>
                {
                    var associationViewModel = new MetadataAssociationGridViewModel();
                    associationViewModel.Load(a);
                    return associationViewModel;
                });
        // Ordering by LabelName before ToDataSourceResult gives an alphabetical default when the
        // grid request carries no sort. Paging is applied after this ordering, so page 2 continues
        // the alphabetical sequence.
        return Json(associationsViewModel.OrderBy(a => a.LabelName).ToDataSourceResult(request));
    }

    /// <summary>
    /// Grid data source listing the element definitions of one association definition. It uses the
    /// Default visibility filters, whereas the details page uses the Administration filters.
    /// </summary>
    public IActionResult GetAllAssociationElementDefinitionForAssociationDefinition(long associationDefinitionId,
        [DataSourceRequest] Kendo.Mvc.UI.DataSourceRequest request)
    {
        var associationElementDefinitionGridViewModels = new List<AssociationElementDefinitionGridViewModel>();
        var associationDefinition = _associationDefinitionService.GetById(associationDefinitionId, false, true);
        // The structure service resolves the element definitions. Rows are built from the
        // structure rather than from the entity returned by GetById.
        var definitionStructure =
            _associationDefinitionStructureService.GetAssociationDefinitionStructure(
                new AssociationDefinitionStructureParameters(associationDefinition, true,
                    FieldVisibilityFilter.Default, CategoryVisibilityFilter.Default));
        foreach (var elementDefinition in definitionStructure.ElementDefinitions)
        {
            var associationElementDefinitionGridViewModel = new AssociationElementDefinitionGridViewModel();
            associationElementDefinitionGridViewModel.Load(elementDefinition);
            associationElementDefinitionGridViewModels.Add(associationElementDefinitionGridViewModel);
        }

        return Json(associationElementDefinitionGridViewModels.ToDataSourceResult(request));
    }

    /// <summary>
    /// Entry used after an undelete. It renders the same details page but sets
    /// AssociationUnDeleteSuccess so the view can show that outcome.
    /// </summary>
    [HttpGet]
    public IActionResult MetadataAssociationDetailsUnDeleteSuccess(long id)
    {
        return MetadataAssociationDetails(id, true);
    }

    [HttpGet]
    [RequireAuthentication]
    public IActionResult MetadataAssociationDetails(long id, bool unDeleteSuccess)
    {
        // Navigation rights are read before the definition is loaded and are passed into
        // model.Load together with the structure.
        INavigationRightsCache               navigationRights = ActiveUserRightsProvider.GetNavigationRights(false);
        AssociationDefinitionStructureViewModel model = new AssociationDefinitionStructureViewModel(ContextAccessor)
        {
            AssociationUnDeleteSuccess = unDeleteSuccess,
            AreaLabel = "Administration",
            ControllerLabel = "AssociationDefinitions",
            ActionLabel = Contracts.Constants.RouteKeys.ActionKeys.MetadataAssociationDetails,
            DisplayingHelp = true,
            DisplayingUserProfileButton = true,
            ActiveActionTracking = true,
            ActionTrackingContext = "Administration"
        };

        AssociationDefinition associationDefinition = _associationDefinitionService.GetById(id, false, false);
        // A missing or soft-deleted definition is not shown. The user is sent to the rights error
        // page, with Administration_Custom_Association as the right label.
        if (associationDefinition == null || associationDefinition.IsDeleted)
        {
            return RedirectToAction("RightError", "Errors",
                new { rightActionLabel = "Administration_Custom_Association" });
        }

        // Administration visibility filters are used here so the admin page gets the
        // administration view of fields and categories.
        var structure =
            _associationDefinitionStructureService.GetAssociationDefinitionStructure(
                new AssociationDefinitionStructureParameters(associationDefinition, true,
                    FieldVisibilityFilter.Administration, CategoryVisibilityFilter.Administration));

        model.Load(structure, navigationRights);
        // The structure's own definition is loaded into the nested AssociationDefinition model.
        // IsSourceTargetType is read from that nested model on the next check.
        model.AssociationDefinition.Load(structure.AssociationDefinition);

        // Source and target combobox suggestions are only built for source/target definitions.
        // Other definitions get no link-termination suggestions.
        if (model.AssociationDefinition.IsSourceTargetType)
        {
            GenerateSuggestionForLinkTermination(model, structure, "Source");
            GenerateSuggestionForLinkTermination(model, structure, "Target");
        }

        // Impact-analysis field suggestions are built for every definition, whatever its type.
        GenerateSuggestionForFieldToDisplayIntoImpactAnalysis(model, structure);

        return View("AssociationDefinitionStructureAction", model);
    }

    /// <summary>
    /// Builds one combobox suggestion for a named link termination such as "Source". The
    /// termination is looked up by name, and the first element definition carrying that
    /// termination's id supplies the metadata type. The text reads "termination label (metadata
    /// type label)" and the value is the termination id.
    /// </summary>
    private void GenerateSuggestionForLinkTermination(AssociationDefinitionStructureViewModel model,
        AssociationDefinitionStructure structure, string linkTerminationLabel)
    {
        var linkTermination = _associationLinkTerminationService.GetByName(linkTerminationLabel);
        var elementDefinition =
            structure.ElementDefinitions.FirstOrDefault(ed => ed.AssociationLinkTerminationId == linkTermination.Id);
        var suggestion = $"{linkTermination.GetLabel()} ({elementDefinition.MetadataType.GetLabel()})";
        // Appends to the list, so calling this for Source and then Target leaves two entries in
        // that order.
        model.AssociationDefinition.ReferenceDataLinkTerminationSelectable.Add(
            new ComboboxSuggestionViewModel(suggestion,
                linkTermination.Id.Value));
    }

    /// <summary>
    /// Offers as impact-analysis choices only the fields of this definition whose data type allows
    /// display in association impact analysis.
    /// </summary>
    private void GenerateSuggestionForFieldToDisplayIntoImpactAnalysis(AssociationDefinitionStructureViewModel model,
        AssociationDefinitionStructure structure)
    {
        // The allowed data type ids are materialized once. The Contains check below then runs
        // against a list instead of re-running the data type query for each field.
        var displayableDataTypeIds = DataTypeService.GetAll()
            .Where(dt => dt.IsEnableToBeDisplayedForImpactAnalysisForAssociation()).Select(dt => dt.Id).ToList();

        var fields = _fieldService.GetAllForAssociationDefinition(structure.AssociationDefinition);
        var fieldSuggestions = fields.Where(f => displayableDataTypeIds.Contains(f.DataTypeId))
            .Select(f => new ComboboxSuggestionViewModel(f.GetLabel(), f.Id!.Value)).ToList();
        // Assigns a new list, replacing any suggestions already on the model, unlike the
        // link-termination method, which appends.
        model.AssociationDefinition.FieldsToDisplayIntoImpactAnalysisSelectable = fieldSuggestions;
    }

    [HttpGet]
    [RequireAuthentication]
    public IActionResult AssociationDefinitionCreate()
    {
        // Create uses the same view as details and edit, with an empty model that has only the
        // context accessor set.
        return View("AssociationDefinitionStructureAction", new AssociationDefinitionStructureViewModel(ContextAccessor));
    }

    /// <summary>
    /// Handles the structure form post. Invalid forms are redisplayed, and save outcomes become
    /// notifications followed by a redirect, or a redisplay when the result is not handled.
    /// </summary>
    [HttpPost]
    [ValidateAntiForgeryToken]
    public IActionResult AssociationDefinitionAction(AssociationDefinitionStructureViewModel viewModel)
    {
        var userNotificationManager = GetService<IUserNotificationManager>();

        if (!ModelState.IsValid)
        {
            // The empty key makes this a form-level error rather than one tied to a particular
            // field.
            ModelState.AddModelError(string.Empty, UITranslationProvider.GetLabel("Generic.Notifications", "invalidForm"));
            return View("AssociationDefinitionStructureAction", viewModel);
        }

        // The stored definition is read again by the posted id, because its element definitions
        // supply the metadata types for the save.
        var associationDefinition =
            _associationDefinitionService.GetById(
                viewModel.AssociationDefinition.Id.GetValueOrThrow("the association definition id was null"), false, true);

        var associationDefinitionEntry = viewModel.AssociationDefinition.ReverseMapAssociationDefinitionEntry();
        // Metadata types come from the stored element definitions, not from the posted form, so a
        // save keeps the existing element types.
        associationDefinitionEntry.MetadataTypes = associationDefinition.ElementDefinitions.Select(e => e.MetadataType);
        var result = _associationDefinitionManagementService.Save(associationDefinitionEntry);

        // The enum's description becomes the notification text for both the success and the
        // failure branches.
        var description = (result.AssociationDefinitionResultEnum.GetDescription());
        if (result.AssociationDefinitionResultEnum == AssociationDefinitionResultEnum.CreateSuccess ||
            result.AssociationDefinitionResultEnum == AssociationDefinitionResultEnum.UpdateSuccess
           )
        {
            // Rights are reloaded before redirecting so that the next page sees the new or renamed
            // definition in navigation.
            ActiveUserRightsProvider.ReloadNavigationRights();
            var userNotification = new UserNotification("success",
                description, viewModel.AssociationDefinition.LabelName);
            userNotificationManager.RegisterNotification(userNotification);

            return RedirectToAction(nameof(MetadataAssociationDetails), new { id = result.Id });
        }
        else if (result.AssociationDefinitionResultEnum ==
                 AssociationDefinitionResultEnum.UpdateFailedMetadataNotFound)
        {
            var userNotification = new UserNotification("error", description,
                viewModel.AssociationDefinition.LabelName);
            userNotificationManager.RegisterNotification(userNotification);
            // A failed update still lands on the details page of result.Id, with the error shown
            // as a notification.
            return RedirectToAction(nameof(MetadataAssociationDetails), new { id = result.Id });
        }

        // Any other result redisplays the posted model without registering a notification.
        return View("AssociationDefinitionStructureAction", viewModel);
    }

    /// <summary>
    /// Grid data source of the fields in one field category. The filtering is done in memory over
    /// GetAllOrdered, and ToList keeps that service's order.
    /// </summary>
    public IActionResult GetAllFieldValuesByFieldCategory(long fieldCategoryId,
        [DataSourceRequest] Kendo.Mvc.UI.DataSourceRequest request)
    {
        var fieldFiltered = _fieldService.GetAllOrdered().Where(f => f.FieldCategoryId == fieldCategoryId).ToList();
        return Json(fieldFiltered.ToDataSourceResult(request));
    }

    /// <summary>
    /// Bulk delete from the list grid. Each selected id gets its own result from the management
    /// service, and the results are grouped into at most three notifications: deleted, in use or
    /// undeletable, and mandatory.
    /// </summary>
    [HttpPost]
    [ValidateAntiForgeryToken]
    public IActionResult AssociationDefinitionsListDelete(List<long> selectedAssoDefIds,
        [DataSourceRequest] Kendo.Mvc.UI.DataSourceRequest request)
    {
        var portalRefresh = false;
        UserNotification userNotification;

        var userNotifications = new List<UserNotification>();
        var deleteConfirm = string.Empty;
        var mandatory = string.Empty;
        var isUsed = string.Empty;

        // With no selection, a single info notification is returned as a bare list rather than the
        // Notifications/PortalRefresh object that is returned at the end.
        if (!selectedAssoDefIds.Any())
        {
            userNotification = new UserNotification()
            {
                NameEntity = UITranslationProvider.GetLabel("UI.Administration.AssociationDefinitionAction",
                    "noSelectedAssociationToDelete"),
                Message = UITranslationProvider.GetLabel("UI.Administration.AssociationDefinitionAction",
                    "noSelectedAssociationToDelete"),
                Type = "info"
            };
            userNotifications.Add(userNotification);
            return Ok(userNotifications);
        }

        List<AssociationDefinitionResult>
            results = _associationDefinitionManagementService.AssociationDefinitionListDelete(selectedAssoDefIds, false)
                .ToList();

        // Label names are collected per outcome as comma-terminated strings. Any result value
        // outside these branches adds nothing. Example: results A DeleteSuccess, B IsUsed, C
        // DeleteSuccess give deleteConfirm "A,C," and isUsed "B,".
        foreach (var result in results)
        {
            if (result.AssociationDefinitionResultEnum == AssociationDefinitionResultEnum.DeleteSuccess)
            {
                deleteConfirm = deleteConfirm + result.LabelName + ",";
            }

            else if (result.AssociationDefinitionResultEnum == AssociationDefinitionResultEnum.CanNotbeDeleted ||
                     result.AssociationDefinitionResultEnum == AssociationDefinitionResultEnum.IsUsed)
            {
                // CanNotbeDeleted and IsUsed are reported together under the MultipleIsUsed
                // message.
                isUsed = isUsed + result.LabelName + ",";
            }

            else if (result.AssociationDefinitionResultEnum == AssociationDefinitionResultEnum.IsMandatory)
            {
                mandatory = mandatory + result.LabelName + ",";
            }
        }

        // Rights are reloaded and portal refresh is evaluated only when at least one deletion
        // succeeded. In that case PortalRefresh is true if any result, successful or not, asks for
        // it.
        if (!string.IsNullOrEmpty(deleteConfirm))
        {
            ActiveUserRightsProvider.ReloadNavigationRights();
            portalRefresh = results.Any(a => a.PortalRefresh);
            string description = (AssociationDefinitionResultEnum.MultipleDeleteSuccess.GetDescription());
            userNotification = new UserNotification("success",
                description, deleteConfirm.Trim(','));
            userNotifications.Add(userNotification);
        }

        if (!string.IsNullOrEmpty(isUsed))
        {
            string description = (AssociationDefinitionResultEnum.MultipleIsUsed.GetDescription());
            userNotification = new UserNotification("error",
                description, isUsed.Trim(','));
            userNotifications.Add(userNotification);
        }

        if (!string.IsNullOrEmpty(mandatory))
        {
            string description = (AssociationDefinitionResultEnum.IsMandatory.GetDescription());
            userNotification = new UserNotification("info",
                description, mandatory.Trim(','));
            userNotifications.Add(userNotification);
        }

        // Notifications are sent longest Message first, so their order depends on text length and
        // not on the outcome type.
        userNotifications = userNotifications.OrderByDescending(r => r.Message.Length).ToList();
        return Json(new { Notifications = userNotifications, PortalRefresh = portalRefresh });
    }

    /// <summary>
    /// Bulk hide from the list grid, built the same way as bulk delete with two groups: hidden, and
    /// failed.
    /// </summary>
    [HttpPost]
    [ValidateAntiForgeryToken]
    public IActionResult AssociationDefinitionsListHide(List<long> selectedAssoDefIds,
        [DataSourceRequest] Kendo.Mvc.UI.DataSourceRequest request)
    {
        var portalRefresh = false;
        UserNotification userNotification;

        var userNotifications = new List<UserNotification>();
        var hideConfirm = string.Empty;
        var error = string.Empty;

        // An empty selection returns an info notification as a bare list, without the
        // PortalRefresh flag.
        if (!selectedAssoDefIds.Any())
        {
            userNotification = new UserNotification()
            {
                NameEntity = UITranslationProvider.GetLabel("UI.Administration.AssociationDefinitionAction",
                    "noSelectedAssociationToHide"),
                Message = UITranslationProvider.GetLabel("UI.Administration.AssociationDefinitionAction",
                    "noSelectedAssociationToHide"),
                Type = "info"
            };
            userNotifications.Add(userNotification);
            return Ok(userNotifications);
        }

        List<AssociationDefinitionResult>
            results = _associationDefinitionManagementService.AssociationDefinitionListHide(selectedAssoDefIds)
                .ToList();

        // HideSuccess names are gathered for success. HideFails and UpdateFailed are gathered
        // together as errors, and other results are ignored.
        foreach (var result in results)
        {
            if (result.AssociationDefinitionResultEnum == AssociationDefinitionResultEnum.HideSuccess)
            {
                hideConfirm = hideConfirm + result.LabelName + ",";
            }

            else if (result.AssociationDefinitionResultEnum == AssociationDefinitionResultEnum.HideFails ||
                     result.AssociationDefinitionResultEnum == AssociationDefinitionResultEnum.UpdateFailed)
            {
                error = error + result.LabelName + ",";
            }
        }

        // PortalRefresh is set only when something was hidden, and then it is true if any result
        // requests a refresh.
        if (!string.IsNullOrEmpty(hideConfirm))
        {
            ActiveUserRightsProvider.ReloadNavigationRights();
            portalRefresh = results.Any(a => a.PortalRefresh);
            string description = (AssociationDefinitionResultEnum.MultipleHideSuccess.GetDescription());
            userNotification = new UserNotification("success",
                description, hideConfirm.Trim(','));
            userNotifications.Add(userNotification);
        }

        if (!string.IsNullOrEmpty(error))
        {
            string description = (AssociationDefinitionResultEnum.MultipleHideFails.GetDescription());
            userNotification = new UserNotification("error",
                description, error.Trim(','));
            userNotifications.Add(userNotification);
        }

        // Same longest-Message-first ordering as the delete response.
        userNotifications = userNotifications.OrderByDescending(r => r.Message.Length).ToList();
        return Json(new { Notifications = userNotifications, PortalRefresh = portalRefresh });
    }

    /// <summary>
    /// Single delete from the details page. Without an id nothing is deleted and no notification is
    /// registered, but the user is still redirected to the list.
    /// </summary>
    [HttpPost]
    [ValidateAntiForgeryToken]
    public IActionResult AssociationDefinitionDelete(AssociationDefinitionStructureViewModel viewModel)
    {
        if (viewModel.AssociationDefinition.Id != null)
        {
            string description;
            UserNotification userNotification;
            IUserNotificationManager userNotificationManager = GetService<IUserNotificationManager>();
            var result =
                _associationDefinitionManagementService.AssociationDefinitionDelete(
                    viewModel.AssociationDefinition.Id.GetValueOrThrow(), false);
            // Each outcome maps to one notification. The final else covers every remaining result
            // value and uses the UpdateFailedMetadataNotFound description.
            if (result.AssociationDefinitionResultEnum == AssociationDefinitionResultEnum.DeleteSuccess)
            {
                ActiveUserRightsProvider.ReloadNavigationRights();
                description = (AssociationDefinitionResultEnum.DeleteSuccess.GetDescription());
                userNotification = new UserNotification("success", description,
                    viewModel.AssociationDefinition.LabelName);
                // For a self association, the first element definition's metadata type is passed
                // to the portal menu service. After the delete, the portal menu is recalculated
                // for that type.
                if (result.AssociationDefinition.IsSelfAssociation)
                {
                    MetadataType metadataType = result.AssociationDefinition.ElementDefinitions.First().MetadataType;
                    _portalMenuCalculationService.UpdateAssociationDefinitionUsedInPortalForMetadataType(metadataType);
                }
            }
            else if (result.AssociationDefinitionResultEnum == AssociationDefinitionResultEnum.IsUsed)
            {
                description = (AssociationDefinitionResultEnum.IsUsed.GetDescription());
                // An in-use definition is reported as info, while IsMandatory and other failures
                // are reported as errors.
                userNotification = new UserNotification("info", description,
                    viewModel.AssociationDefinition.LabelName);
            }

            else if (result.AssociationDefinitionResultEnum == AssociationDefinitionResultEnum.IsMandatory)
            {
                description = (AssociationDefinitionResultEnum.IsMandatory.GetDescription());
                userNotification = new UserNotification("error", description,
                    viewModel.AssociationDefinition.LabelName);
            }

            else
            {
                description = (AssociationDefinitionResultEnum.UpdateFailedMetadataNotFound.GetDescription());
                userNotification = new UserNotification("error", description,
                    viewModel.AssociationDefinition.LabelName);
            }

            // The notification is registered before the redirect, so the list page can display it
            // after the round trip.
            userNotificationManager.RegisterNotification(userNotification);
        }

        return RedirectToAction(nameof(MetadataAssociationsList));
    }

    /// <summary>
    /// Wraps a single notification of the given type in a list and returns it as a 200 response.
    /// This is the same shape as the empty-selection replies of the bulk actions.
    /// </summary>
    private IActionResult Notification(string userNotificationTypes, string message, string entityName)
    {
        var notifications = new List<UserNotification>();
        var notification = new UserNotification
        {
            NameEntity = entityName,
            Message = message,
            Type = userNotificationTypes
        };
        notifications.Add(notification);
        return Ok(notifications);
    }

    /// <summary>
    /// Registers an error notification with the manager and then either returns it in a list, when
    /// no model is given, or adds it as a form-level model error and redisplays the structure view.
    /// </summary>
    private IActionResult ErrorNotification(string message, string entityName,
        AssociationDefinitionStructureViewModel model)
    {
        IUserNotificationManager userNotificationManager = GetService<IUserNotificationManager>();
        var notification = new UserNotification("error", message, entityName);
        userNotificationManager.RegisterNotification(notification);
        // A null model means the caller expects a data response rather than a page, so the
        // notification list is returned directly.
        if (model == null)
        {
            var notifications = new List<UserNotification>()
            {
                notification
            };

            return Ok(notifications);
        }

        ModelState.AddModelError(string.Empty, message);
        return View("AssociationDefinitionStructureAction", model);
    }
}
