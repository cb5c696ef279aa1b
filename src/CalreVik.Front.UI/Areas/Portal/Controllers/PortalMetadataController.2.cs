/*
 * Serves the portal's metadata sheets: showing one instance, its related associations, and the
 * create, edit and delete flows. Every view path goes through CreateMetadataActionPortalModel. It
 * resolves the metadata type, the domains the user may pick and the role-filtered edition
 * structure, then fills a MetadataInstanceActionViewModel that all actions render with the shared
 * MetadataInstanceAction view. The POST action takes that model back, rebuilds the structure from
 * the user's rights, saves the instance, can link it to the sheet it was created from, queues
 * notifications and redirects to a GET action chosen from the model's flags. Session keys for the
 * portal menu and breadcrumb are removed so they are rebuilt on the next request.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CalreVik.BLL.Core.Collections.Fields;
using CalreVik.BLL.Core.Criteria.Meta;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Factories.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Utilities;
using CalreVik.BLL.Services.Associations.AssociationInstanceManagement;
using CalreVik.BLL.Services.Associations.Security;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.Meta.MetadataInstances;
using CalreVik.BLL.Services.Meta.Structure;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.BLL.Services.Portal;
using CalreVik.BLL.Services.Security;
using CalreVik.Contracts.Constants.Licences;
using CalreVik.Framework.CustomType;
using CalreVik.Framework.DAL;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Helpers;
using CalreVik.Front.BLL.Extensions;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.BLL.Notification;
using CalreVik.Front.BLL.Session;
using CalreVik.Front.UI.Areas.Common.Controllers;
using CalreVik.Front.UI.Areas.Common.Models.Metadata;
using CalreVik.Front.UI.Areas.Common.Models.MetadataSubscription;
using CalreVik.Front.UI.Areas.Common.Models.UI;
using CalreVik.Front.UI.Areas.Portal.Models;
using Microsoft.AspNetCore.Mvc;
using NLog;

namespace CalreVik.Front.UI.Areas.Portal.Controllers
{
    /// <summary>
    /// Every action here is only reachable when the Portal licence module is active; the Area
    /// attribute routes the controller under the Portal area.
    /// </summary>
    [LicenceRequirement(LicenceModuleCode.Portal)]
    [Area("Portal")]
    public class PortalMetadataController : MetadataInstanceActionControllerBase
    {
        /// <summary>
        /// Static NLog logger for the class; it is only used to trace metadata types that can no
        /// longer be found while a model is built.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        #region Services
        // Data
        private IPortalPageService _portalPageService;
        /// <summary>
        /// Resolves the service on first access and caches it in the backing field, so later calls
        /// within the same controller instance reuse it.
        /// </summary>
        protected IPortalPageService PortalPageService => _portalPageService ?? (_portalPageService = GetService<IPortalPageService>());



        #endregion

        /// <inheritdoc />
        public PortalMetadataController(IFieldValueEvaluator fieldValueEvaluator, FieldValueFactory fieldValueFactory) 
            : base(fieldValueEvaluator, fieldValueFactory)
        {
        }

        // GET
        public IActionResult Index()
        {
            // Plain landing view; no model is passed.
            return View();
        }

        /// <summary>
        /// The sheet of related metadata for one instance is only served to authenticated users.
        /// </summary>
        [RequireAuthentication]
        public IActionResult RelatedMetadata(long? metadataId, string breadcrumb)
        {
            // Control to display 404 error if the sheet does not exist
            if (!metadataId.HasValue)
                return MetadataNotExistOrDeleted(null);
            // A missing id and an id with no stored instance both end in the same not-found
            // result, the first with a null id.
            var metadata = MetadataInstanceService.GetById(metadataId.Value);
            // Soft-deleted instances are handled like missing ones, so a deleted sheet cannot be
            // reopened by its id.
            if (metadata == null || metadata.IsDeleted)
                return MetadataNotExistOrDeleted(metadataId);

            // Retrieving right
            var rights = ActiveUserRightsProvider.GetNavigationRights();

            // Checking if the user has
            if (!CheckNavigationRights(rights, metadata, out var rightEx))
            {
                // Failing the navigation rights check sends the user to the generic rights error
                // page instead of rendering a partial sheet.
                return LocalRedirect("/Errors/RightError"); // This error is not related to top level associations
            }

            // Every instance is expected to belong to a domain; if none can be resolved, the
            // request fails with an exception whose message carries the metadata id.
            var domain = metadata.GetDomainId().GetValueOrThrow("Impossible to retrieve domain of the metadata : " + metadataId);
            // Navigation context data
            MetadataInstanceActionViewModel metadataInstanceModel = CreateMetadataActionPortalModel(metadata, metadata.MetadataTypeId, metadataId, breadcrumb, domain, "RelatedMetadata", null, true, rights, true);
            // A null model means the metadata type of the instance no longer exists, so the user
            // is sent to the home page instead of an empty sheet.
            if (metadataInstanceModel is null)
            {
                return RedirectToAction("Index", "Home");
            }

            //Removing Init Breadcrumb from session
            var exists = ContextAccessor.KeyExistsInSession(SessionKeys.AdvancedModuleBreadcrumb); ;
            // The advanced-module breadcrumb is dropped only when present, so opening a related
            // sheet starts a fresh breadcrumb trail.
            if (exists)
            {
                ContextAccessor.RemoveFromSession(SessionKeys.AdvancedModuleBreadcrumb);
            }

            var metadataType = metadata.MetadataType;
            // The color comes from the instance's own metadata type and is used by the shared view
            // to theme the sheet.
            metadataInstanceModel.ColorMetadataType = MetadataTypeColorService.GetMetadataTypeColor(metadataType);

            // Read-only sheet display: empty field values are hidden instead of shown as blank
            // rows.
            metadataInstanceModel.FieldValuesInfos.HideEmptyFieldValues = true;

            // Renders the shared Common area view, which is why the full view path is given.
            return View("~/Areas/Common/Views/Metadata/MetadataInstanceAction.cshtml", metadataInstanceModel);

        }

        /// <summary>
        /// Returns the associations of the instance that the current user may see, so
        /// LoadAssociationList never builds blocks for hidden links.
        /// </summary>
        private IEnumerable<AssociatedMetadata> GetAssociatedMetadataForUserRights(MetadataInstance metadata, INavigationRightsCache navigationRights)
        {

            // Materialised once so the visibility filter works on a fixed list.
            var allAssociations = PortalPageService.GetRelatedAssociations(metadata).ToList();
            // Only domains active for the portal count, and only the roles currently selected in
            // the navigation context, not every role the user holds.
            var allActiveDomains = NavigationContextManager.ActiveDomainsForPortal.ToList();
            var roles = NavigationContextManager.SelectedRoleIds.ToList();
            // The visibility service combines the user's roles, active domains, navigation rights
            // and user identity to filter the candidate associations.
            var validAssociatedMetadatas =
                AssociationVisibilityService.SelectVisibleAssociationsForUser(metadata, roles, allActiveDomains, navigationRights,
                    NavigationContextManager.User, allAssociations, true);

            return validAssociatedMetadatas;
        }

        /// <summary>
        /// Groups the visible associations by the first letter of the associated instance's label
        /// and builds one block per letter, sorted by header, for the association partial view.
        /// </summary>
        private List<MetadataBlockViewModel> LoadRelatedMetadataBlocks(IEnumerable<AssociatedMetadata> associationList, long initialMetadataId)
        {
            // A thread-safe list is needed because the Parallel.ForEach below adds blocks from
            // several threads at once.
            var relatedMetadataBlocks = new ThreadSafeList<MetadataBlockViewModel>();

            // Fetched again here rather than passed in, so the evaluator context matches the
            // rights of the current request.
            var rights = ActiveUserRightsProvider.GetNavigationRights();

            // Keys are the uppercased first letter of each main label, with "#" passed to
            // SafeGetFirstLetter as its fallback. For example, "alpha" and "Apex" both land in
            // group "A" and "beta" in group "B".
            var metadataBlocGroup = associationList.GroupBy(m => m.MetadataInstance.GetMainLabel().SafeGetFirstLetter("#").ToUpper()).ToList();
            // The evaluator and tag manager are shared by every block built in the parallel loop,
            // so their sheet context is set once here, before any thread uses them.
            FieldValueEvaluator.SetContext(MetadataConsultationModes.Sheet, new UserRights(rights), NavigationContextManager.User);
            TagTransformationManager.SetContext(MetadataConsultationModes.Sheet, new UserRights(rights), NavigationContextManager.User);
            // Each letter group is loaded independently, so the groups can be built in parallel.
            Parallel.ForEach(metadataBlocGroup, blocAssociations =>
            {
                // A new block per group; the services handed in are the shared controller
                // instances, which is why their context was set beforehand.
                var bloc = new MetadataBlockViewModel(FieldValueEvaluator, MetadataUrlProvider, ActiveUserRightsProvider, TagTransformationManager, FieldService, MetadataStructureWithRightsService);
                // The group key becomes the block header. The initial metadata id is passed along
                // with the association URL provider, whose context the caller must already have
                // set.
                bloc.Load(blocAssociations.Key, blocAssociations.ToList(), initialMetadataId, AssociationUrlProvider);
                // A block can drop all of its entries while loading; such empty blocks are not
                // added, so no bare letter header is rendered.
                if (bloc.MetadataList.Any())
                {
                    relatedMetadataBlocks.Add(bloc);
                }
            });

            // Parallel completion order varies between runs, so the blocks are sorted by header to
            // give a stable alphabetical order.
            return relatedMetadataBlocks.OrderBy(m => m.Header).ToList();

        }

        // GET
        [RequireAuthentication]
        public IActionResult PortalMetadataInstanceAction(long id, long? initialMetadataId, string initialMetadataBreadcrumb,
            bool isParent = false, bool isRelatedContext = false)
        {
            // GET sheet for one instance. Rights are read first because they are passed into the
            // model builder and reused there.
            var rights = ActiveUserRightsProvider.GetNavigationRights();
            // Null or soft-deleted instances end in the not-found result, as in RelatedMetadata.
            var metadata = MetadataInstanceService.GetById(id);
            if (metadata == null || metadata.IsDeleted)
                return MetadataNotExistOrDeleted(id);

            // Navigation rights are checked on the instance before any model is built.
            if (!CheckNavigationRights(rights, metadata, out var rightEx))
            {
                // The user is sent to the rights error page when the check fails.
                return LocalRedirect("/Errors/RightError");
            }
            // A domain is mandatory here too; without one the request fails with an exception that
            // names the instance id.
            var domain = metadata.GetDomainId().GetValueOrThrow("Impossible to retrieve domain of the metadata : " + id);

            // The parent flag picks the action label stored in the model: true gives
            // "PortalMetadataInstanceActionForParent", false gives "PortalMetadataInstanceAction".
            var actionLabel = isParent ? "PortalMetadataInstanceActionForParent" : "PortalMetadataInstanceAction";

            // Navigation context data
            var metadataInstanceModel = CreateMetadataActionPortalModel(metadata, metadata.MetadataTypeId, initialMetadataId, initialMetadataBreadcrumb, domain, actionLabel, null, isParent, rights);
            // A missing metadata type yields a null model and a redirect to the home page.
            if (metadataInstanceModel is null)
            {
                return RedirectToAction("Index", "Home");
            }

            // These flags travel with the model into the form, so the POST action can later pick
            // the matching redirect.
            metadataInstanceModel.IsParent = isParent;
            metadataInstanceModel.ForRelatedContext = isRelatedContext;

            var metadataType = metadata.MetadataType;
            // The sheet is themed with the color of the instance's metadata type.
            metadataInstanceModel.ColorMetadataType = MetadataTypeColorService.GetMetadataTypeColor(metadataType);

            // Empty field values are hidden on this sheet as well.
            metadataInstanceModel.FieldValuesInfos.HideEmptyFieldValues = true;

            // The same shared view as RelatedMetadata renders the result.
            return View("~/Areas/Common/Views/Metadata/MetadataInstanceAction.cshtml", metadataInstanceModel);

        }

        /// <summary>
        /// Renders the association blocks of one instance as a partial view, loaded separately from
        /// the main sheet.
        /// </summary>
        public IActionResult LoadAssociationList(long metadataId, string breadcrumb)
        {
            // The instance is passed straight to the visibility filter without a null or deleted
            // check.
            var metadata = MetadataInstanceService.GetById(metadataId);
            var navigationRights = ActiveUserRightsProvider.GetNavigationRights();
            // Only associations visible to the user's selected roles and active portal domains are
            // kept.
            var associationList = GetAssociatedMetadataForUserRights(metadata, navigationRights);

            // Prepare url generation
            AssociationUrlProvider.SetContext(AssociationRedirectionModes.NewTab, metadataId, breadcrumb);
            // The URL provider context must be set before the blocks are loaded, because each
            // block builds its association links through it. Links then open in a new tab and
            // carry this metadata id and breadcrumb.
            var listBlocks = LoadRelatedMetadataBlocks(associationList, metadataId);
            // Returns a partial view rendered from the Portal area's PortalMetadata folder.
            return PartialView("~/Areas/Portal/Views/PortalMetadata/_MetadataAssociation.cshtml", listBlocks);
        }

        // GET
        public IActionResult PortalMetadataInstanceActionForParent(long id, long? initialMetadataId, string initialBreadcrumb)
        {
            // Delegates to the GET sheet with isParent set to true; isRelatedContext stays false.
            return PortalMetadataInstanceAction(id, initialMetadataId, initialBreadcrumb, true);
        }

        /// <summary>
        /// Saves a posted sheet. The order is: rebuild structure from rights, prepare and validate
        /// the form, build field values and the instance, update, then optionally link to the
        /// originating sheet, notify and redirect.
        /// </summary>
        [HttpPost]
        public IActionResult PortalMetadataInstanceAction(MetadataInstanceActionViewModel metadataInstanceModel)
        {
            // Rights are read again on POST, so the save never relies on anything carried in the
            // posted model.
            var rights = ActiveUserRightsProvider.GetNavigationRights();

            // List of all domains
            var domainsRoles = rights.AllUserDomainRoleMetadataRights.Select(drmr => drmr.RoleId.Value).Distinct().ToList();

            // Loading MetadataStructure
            var metadataTypeService = MetadataTypeService;
            // The metadata type id must be present in the posted model; Value throws otherwise.
            var metadataType = metadataTypeService.GetById(metadataInstanceModel.MetadataTypeId.Value, false); //ensure latest version


            // Loading most appropriate related rights
            metadataInstanceModel.LoadServices(MetadataTypeManagementService, UserCommentsRightService, TaskRightService, DataQualityRightService, DataQualityService);
            // The structure is filtered by the user's roles across all of their domains
            // (domainsRoles above) and keeps only visible fields and categories, which limits what
            // the save can write.
            var metadataStructure = MetadataStructureWithRightsService.GetMetadataStructureForRights(new MetadataStructureParameters(metadataType, true,
                        FieldVisibilityFilter.IsVisible,
                        CategoryVisibilityFilter.IsVisible), domainsRoles, true);


            // Loading Metadata Structure & form
            PrepareModelForSave(metadataInstanceModel, metadataStructure, NavigationContextManager.SelectedRoleIds.ToList(), rights, DataQualityService);

            // Validation runs after PrepareModelForSave, so it checks the model against the
            // rights-filtered structure.
            var isValid = CheckValidationForm(metadataInstanceModel);
            if (!isValid)
            {
                // An invalid form goes back to the form with the same structure and rights, and
                // nothing is saved.
                return RedirectInvalidForm(metadataInstanceModel, metadataStructure, rights);
            }

            // Load field values
            var fieldValueCollection = InitializeFieldValueContainer(metadataInstanceModel, metadataType);

            // Set field values
            SetFieldValueCollection(metadataInstanceModel, metadataType, fieldValueCollection, UserNotificationManager, FieldValueTransformation, TagTransformationManager);
            // Build instance
            var instance = BuildMetadataInstance(metadataInstanceModel, metadataType, fieldValueCollection);

            // Update
            var result = MetadataInstanceManagementService.Update(instance,
                NavigationContextManager.ActiveLanguageId.Value, "Portal", NavigationContextManager.UserId.GetValueOrThrow("Unable to resolve acting user"));

            // Checking errors for which we cannot go back to a correct state : 
            if (result.Result == MetadataInstanceResultEnum.Failure ||
                result.Result == MetadataInstanceResultEnum.UnRecoverableFailure)
            {
                // Failure and UnRecoverableFailure stop the flow before any association or
                // notification is created, and the generic failure result is returned.
                return RedirectGenericFailure(metadataInstanceModel, metadataStructure, rights);
            }

            //Setting the result insie the model
            metadataInstanceModel.Id = result.MetadataInstanceId;
            //Setiting The instance in case of failure
            metadataInstanceModel.MetadataInstance = MetadataInstanceService.GetById(metadataInstanceModel.Id.Value);

            // Creating related associations and settings notifications
            if (result.Result == MetadataInstanceResultEnum.Inserted || result.Result == MetadataInstanceResultEnum.Updated)
            {
                // An association is only created when the model was opened through a create
                // action, which sets CreateAssociation, and the update returned an id.
                if (result.MetadataInstanceId != null && metadataInstanceModel.CreateAssociation)
                {
                    //The Related association
                    var initialMetadataId = metadataInstanceModel.InitialMetadataId;
                    // The definition id tells which kind of association links the originating
                    // sheet to the new one.
                    var associationDefinitionId = metadataInstanceModel.AssociationDefinitionId;
                    var newMetadataId = result.MetadataInstanceId;
                    // All three ids are needed to save the link; if one is missing, the
                    // association step is skipped and the save still continues.
                    if (initialMetadataId != null && associationDefinitionId != null && newMetadataId != null)
                    {
                        //We get metadataInit and metadataDest (handling the case where the initial metadata is in the termination link)
                        var newMetadata = MetadataInstanceService.GetById(newMetadataId.Value);
                        // The initial metadata is the sheet the user started the creation from,
                        // and it becomes the source side of the new association.
                        var initialMetadata = MetadataInstanceService.GetById(initialMetadataId.Value);
                        // The definition is loaded to find its descending link termination, used
                        // as the termination of the new link.
                        var associationDefinition = AssociationDefinitionService.GetById(associationDefinitionId.Value);
                        // Fails with an exception when the termination has no id, so no
                        // association is saved with an empty termination.
                        var terminationLinkId = AssociationLinkTerminationService.GetDescendingLinkTermination(associationDefinition).Id
                                        .GetValueOrThrow("Impossible to get the terminaisonId");

                        //Insert the association
                        var assoResult = AssociationInstanceManagementService.SaveWithoutFieldValues(associationDefinition, initialMetadata,
                            newMetadata, terminationLinkId, NavigationContextManager.UserId.GetValueOrThrow("Unable to resolve acting user id"), refreshMenu: true);

                        // Refreshing portal menu if necessary . Not really important at this point
                        if (assoResult.RefreshPortal && ContextAccessor.KeyExistsInSession(SessionKeys.PortalMenu))
                        {
                            // Removing the cached portal menu makes the next request rebuild it
                            // with the new association.
                            ContextAccessor.RemoveFromSession(SessionKeys.PortalMenu);
                        }
                        // Queues a notification describing the association result for the next
                        // rendered page.
                        RegisterAssociationNotification(assoResult);
                    }

                    if (!metadataInstanceModel.CreateAssociation)
                    {
                        metadataInstanceModel.InitialMetadataBreadcrumb = $"{result.MetadataInstanceId}-{metadataInstanceModel.MetadataTypeId}";
                    }


                }
            }

            // Automatic Association and notification
            AutoCreateAssociationsAndNotifications(metadataInstanceModel, fieldValueCollection);

            // Throwing notification if not subscription IFRAME
            if (metadataInstanceModel.ConsultationMode != MetadataConsultationModes.Subscription)
            {
                // Here we generate the alert message  : 
                var resultMessage = result.Result.GetDescription();
                // Only inserts and updates produce a success notification; every other result
                // value gets an error notification with the same description text.
                if (result.Result == MetadataInstanceResultEnum.Inserted || result.Result == MetadataInstanceResultEnum.Updated)
                {
                    // The evaluator context is set right before formatting the instance name,
                    // because GetFieldValueForString depends on it.
                    FieldValueEvaluator.SetContext(MetadataConsultationModes.Sheet, new UserRights(rights), NavigationContextManager.User);
                    var successNotif = new UserNotification("success", resultMessage,
                        FieldValueEvaluator.GetFieldValueForString(result.MetadataInstanceName));
                    // The notification is queued in the user notification manager and shown after
                    // the redirect.
                    UserNotificationManager.RegisterNotification(successNotif);
                }
                else
                {
                    // Error notifications show the raw instance name, without going through the
                    // evaluator.
                    var errorNotif = new UserNotification("error", resultMessage, result.MetadataInstanceName);
                    UserNotificationManager.RegisterNotification(errorNotif);
                }
            }

            // The instance update itself can also ask for a portal menu refresh; the cached menu
            // is only removed when both the key exists and the refresh was requested.
            if (ContextAccessor.KeyExistsInSession(SessionKeys.PortalMenu) && result.RefreshPortal)
            {
                ContextAccessor.RemoveFromSession(SessionKeys.PortalMenu);
            }

            // Subscription mode (the iframe) skips these redirects and always takes the fallback
            // at the end.
            if (metadataInstanceModel.ConsultationMode != MetadataConsultationModes.Subscription)
            {
                if (result.Result == MetadataInstanceResultEnum.Inserted || result.Result == MetadataInstanceResultEnum.Updated)
                {
                    // Editing the sheet that the related context was opened from returns to that
                    // related view. Example: InitialMetadataId 42 and saved id 42 lead to
                    // RelatedMetadata for 42 with the original breadcrumb.
                    if (metadataInstanceModel.ForRelatedContext && metadataInstanceModel.InitialMetadataId == result.MetadataInstanceId)
                    {
                        // Goes back to the related sheet of the saved instance with the original
                        // breadcrumb.
                        return RedirectToAction("RelatedMetadata",
                            new { metadataId = result.MetadataInstanceId, breadcrumb = metadataInstanceModel.InitialMetadataBreadcrumb });
                    }
                    // In case the model is not a parent relationship, we get back to the instance 
                    return RedirectToAction("PortalMetadataInstanceAction",
                        new { id = result.MetadataInstanceId, initialMetadataId = metadataInstanceModel.InitialMetadataId, initialMetadataBreadcrumb = metadataInstanceModel.InitialMetadataBreadcrumb, isParent = metadataInstanceModel.IsParent, isRelatedContext = metadataInstanceModel.ForRelatedContext });

                }

                // Reached only when the result is neither an insert nor an update: parent sheets
                // return to the parent action with the same ids.
                if (metadataInstanceModel.IsParent)
                {
                    // Redirects to the parent variant of the GET sheet for the saved instance.
                    return RedirectToAction("PortalMetadataInstanceActionForParent",
                        new { id = result.MetadataInstanceId, initialMetadataId = metadataInstanceModel.InitialMetadataId });
                }
            }


            // Fallback redirect. When no initial metadata id was given, the saved instance becomes
            // its own initial one (for example a new id 57 gives initialMetadataId 57).
            // isRelatedContext is true only in subscription mode.
            return RedirectToAction("PortalMetadataInstanceAction",
                new
                {
                    id = result.MetadataInstanceId,
                    initialMetadataId = metadataInstanceModel.InitialMetadataId != null ? metadataInstanceModel.InitialMetadataId : result.MetadataInstanceId,
                    initialMetadataBreadcrumb = metadataInstanceModel.InitialMetadataBreadcrumb, isRelatedContext = metadataInstanceModel.ConsultationMode == MetadataConsultationModes.Subscription
                });
        }

        /// <summary>
        /// Deletes an instance and redirects either to the originating related sheet or to the
        /// dashboard.
        /// </summary>
        [HttpPost]
        public IActionResult PortalMetadataInstanceDelete(long metadataId, long? initialMetadataId)
        {
            // The instance is loaded by id and handed to the delete helper without a null check
            // here.
            var metadata = MetadataInstanceService.GetById(metadataId);
            // Delegates the deletion to MetadataInstanceActionDelete.
            MetadataInstanceActionDelete(metadata);

            // Notification for call using context
            var messageNotification = UITranslationProvider.GetLabel("Generic.Notifications", "portalMetadataInstanceDeleteInProgress");
            // The message comes from the "portalMetadataInstanceDeleteInProgress" label of the
            // Generic.Notifications group and is registered as a success before the redirect.
            var userNotification = new UserNotification("success", messageNotification, string.Empty);
            UserNotificationManager.RegisterNotification(userNotification);


            // In case the model is not a parent relationship, we get back to the instance relational context
            // If it was deleted, we get back display of the last used
            if (initialMetadataId != null)
            {
                // Deleting a sheet opened from another one returns to that other sheet. Example:
                // deleting 57 from initial 42 redirects to RelatedMetadata 42; deleting 42 itself,
                // or having no initial id, goes to the dashboard.
                if (metadataId != initialMetadataId)
                {
                    // The breadcrumb is not passed back, so the related view starts without one.
                    return RedirectToAction("RelatedMetadata",
                        new { metadataId = initialMetadataId });
                }
            }
            // We get back to the instance 
            return RedirectToAction("Index", "Dashboard", new { menuKey = "Dashboard" });
        }

        /// <summary>
        /// Returns as JSON the metadata types that can be created as children or targets of the
        /// given type, limited to types the user may edit.
        /// </summary>
        public IActionResult GetAssociatedMetadataType(long metadataTypeId, long domainId, long originMetadataId, string portalBreadCrumb)
        {
            var metadataType = MetadataTypeService.GetById(metadataTypeId);
            var selectedRoles = NavigationContextManager.SelectedRoleIds.ToList();
            // Accessible domains are all domains sharing a domain group with domainId, kept only
            // when active for the portal. Example: group domains {1,2,3} and active {2,5} give
            // {2}.
            var accessibleDomains = DomainInDomainGroupService.GetAllDomainsAcrossDomainGroups(domainId)
                .Intersect(NavigationContextManager.ActiveDomainsForPortal).ToList();
            var rights = ActiveUserRightsProvider.GetNavigationRights();

            // Candidate element definitions for the portal, before any rights filtering.
            var availableElementDefinitions = PortalPageService.GetChildOrTargetElementDefinitionsForPortal(metadataType);
            // Grouping by metadata type lets the edition rights check run once per type instead of
            // once per definition.
            var groups = availableElementDefinitions.GroupBy(ped => ped.MetadataTypeId);

            // The check uses the first definition's MetadataType as the type for the whole group;
            // groups that pass keep all of their definitions, and the rest are dropped.
            availableElementDefinitions = groups
                                        .Where(ed => MetadataTypeManagementService.CheckEditionRightsForMetadataType(ed.First().MetadataType, rights, selectedRoles, accessibleDomains))
                                        .SelectMany(ed => ed);

            // The view model gets the URI generator and instance service so it can build the
            // creation entries itself.
            var result = new MetadataTypeListForSheetCreationViewModel(UriGenerator, MetadataInstanceService);
            // The filtered definitions are materialised here; the origin id and portal breadcrumb
            // are carried into each entry.
            result.Load(availableElementDefinitions.ToList(), originMetadataId, portalBreadCrumb);
            // Serialized as JSON for a client-side caller.
            return Json(result);
        }

        /// <summary>
        /// Opens the creation form from a card of an existing sheet, in the given domain, linked
        /// through the given association definition to the origin sheet.
        /// </summary>
        [RequireAuthentication]
        public IActionResult MetadataInstanceCreateCard(long? id, long? associationDefinitionId, long? originMetadataId, string portalBreadCrumb, long domainId)
        {
            // The related-context flag is always set here, so a successful save can return to the
            // origin sheet.
            return MetadataInstanceCreate(id, domainId, "MetadataInstanceCreateCard", associationDefinitionId, originMetadataId,
                portalBreadCrumb, forRelatedContext: true);
        }

        /// <summary>
        /// Opens the creation form for a parent instance, with no domain, so the model builder
        /// picks a default domain.
        /// </summary>
        [RequireAuthentication]
        public IActionResult MetadataInstanceCreateParent(long? id)
        {
            // Parent creation has no association definition or origin, so the POST action's
            // association step is skipped for it.
            return MetadataInstanceCreate(id, null, "MetadataInstanceCreateParent", isParent: true, forRelatedContext: true);
        }

        /// <summary>
        /// Shared creation path. Here id is a metadata type id, not an instance id, because the
        /// model is built without an instance.
        /// </summary>
        private IActionResult MetadataInstanceCreate(long? id, long? domainId, string actionLabel, long? associationDefinitionId = null,
            long? originMetadataId = null, string portalBreadCrumb = null, bool isParent = false, bool forRelatedContext = false)
        {

            // The instance is null, so the model builder resolves the type from id and takes the
            // creation branch.
            var model = CreateMetadataActionPortalModel(null, id, originMetadataId, portalBreadCrumb, domainId, actionLabel, associationDefinitionId, isParent, null, forRelatedContext: forRelatedContext);
            // Marks the model so the POST action tries to link the new instance to the origin
            // sheet.
            model.CreateAssociation = true;
            // With no type id there is no rights check here.
            if (id != null)
            {
                // Check if the logged user has the Portal Modification right for this metadata

                var rightsCache = ActiveUserRightsProvider.GetNavigationRights();

                // The user needs at least one domain-role right on this metadata type; otherwise
                // the rights error page is returned, even though the model was already built.
                if (!rightsCache.AllUserDomainRoleMetadataRights.Select(drmr => drmr.MetadataTypeId).Contains((long)id))
                {
                    // The form is not rendered when the check fails.
                    return LocalRedirect("/Errors/RightError");
                }
            }
            // Navigation context data
            return View("~/Areas/Common/Views/Metadata/MetadataInstanceAction.cshtml", model);
        }

        #region Private methods.

        /// <summary>
        /// Builds the sheet model for both viewing and creating. It resolves the type, picks
        /// selectable domains from mandatory categories and rights, narrows roles to the chosen
        /// domain, loads the edition structure for those roles, then loads either the existing
        /// instance with tags, subscription and workflow, or an empty creation form.
        /// </summary>
        private MetadataInstanceActionViewModel CreateMetadataActionPortalModel(
            MetadataInstance metadataInstance, long? metadataTypeId, long? initialMetadataId,
            string initialMetadataBreadcrumb, long? domainId, string actionLabel, long? associationDefinitionId = null,
            bool isParent = false, INavigationRightsCache rightsCache = null, bool forRelatedContext = false)
        {
            // With an instance, the type comes from the instance; otherwise it comes from
            // metadataTypeId.
            MetadataType metadataType = null;
            if (metadataInstance != null)
            {
                // The instance's type id must be set; GetValueOrThrow throws when it is missing.
                metadataType = MetadataTypeService.GetById(metadataInstance.MetadataTypeId.GetValueOrThrow());

                // In case of control on old metadata type it is possible to have no metadata anymore
                if (metadataType == null)
                {
                    // A null return tells every caller to redirect to the home page.
                    Logger.Debug($"Metadata type was not found in database (id:{metadataInstance.MetadataTypeId}");
                    return null;
                }
            }
            else if (metadataTypeId.HasValue)
            {
                // The creation path passes true to GetById, unlike the instance path above.
                metadataType = MetadataTypeService.GetById(metadataTypeId.Value, true);

                // In case of control on old metadata type it is possible to have no metadata anymore
                if (metadataType == null)
                {
                    // The missing type is logged at debug level.
                    Logger.Debug($"Metadata type was not found in database (id:{metadataTypeId}");
                    // Null again signals the caller to redirect home.
                    return null;
                }
            }

            // Callers may pass rights they already fetched to avoid a second lookup; creation
            // calls pass null.
            if (rightsCache == null)
            {
                // Only fetched here when the caller did not provide them.
                rightsCache = ActiveUserRightsProvider.GetNavigationRights();
            }


            // Metadata structure containing only mandatory fields / Categories to create an instance. Those fields must not be dependencies
            var metadataStructure = MetadataStructureService.GetMetadataStructure(new MetadataStructureParameters(metadataType, includeInternalDependencyFields: true,
                        fieldVisibilityFilter: FieldVisibilityFilter.IsVisible,
                        categoryVisibilityFilter: CategoryVisibilityFilter.IsVisible));

            // A category counts as mandatory for creation when it is visible, not internal and has
            // at least one mandatory field; only their ids are kept to choose the selectable
            // domains.
            var mandatoryCategoryIdsForCreation = metadataStructure.FieldCategories
                                            .Where(x => x.FieldCategory.IsVisible && !x.FieldCategory.IsInternalCategory && x.Fields.Any(f => f.IsMandatory))
                                            .Select(fc => fc.FieldCategory.Id.Value)
                                            .ToList();

            // metadataTypeId.Value must be set here on both the view and the creation paths.
            var domains = LoadDomainSelectable(metadataTypeId.Value, mandatoryCategoryIdsForCreation, rightsCache);

            // Taking only the domains active for portal
            domains = domains.Where(d => NavigationContextManager.ActiveDomainsForPortal.Contains(d.Id.Value)).ToList();


            // Without a requested domain, the first selectable portal domain is used; First throws
            // if the filter left none.
            if (!domainId.HasValue)
            {
                // The first remaining domain becomes the working domain.
                domainId = domains.First().Id;
            }

            // List of all domains
            var domainsRoles = rightsCache.AllUserDomainRoleMetadataRights
                .Where(drmr => drmr.DomainId == domainId && drmr.MetadataTypeId == metadataTypeId)
                .Select(drmr => drmr.RoleId.Value).Distinct();
            // Roles are narrowed to those holding rights for this domain and type that are also
            // currently selected. Example: rights roles {1,2,3} and selected {2,5} leave {2}.
            domainsRoles = domainsRoles.Intersect(NavigationContextManager.SelectedRoleIds);



            // Loading the structure for actions
            metadataStructure = MetadataStructureWithRightsService.GetMetadataStructureForRights(
                new MetadataStructureParameters(metadataType, true, FieldVisibilityFilter.IsVisibleInEdition,
                    CategoryVisibilityFilter.IsVisibleInEdition), domainsRoles, true);


            // Creating model and setting up data
            FieldValueEvaluator.SetContext(MetadataConsultationModes.Sheet, new UserRights(rightsCache), NavigationContextManager.User);
            // The view model receives the services it uses itself, and routing fields that send
            // its form back to this controller's actions.
            var model = new MetadataInstanceActionViewModel(
                MetadataTypeColorService, WorkflowService, PortalMenuService, FieldValueEvaluator, UriGenerator, MetadataTypePictureService,
                MetadataTypeManagementService, UserCommentsRightService, DataQualityRightService, DataQualityService, TaskRightService)
            {
                MenuKey = "Portal",
                InitialMetadataId = initialMetadataId,
                InitialMetadataBreadcrumb = initialMetadataBreadcrumb,
                AssociationDefinitionId = associationDefinitionId,
                MetadataTypeId = metadataType.Id,
                MetadataTypeLabel = metadataType.GetLabel(),
                IsParent = isParent,
                AreaLabel = "Portal",
                ControllerLabel = "PortalMetadata",
                ActionLabel = actionLabel,
                DisplayingHelp = true,
                DisplayingUserProfileButton = true,
                ForRelatedContext = forRelatedContext,
                ActiveActionTracking = true,
                ActionTrackingContext = "Portal",
                MetadataIdActionTracking = metadataInstance?.Id
            };

            // The history feature is allowed only when the user has the history access right in
            // the working domain; domainId is always set at this point.
            model.Rights.AllowHistory = UserHasAccessToApplicationFeature(
                                    "FunctionalityAccess_ShowHistory", new List<long>() { domainId.Value }, rightsCache);

            // An existing instance loads its data, tags, subscription and workflow; the creation
            // branch only sets the domain and an empty structure-based form.
            if (metadataInstance != null)
            {
                // Get tags attached to metadata and fill TagsModel field for html
                this.LoadTagsModel(model.TagsModel, metadataInstance);

                // Preparing the actual model - All not covered by metadata structure
                model.InnerLoad(metadataInstance, metadataStructure, NavigationContextManager.ActiveRoleIdsForCurrentDomain.ToList(),
                    TranslationContext, UserService, rightsCache, NavigationContextManager, DataQualityService,
                    DataQualityPictureService,
                    MetadataConsultationModes.Sheet, MetadataInstanceService, MetadataUrlProvider, UpdateWorkflowService, MetadataInstanceHierarchyService, WorkflowEngine, updatePage: false);
                // The null-conditional chain makes a missing type, category or family count as not
                // functional.
                var isFunctionalMetadata = metadataInstance.MetadataType?.MetadataCategory?.MetadataFamily?.InternalName == "Functional";

                // Subscription loading only treats the sheet as related when this model was built
                // by the RelatedMetadata action.
                var isRelatedContext = actionLabel == "RelatedMetadata";


                // Subscription state is built for this instance and parent flag, then loaded with
                // the functional and related flags.
                model.SubscriptionActionViewModel.Load(BuildSubscription(metadataInstance.Id.Value, isParent), isFunctionalMetadata, isRelatedContext);

                // Passed by ref so the workflow transition builder can update the model.
                BuildWorkflowTransition(ref model, metadataInstance);
            }
            else
            {
                // Only the creation form stores the domain, so the new instance is created in the
                // selected domain.
                model.DomainId = domainId;
                // The creation form is loaded from the structure alone, in the active language.
                model.InnerLoad(metadataStructure, rightsCache, MetadataConsultationModes.Sheet, MetadataInstanceService, MetadataUrlProvider, UpdateWorkflowService, NavigationContextManager.ActiveLanguage);
            }

            // Both paths offer the same domain list, already filtered to domains active for the
            // portal.
            model.LoadDomains(domains);

            // Never null at this point; only a missing metadata type returns null above.
            return model;
        }

        #endregion
    }
}
