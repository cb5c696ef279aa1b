/*
 * Serves the administration screens and grid endpoints for association definitions: the list page,
 * the details and edit form, saving, single and bulk deletion, and bulk hiding. Read actions load
 * definitions through the search, definition and structure services and map each entity into a
 * grid or form view model before returning a view or Kendo JSON. Write actions pass the request to
 * the management service, then turn its result values into user notifications. After any
 * successful change they reload the active user's navigation rights. Single-item actions register
 * notifications with the notification manager and redirect, while the bulk actions return the
 * notifications and a portal refresh flag as JSON.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using CalreVik.BLL.Core.Criteria.Meta;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Services.Associations.AssociationDefinitionManagement;
using CalreVik.BLL.Services.Associations.DefinitionSearch;
using CalreVik.BLL.Services.Associations.Structure;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.Portal;
using CalreVik.Contracts.Constants;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Helpers;
using CalreVik.Front.BLL.MVC;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.MVC.Models;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.BLL.Notification;
using CalreVik.Front.UI.Areas.Administration.Models.AssociationDefinitions;
using CalreVik.Front.UI.Areas.Administration.Models.UserGroupRole;
using CalreVik.Front.UI.Models.Shared.Metadata;
using CalreVik.Front.UI.Models.Shared.Metadata.Association;
using Microsoft.AspNetCore.Mvc;
using NLog;

namespace CalreVik.Front.UI.Areas.Administration.Controllers.Associations
{
    /// <summary>
    /// AssociationDefinitions Controller of the Administration area
    /// </summary>
    [Area(Contracts.Constants.RouteKeys.AreaKeys.Administration)]
    [FeatureRequirement("Custom_Association")]
    public class AssociationDefinitionsController : CalreVikControllerBase
    {
        /// <summary>
        /// Every service field is assigned once in the constructor and never reassigned, so each
        /// action reads the same instances.
        /// </summary>
        private readonly IAssociationDefinitionStructureService _associationDefinitionStructureService;
        private readonly IAssociationDefinitionService _associationDefinitionService;
        private readonly IFieldService _fieldService;
        /// <summary>
        /// The search service is read only by the grid listing action, which is the one place where
        /// criteria are built.
        /// </summary>
        private readonly IAssociationDefinitionSearchService _associationDefinitionSearchService;
        private readonly IAssociationDefinitionManagementService _associationDefinitionManagementService;
        /// <summary>
        /// The link termination service is read only when building the Source and Target label
        /// suggestions for source/target definitions.
        /// </summary>
        private readonly IAssociationLinkTerminationService _associationLinkTerminationService;
        /// <summary>
        /// The portal menu service is called only after a single delete succeeds on a self
        /// association.
        /// </summary>
        private readonly IPortalMenuService _portalMenuService;

        /// <summary>
        /// ASP.NET Core resolves these parameters from the dependency injection container when it
        /// creates the controller. The parameters come in a different order from the field
        /// declarations, but each one is stored in its matching field.
        /// </summary>
        public AssociationDefinitionsController(
        IAssociationDefinitionStructureService associationDefinitionStructureService,
        IAssociationDefinitionService associationDefinitionService,
        IFieldService fieldService,
        IAssociationDefinitionSearchService associationDefinitionSearchService,
        IAssociationDefinitionManagementService associationDefinitionManagementService,
        IPortalMenuService portalMenuService,
        IAssociationLinkTerminationService associationLinkTerminationService)
        {
            _associationDefinitionStructureService = associationDefinitionStructureService;
            _associationDefinitionService = associationDefinitionService;
            _fieldService = fieldService;
            _associationDefinitionSearchService = associationDefinitionSearchService;
            _associationDefinitionManagementService = associationDefinitionManagementService;
            _portalMenuService = portalMenuService;
            _associationLinkTerminationService = associationLinkTerminationService;
        }

        /// <summary>
        /// default action when loading the AssociationDefinitions controller
        /// </summary>
        /// <returns></returns>
        public IActionResult Index()
        {
            // The list action lives in this same controller, so no controller name is passed and
            // the redirect stays within the Administration area route.
            return RedirectToAction(Contracts.Constants.RouteKeys.ActionKeys.MetadataAssociationsList);
        }

        /// <summary>
        /// get the full view of the association definitions
        /// </summary>
        /// <returns></returns>
        [RequireAuthentication]
        public IActionResult MetadataAssociationsList()
        {
            // The model holds no definitions, only the area, controller and action labels plus
            // page flags such as help, the profile button and action tracking.
            var model = new CalreVikViewModelBase
            {
                AreaLabel = Contracts.Constants.RouteKeys.AreaKeys.Administration,
                ActionLabel = Contracts.Constants.RouteKeys.ActionKeys.MetadataAssociationsList,
                ControllerLabel = Contracts.Constants.RouteKeys.ControllerKeys.AssociationDefinitions,
                DisplayingHelp = true,
                DisplayingUserProfileButton = true,
                ActiveActionTracking = true,
                ActionTrackingContext = Contracts.Constants.RouteKeys.AreaKeys.Administration
            };

            // The view name is given explicitly because the action name does not match the view
            // file name.
            return View("AssociationDefinitionsList", model);
        }

        /// <summary>
        /// Get all AssociationDefinitions
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public IActionResult GetAllAssociationDefinitions([DataSourceRequest] DataSourceRequest request)
        {
            // Deleted definitions are left out of the grid, and the ExcludeDataQuality flag is set
            // as well. No filter from the Kendo request is turned into criteria, so the search
            // always returns the full non-deleted set.
            var criteria = new AssociationDefinitionCriteria()
            {
                ExcludeDeletedDefinitions = true,
                ExcludeDataQuality = true
            };

            var associationDefinitions = _associationDefinitionSearchService.FindAssociationDefinitions(criteria);

            // The Select is deferred, so each grid model is built and loaded only when the later
            // ordering and ToDataSourceResult enumerate the sequence.
            var results = associationDefinitions.Select(a =>
            {
                var associationDefinitionGridViewModel = new MetadataAssociationGridViewModel();
                associationDefinitionGridViewModel.Load(a);
                return associationDefinitionGridViewModel;
            });

            // The rows are sorted by LabelName before Kendo applies the request's paging,
            // filtering and sorting in memory. A request with no sort therefore shows the rows in
            // label order, and the request's page size decides which slice is returned.
            return Json(results.OrderBy(a => a.LabelName).ToDataSourceResult(request));
        }

        /// <summary>
        /// Get all AssociationElementDefinitions for an AssociationDefinition
        /// </summary>
        /// <param name="associationDefinitionId"></param>
        /// <param name="request"></param>
        /// <returns></returns>
        public IActionResult GetAllAssociationElementDefinitionForAssociationDefinition(long associationDefinitionId,
            [DataSourceRequest] DataSourceRequest request)
        {
            // The results start as an empty list, so a structure with no element definitions
            // yields an empty grid rather than null.
            var results = new List<AssociationElementDefinitionGridViewModel>();

            // This lookup uses a different third flag from the details page (true here, false
            // there). The structure call below then keeps only list-visible fields and visible
            // categories, so the grid shows fewer fields than the details page.
            var associationDefinition = _associationDefinitionService.GetById(associationDefinitionId, false, true);

            var associationDefinitionStructure = _associationDefinitionStructureService.GetAssociationDefinitionStructure(
                new AssociationDefinitionStructureParameters(
                    associationDefinition,
                    true,
                    FieldVisibilityFilter.ShowOnlyVisibleInList,
                    CategoryVisibilityFilter.ShowOnlyVisible
                ));

            // The rows keep the order of the structure's ElementDefinitions. No sort is applied
            // here, so any ordering comes only from the Kendo request.
            foreach (var ed in associationDefinitionStructure.ElementDefinitions)
            {
                var associationElementDefinitionGridViewModel = new AssociationElementDefinitionGridViewModel();
                associationElementDefinitionGridViewModel.Load(ed);
                results.Add(associationElementDefinitionGridViewModel);
            }

            // Kendo applies the request's paging, sorting and filtering to the already
            // materialized list.
            return Json(results.ToDataSourceResult(request));
        }

        /// <summary>
        /// Decorator function for association undeletion redirection.
        /// HttpGet used just for call consistency.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [HttpGet]
        public IActionResult MetadataAssociationDetailsUnDeleteSuccess(long id)
        {
            // This passes true for unDeleteSuccess, so the details view shows its undelete
            // confirmation. Otherwise it renders exactly what MetadataAssociationDetails renders
            // for the same id.
            return MetadataAssociationDetails(id, true);
        }

        /// <summary>
        /// Get a Full View of an Association
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [HttpGet]
        [RequireAuthentication]
        public IActionResult MetadataAssociationDetails(long id, bool unDeleteSuccess)
        {
            // The rights are read before anything is loaded and later passed to viewModel.Load
            // together with the structure.
            var navigationRights = ActiveUserRightsProvider.GetNavigationRights(false);

            var viewModel = new AssociationDefinitionStructureViewModel
            {
                AssociationUnDeleteSuccess = unDeleteSuccess,
                AreaLabel = Contracts.Constants.RouteKeys.AreaKeys.Administration,
                ControllerLabel = Contracts.Constants.RouteKeys.ControllerKeys.AssociationDefinitions,
                ActionLabel = Contracts.Constants.RouteKeys.ActionKeys.MetadataAssociationDetails,
                DisplayingHelp = true,
                DisplayingUserProfileButton = true,
                ActiveActionTracking = true,
                ActionTrackingContext = Contracts.Constants.RouteKeys.AreaKeys.Administration
            };

           
            // The lookup has to run before the structure call, because the structure parameters
            // need the loaded entity and cannot be built from the id alone.
            var associationDefinition = _associationDefinitionService.GetById(id, false, false);
           
            // redirect to the error page if the association is null or has been deleted
            if (associationDefinition == null || associationDefinition.IsDeleted)
            {
                // A missing id and a deleted definition both get the same rights error redirect,
                // carrying the Administration_Custom_Association terms value, so the two cases
                // cannot be told apart in the response.
                return RedirectToAction(
                    Contracts.Constants.RouteKeys.ActionKeys.RightError, 
                    Contracts.Constants.RouteKeys.ControllerKeys.Errors,
                    new { terms = "Administration_Custom_Association" });
            }

            // Load all the AssociationDefinitionStructure
            var associationDefinitionStructure = _associationDefinitionStructureService.GetAssociationDefinitionStructure(
                new AssociationDefinitionStructureParameters(
                    associationDefinition, 
                    true, 
                    FieldVisibilityFilter.ShowAll, 
                    CategoryVisibilityFilter.ShowAll
                ));

            // The structure is loaded into the view model first. The next line then loads the
            // definition entity from the same structure, and the IsSourceTargetType check depends
            // on that second load.
            viewModel.Load(associationDefinitionStructure, navigationRights);
            viewModel.AssociationDefinition.Load(associationDefinitionStructure.AssociationDefinition);

            // Suggestions are added only for source/target definitions. Source is added before
            // Target, which fixes their order in ReferenceDataLinkTerminationSelectable.
            if (viewModel.AssociationDefinition.IsSourceTargetType)
            {
                GenerateSuggestionForLinkTermination(viewModel, associationDefinitionStructure, "Source");
                GenerateSuggestionForLinkTermination(viewModel, associationDefinitionStructure, "Target");
            }

            return View("AssociationDefinitionStructureAction", viewModel);
        }

        /// <summary>
        /// The termination is looked up by its name and matched to the first element definition
        /// whose AssociationLinkTerminationId equals the termination's Id. The suggestion label is
        /// built as "&lt;termination label&gt; (&lt;element metadata type label&gt;)", and the
        /// termination Id is used as the combobox value.
        /// </summary>
        private void GenerateSuggestionForLinkTermination(AssociationDefinitionStructureViewModel model, 
            AssociationDefinitionStructure structure, 
            string linkTerminationLabel)
        {
            var linkTermination = _associationLinkTerminationService.GetByName(linkTerminationLabel);
            // FirstOrDefault means that when several element definitions share a termination id,
            // only the first in structure order supplies the metadata type label.
            var elDef = structure.ElementDefinitions.FirstOrDefault(ed => ed.AssociationLinkTerminationId == linkTermination.Id);
            // For example, if the termination label is L and the matched element's metadata type
            // label is M, the suggestion text is "L (M)".
            var suggestedLabel = $"{linkTermination.GetLabel()} ({elDef.MetadataType.GetLabel()})";

            model
                .AssociationDefinition
                .ReferenceDataLinkTerminationSelectable
                .Add(new ComboboxSuggestionViewModel(suggestedLabel, linkTermination.Id.Value));
        }


        /// <summary>
        /// Getting the view for creating an association
        /// </summary>
        /// <returns>AssociationDefinitionStructureAction VIEW</returns>
        [HttpGet]
        [RequireAuthentication]
        public IActionResult AssociationDefinitionCreate()
        {
            // The create form starts from an empty view model. No definition is loaded and no
            // suggestions are generated, unlike the details action.
            return View("AssociationDefinitionStructureAction", new AssociationDefinitionStructureViewModel());
        }

        /// <summary>
        /// Action for saving an Association, calls Save so it will use an insert or an update
        /// </summary>
        /// <param name="viewModel"></param>
        /// <returns></returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult AssociationDefinitionAction(AssociationDefinitionStructureViewModel viewModel)
        {
            // The manager is resolved at the start, but it is used only on the success and Error
            // branches. Both of those branches register a notification and then redirect.
            var userNotificationManager = GetService<IUserNotificationManager>();

            // An invalid form is redisplayed with the posted model. The generic invalid-form label
            // is added under an empty key, so it shows as a model-level error rather than under a
            // single field.
            if (!ModelState.IsValid)
            {
                ModelState.AddModelError(string.Empty, UITranslationProvider.GetLabel("Generic.Notifications", "invalidForm"));
                return View("AssociationDefinitionStructureAction", viewModel);
            }

            // The posted form must carry an existing definition id. A null id throws with the
            // given message before anything is saved, and the stored definition is needed for the
            // next step.
            var oldAssociationDefinition = _associationDefinitionService.GetById(viewModel.AssociationDefinition.Id.GetValueOrThrow("the association definition id was null"), false, true);

            // Convert the viewModel into an AssociationDefinitionEntry
            var associationDefinitionEntry = viewModel.AssociationDefinition.ReverseMapAssociationDefinitionEntry();
            // The metadata types are taken from the stored definition's element definitions, not
            // from the posted form. The element types of an existing definition are therefore
            // carried into the entry unchanged.
            associationDefinitionEntry.MetadataTypes = oldAssociationDefinition.ElementDefinitions.Select(e => e.MetadataType);

            // Save the AssociationDefinitionEntry
            var savedAssociationDefinitionResult = _associationDefinitionManagementService.Save(associationDefinitionEntry);
            // The notification text comes from EnumTools.GetDescription on the returned result
            // value. It is computed before branching, so every branch that reports uses the same
            // text.
            var message = EnumTools.GetDescription(savedAssociationDefinitionResult.AssociationDefinitionResultEnum);

            // Sucess - redirect to the full view
            if (savedAssociationDefinitionResult.AssociationDefinitionResultEnum == AssociationDefinitionResultEnum.AddSuccess ||
                savedAssociationDefinitionResult.AssociationDefinitionResultEnum == AssociationDefinitionResultEnum.UpdateSuccess)
            {
                // Navigation rights are reloaded only after AddSuccess or UpdateSuccess, so the
                // user's cached rights pick up the saved definition.
                ActiveUserRightsProvider.ReloadNavigationRights();
                var writeSuccessUserNotification = new UserNotification("success", message, viewModel.AssociationDefinition.LabelName);
                userNotificationManager.RegisterNotification(writeSuccessUserNotification);

                return RedirectToAction(
                    "MetadataAssociationDetails",
                    new { id = savedAssociationDefinitionResult.Id });
            }

            // Error
            if (savedAssociationDefinitionResult.AssociationDefinitionResultEnum == AssociationDefinitionResultEnum.Error)
            {
                // An Error result also redirects to the details page, using the Id from the save
                // result rather than the posted id.
                var writeErrorUserNotification = new UserNotification("error", message, viewModel.AssociationDefinition.LabelName);
                userNotificationManager.RegisterNotification(writeErrorUserNotification);

                return RedirectToAction(
                    "MetadataAssociationDetails",
                    new { id = savedAssociationDefinitionResult.Id });
            }

            // Just return the view
            return View("AssociationDefinitionStructureAction", viewModel);
        }

        /// <summary>
        /// Get all FieldValue by Field Category
        /// </summary>
        /// <param name="fieldCategoryId"></param>
        /// <param name="request"></param>
        /// <returns></returns>
        public IActionResult GetAllFieldValuesByFieldCategory(long fieldCategoryId, [DataSourceRequest] DataSourceRequest request)
        {
            // GetAllOrdered loads every field, and the category filter runs in memory, which keeps
            // the service's ordering. An unknown category id gives an empty list and so an empty
            // grid result.
            var fields = _fieldService.GetAllOrdered().Where(f => f.FieldCategoryId == fieldCategoryId).ToList();
            return Json(fields.ToDataSourceResult(request));
        }

        /// <summary>
        /// Delete a list of metadata association definitions.
        /// </summary>
        /// <param name="selectedAssoDefIds"></param>
        /// <param name="request"></param>
        /// <returns></returns>
        [HttpPost]
        public IActionResult AssociationDefinitionsListDelete(List<long> selectedAssoDefIds, [DataSourceRequest] DataSourceRequest request)
        {
            // portalRefresh stays false unless at least one definition is deleted and at least one
            // result asks for a portal refresh.
            bool portalRefresh = false;
            UserNotification userNotification;
            var notifications = new List<UserNotification>();
            // These three strings collect comma-terminated label names for each outcome group. For
            // example, A and B deleted and C undeletable give deleted = "A,B," and isReferenceData
            // = "C,", which the trims later turn into "A,B" and "C".
            string deleted = string.Empty;
            string assignedToProcessTemplate = string.Empty;
            string isReferenceData = string.Empty;


            // With an empty selection the service is never called. A single info notification is
            // returned, using the same translated label as both its entity name and its message,
            // with needPortalRefresh false.
            if (!selectedAssoDefIds.Any())
            {
                userNotification = new UserNotification
                {
                    NameEntity = UITranslationProvider.GetLabel("UI.Administration.AssociationDefinitionAction", "noSelectedAssociationToDelete"),
                    Message = UITranslationProvider.GetLabel("UI.Administration.AssociationDefinitionAction", "noSelectedAssociationToDelete"),
                    Type = "info"
                };

                notifications.Add(userNotification);
                return Json(new { notifications = notifications, needPortalRefresh = portalRefresh });
            }


            // The results are materialized once so that the loop and the later PortalRefresh check
            // read the same list without enumerating the service's sequence again.
            var result = _associationDefinitionManagementService.AssociationDefinitionListDelete(selectedAssoDefIds, false).ToList();

            foreach (var assoDef in result)
            {
                if (assoDef.AssociationDefinitionResultEnum == AssociationDefinitionResultEnum.DeleteSuccess)
                {
                    // Each name is appended with a trailing comma. Results whose value matches
                    // none of the three groups are skipped and produce no notification.
                    deleted = deleted + assoDef.LabelName + ",";
                }
                else if (assoDef.AssociationDefinitionResultEnum == AssociationDefinitionResultEnum.DeleteError ||
                         assoDef.AssociationDefinitionResultEnum == AssociationDefinitionResultEnum.DeleteError)
                {
                    // DeleteError results are gathered here and reported later as one error
                    // notification built from the DeleteErrorMultiple description.
                    assignedToProcessTemplate = assignedToProcessTemplate + assoDef.LabelName + ",";
                }
                else if (assoDef.AssociationDefinitionResultEnum == AssociationDefinitionResultEnum.Undeletable)
                {
                    // Undeletable results are gathered here and reported as one info notification
                    // built from the Undeletable description.
                    isReferenceData = isReferenceData + assoDef.LabelName + ",";
                }
            }

            // An empty string means no definition was deleted, so the rights reload and the
            // success notification are both skipped.
            if (!string.IsNullOrEmpty(deleted))
            {
                // Rights are reloaded once per request, no matter how many definitions were
                // deleted.
                ActiveUserRightsProvider.ReloadNavigationRights();
                // The refresh check runs over every result, including failed ones, but it is
                // reached only when at least one delete succeeded.
                if (result.Any(a => a.PortalRefresh))
                {
                    // we need to refresh the portal menu for the left navigation bar because we deleted one or more association definitions
                    // that was setup as menu. We need to do this only if the user is not in administration area
                    portalRefresh = true;
                }
                // One success notification covers all deleted definitions. It uses the
                // DeleteSuccessMultiple description, and the joined names serve as its entity
                // name.
                var message = EnumTools.GetDescription(AssociationDefinitionResultEnum.DeleteSuccessMultiple);
                // Trim(',') removes the trailing comma from the joined names. It would also strip
                // any comma at either end of a label.
                userNotification = new UserNotification("success", message, deleted.Trim(','));
                notifications.Add(userNotification);
            }

            if (!string.IsNullOrEmpty(assignedToProcessTemplate))
            {
                var message = EnumTools.GetDescription(AssociationDefinitionResultEnum.DeleteErrorMultiple);
                userNotification = new UserNotification("error", message, assignedToProcessTemplate.Trim(','));
                notifications.Add(userNotification);
            }

            if (!string.IsNullOrEmpty(isReferenceData))
            {
                var message = EnumTools.GetDescription(AssociationDefinitionResultEnum.Undeletable);
                userNotification = new UserNotification("info", message, isReferenceData.Trim(','));
                notifications.Add(userNotification);
            }

            // sort notifications to put the longer ones to bottom in display
            notifications = notifications.OrderByDescending(r => r.Message.Length).ToList();

            // return success !
            return Json(new
            {
                notifications = notifications,
                needPortalRefresh = portalRefresh
            });
        }

        /// <summary>
        /// Hide a list of metadata association definitions.
        /// </summary>
        /// <param name="selectedAssoDefIds"></param>
        /// <param name="request"></param>
        /// <returns></returns>
        [HttpPost]
        public IActionResult AssociationDefinitionsListHide(List<long> selectedAssoDefIds, [DataSourceRequest] DataSourceRequest request)
        {
            // The flag and the two collectors work as in the bulk delete, but there are only two
            // outcome groups: hidden and not hidden.
            bool portalRefresh = false;
            UserNotification userNotification;
            var notifications = new List<UserNotification>();
            string hidden = string.Empty;
            string notHidden = string.Empty;

            // With an empty selection the hide service is never called, and a single info
            // notification is returned with needPortalRefresh false.
            if (!selectedAssoDefIds.Any())
            {
                userNotification = new UserNotification
                {
                    NameEntity = UITranslationProvider.GetLabel("UI.Administration.AssociationDefinitionAction", "noSelectedAssociationToHide"),
                    Message = UITranslationProvider.GetLabel("UI.Administration.AssociationDefinitionAction", "noSelectedAssociationToHide"),
                    Type = "info"
                };

                notifications.Add(userNotification);
                return Json(new { notifications = notifications, needPortalRefresh = portalRefresh });
            }

            // The results are materialized once so the loop and the later PortalRefresh check
            // share the same list.
            var result = _associationDefinitionManagementService.AssociationDefinitionListHide(selectedAssoDefIds).ToList();

            foreach (var assoDef in result)
            {
                // Only HideSuccess and HideError are collected. Any other result value adds no
                // name and no notification.
                if (assoDef.AssociationDefinitionResultEnum == AssociationDefinitionResultEnum.HideSuccess)
                {
                    hidden = hidden + assoDef.LabelName + ",";
                }
                else if (assoDef.AssociationDefinitionResultEnum == AssociationDefinitionResultEnum.HideError ||
                         assoDef.AssociationDefinitionResultEnum == AssociationDefinitionResultEnum.HideError)
                {
                    // The names of HideError results are joined here and reported as one error
                    // notification built from the HideErrorMultiple description.
                    notHidden = notHidden + assoDef.LabelName + ",";
                }
            }

            // Rights reload and the refresh check happen only when at least one definition was
            // hidden.
            if (!string.IsNullOrEmpty(hidden))
            {
                // we will reload navigation rights to update the docbase tildas
                // in the administration area this is useless but if there are cached docbases with the old tilda we do this to be sure everything is consistent
                ActiveUserRightsProvider.ReloadNavigationRights();
                // The refresh check runs over every result, including failed hides, but only once
                // some hide has succeeded.
                if (result.Any(a => a.PortalRefresh))
                {
                    // we need to refresh the portal menu for the left navigation bar because we hid one or more association definitions
                    // that was setup as menu. We need to do this only if the user is not in administration area
                    portalRefresh = true;
                }
                // One success notification covers all hidden definitions, with the trimmed names
                // as its entity name.
                var message = EnumTools.GetDescription(AssociationDefinitionResultEnum.HideSuccessMultiple);
                userNotification = new UserNotification("success", message, hidden.Trim(','));
                notifications.Add(userNotification);
            }

            if (!string.IsNullOrEmpty(notHidden))
            {
                // The error notification uses the HideErrorMultiple description with the trimmed
                // list of names that were not hidden.
                var message = EnumTools.GetDescription(AssociationDefinitionResultEnum.HideErrorMultiple);
                userNotification = new UserNotification("error", message, notHidden.Trim(','));
                notifications.Add(userNotification);
            }

            // sort notifications to put the longer ones to bottom in display
            notifications = notifications.OrderByDescending(r => r.Message.Length).ToList();

            // return success !
            return Json(new
            {
                notifications = notifications,
                needPortalRefresh = portalRefresh
            });
        }

        /// <summary>
        /// Action for deleting an Association
        /// </summary>
        /// <param name="viewModel"></param>
        /// <returns></returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult AssociationDefinitionDelete(AssociationDefinitionStructureViewModel viewModel)
        {
            // A posted model without an id deletes nothing and registers no notification. It falls
            // straight through to the list redirect.
            if (viewModel.AssociationDefinition.Id.HasValue)
            {
                string message;
                var userNotificationManager = GetService<IUserNotificationManager>();
                // The id is known to have a value at this point, so GetValueOrThrow cannot throw
                // here. The second argument is false, the same as in the bulk delete call.
                var deletResult = _associationDefinitionManagementService.AssociationDefinitionDelete(viewModel.AssociationDefinition.Id.GetValueOrThrow(), false);

                if (deletResult.AssociationDefinitionResultEnum == AssociationDefinitionResultEnum.DeleteSuccess)
                {
                    // Rights are reloaded only when the delete succeeded, before the success
                    // notification is registered.
                    ActiveUserRightsProvider.ReloadNavigationRights();
                    message = EnumTools.GetDescription(AssociationDefinitionResultEnum.DeleteSuccess);
                    var deleteSuccessUserNotification = new UserNotification("success", message, viewModel.AssociationDefinition.LabelName);
                    // IsSelfAssociation is read from the definition returned in the delete result,
                    // not from the posted model.
                    if (deletResult.AssociationDefinition.IsSelfAssociation)
                    {
                        // if it was a self association, we reset the cache because it might have impacted the left menu
                        _portalMenuService.SetPortalMenuLastDateTimeUpdate();
                    }
                    userNotificationManager.RegisterNotification(deleteSuccessUserNotification);
                }
                else if (deletResult.AssociationDefinitionResultEnum == AssociationDefinitionResultEnum.DeleteError)
                {
                    // A DeleteError result is reported at info severity, using the DeleteError
                    // description.
                    message = EnumTools.GetDescription(AssociationDefinitionResultEnum.DeleteError);
                    var deleteNotBuiltInUserNotification = new UserNotification("info", message, viewModel.AssociationDefinition.LabelName);
                    userNotificationManager.RegisterNotification(deleteNotBuiltInUserNotification);
                }
                else if (deletResult.AssociationDefinitionResultEnum == AssociationDefinitionResultEnum.Undeletable)
                {
                    // An Undeletable result is reported at error severity, using the Undeletable
                    // description.
                    message = EnumTools.GetDescription(AssociationDefinitionResultEnum.Undeletable);
                    var hasRightUserNotification = new UserNotification("error", message, viewModel.AssociationDefinition.LabelName);
                    userNotificationManager.RegisterNotification(hasRightUserNotification);
                }
                else
                {
                    // Every other result value gets the generic Error description, so an outcome
                    // this method does not name still produces a notification.
                    message = EnumTools.GetDescription(AssociationDefinitionResultEnum.Error);
                    var deleteErrorUserNotification = new UserNotification("error", message, viewModel.AssociationDefinition.LabelName);
                    userNotificationManager.RegisterNotification(deleteErrorUserNotification);
                }
            }

            // The request always ends on the list page, whatever the outcome, and any registered
            // notification goes with the redirect.
            return RedirectToAction(Contracts.Constants.RouteKeys.ActionKeys.MetadataAssociationsList);
        }

        /// <summary>
        /// Ajax notification wrapper
        /// </summary>
        /// <param name="userNotificationTypes"></param>
        /// <param name="message"></param>
        /// <param name="entityName"></param>
        /// <returns></returns>
        private IActionResult Notification(string userNotificationTypes, string message, string entityName)
        {
            // Wraps one notification built from the arguments into a single-item list and returns
            // it with a 200 OK, so the caller always receives a list.
            var userNotifications = new List<UserNotification>();
            var userNotification = new UserNotification
            {
                NameEntity = entityName,
                Message = message,
                Type = userNotificationTypes
            };
            userNotifications.Add(userNotification);
            return Ok(userNotifications);
        }

        /// <summary>
        /// Error notification wrapper
        /// </summary>
        /// <param name="message"></param>
        /// <param name="entityName"></param>
        /// <param name="model"></param>
        /// <returns></returns>
        private IActionResult ErrorNotification(string message, string entityName, AssociationDefinitionStructureViewModel model)
        {
            // The error is always registered with the notification manager first, whichever
            // response is returned afterwards.
            var userNotificationManager = GetService<IUserNotificationManager>();
            var writeErrorUserNotification = new UserNotification("error", message, entityName);

            userNotificationManager.RegisterNotification(writeErrorUserNotification);

            // With no model, the same notification is returned as a single-item list in a 200 OK
            // response instead of a view.
            if (model == null)
            {
                var userNotifications = new List<UserNotification>
                {
                    writeErrorUserNotification
                };
                return this.Ok(userNotifications);
            }

            // With a model, the message is also added as a model-level error and the form view is
            // rendered again with that model.
            ModelState.AddModelError(string.Empty, message);

            return View("AssociationDefinitionStructureAction", model);

        }

        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
    }
}
