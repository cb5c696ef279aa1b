/*
 * Serves the portal pages for metadata instances: showing one instance or its related-metadata
 * page, loading its associations as letter-grouped blocks, saving and deleting instances, and
 * opening creation forms, including for types linked to an origin instance. Every display and
 * create path goes through CreateMetadataActionPortalModel, which resolves the metadata type,
 * narrows the domains to those active in the portal, reloads the structure for the user's roles
 * and fills the shared MetadataInstanceActionViewModel. The GET actions check display and
 * navigation rights first and send the model to the common MetadataInstanceAction view. The POST
 * save validates, searches for duplicates, updates the instance, creates any associations, and
 * returns JSON with a redirect URL and the collected notifications. Services come from the base
 * controller; evaluator and URL providers are given a context with SetContext before the calls
 * that use them.
 */
using CalreVik.BLL.Core.Collections;
using CalreVik.BLL.Core.Collections.Fields;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.BLL.Core.Factories.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Utilities;
using CalreVik.BLL.Services.Associations.Security;
using CalreVik.BLL.Services.Associations.AssociationInstanceManagement;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.Meta.MetadataInstances;
using CalreVik.BLL.Services.Meta.MetadataTypes;
using CalreVik.BLL.Services.Meta.Structure;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.BLL.Services.Portal;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.BLL.Services.Workflows;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.BLL.Notification;
using CalreVik.Front.BLL.Security.UserMetadataRights;
using CalreVik.Front.BLL.Session;
using CalreVik.Front.UI.Areas.Administration.Models;
using CalreVik.Front.UI.Areas.Common.Models.Associations;
using CalreVik.Front.UI.Areas.Portal.Models;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Helpers;
using Microsoft.AspNetCore.Mvc;
using NLog;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Security.Claims;
using System.Threading.Tasks;
using CalreVik.Front.UI.Areas.Common.Controllers;
using CalreVik.Contracts.Constants.Licences;
using UserRights = CalreVik.BLL.Services.Security.UserRights;
using CalreVik.Framework;
using CalreVik.Contracts.Constants.Meta;
using CalreVik.Framework.CustomType;
using CalreVik.Front.UI.Areas.Common.Models.Metadata;
using CalreVik.Front.UI.Models.Shared.Metadata.MetadataInstance;
using GridColumnSettings = Kendo.Mvc.UI.GridColumnSettings;
using FieldVisibilityFilter = CalreVik.BLL.Core.Criteria.Meta.FieldVisibilityFilter;
using CategoryVisibilityFilter = CalreVik.BLL.Core.Criteria.Meta.CategoryVisibilityFilter;
using DataUsageEnum = CalreVik.BLL.Services.Abstractions.TagTransformationManager.DataUsageEnum;

namespace CalreVik.Front.UI.Areas.Portal.Controllers
{
    /// <summary>
    /// Class-level attributes apply the licence requirement and the Portal area routing to every
    /// action below.
    /// </summary>
    [LicenceRequirement(LicenceModuleCode.P)]
    [Area("Portal")]
    public class PortalMetadataController : MetadataInstanceActionControllerBase
    {
        /// <summary>
        /// Backing field for PortalPageService; it stays null until the property is first read.
        /// </summary>
        private IPortalPageService _portalPageService;
        protected IPortalPageService PortalPageService
        {
            // Resolves the service on first access with GetService and caches it through ??=, so
            // later reads on the same controller instance reuse it.
            get { return _portalPageService ??= GetService<IPortalPageService>(); }
        }
        /// <summary>
        /// One static logger for the class, also handed to the base constructor so base and derived
        /// code log under the same name.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Only the field value evaluator and factory are injected; the other services are resolved
        /// by the base class or lazily, as PortalPageService is.
        /// </summary>
        public PortalMetadataController(IFieldValueEvaluator fieldValueEvaluator, FieldValueFactory fieldValueFactory)
            : base(fieldValueEvaluator, fieldValueFactory, Logger)
        {
        }

        public IActionResult Index()
        {
            return View();
        }

        [RequireAuthentication]
        public IActionResult RelatedMetadata(long? metadataId, string breadcrumb, bool forDataMarketplace = false, bool fromUserFavorites = false)
        {
            // A missing id goes straight to the not-exist result, with no id to report.
            if (!metadataId.HasValue)
            {
                return MetadataNotExist(null);
            }

            // The rights cache is read once here and passed down, so the display check, navigation
            // check and model building all use the same snapshot.
            MetadataInstance metadataInstance = MetadataInstanceService.GetById(metadataId.Value);
            INavigationRightsCache rightsCache = ActiveUserRightsProvider.GetNavigationRights();

            // An instance that fails the display check is reported as not existing rather than as
            // forbidden.
            if (!CheckMetadataCanBeDisplayed(metadataInstance, rightsCache))
            {
                return MetadataNotExist(metadataId);
            }

            Front.BLL.Security.UserMetadataRights.CheckNavigationRightAccessResultEnum fullAccess;

            // Passing true asks for a full navigation check; when it fails, the user is redirected
            // to the rights error page for this instance.
            if (!CheckNavigationRights(rightsCache, metadataInstance, true, out fullAccess))
            {
                return RedirectAfterErrorRight(metadataId.Value, CalreVikEntitiesEnum.MetadataInstance);
            }

            // GetValueOrThrow throws with the given message when the instance has no domain, so
            // domainId is always set below.
            long domainId = metadataInstance.GetDomainId().GetValueOrThrow("Impossible to retrieve domain of the metadata : " + metadataId);

            // These positional arguments pass no association definition, isParent true, the cached
            // rights, forRelatedContext true, and the marketplace and favorites flags.
            MetadataInstanceActionViewModel metadataInstanceModel = CreateMetadataActionPortalModel(metadataInstance, metadataInstance.MetadataTypeId, metadataId, breadcrumb, domainId, "RelatedMetadata", null, true, rightsCache, true, forDataMarketplace, fromUserFavorites);

            // The builder returns null when the metadata type cannot be loaded; the user is then
            // sent to the home page.
            if (metadataInstanceModel == null)
            {
                return RedirectToAction("Index", "Home");
            }

            // Opening this page clears any advanced-module breadcrumb kept in session, so it does
            // not carry over into portal navigation.
            if (ContextAccessor.KeyExistsInSession(SessionKeys.AdvancedModuleBreadcrumb))
            {
                ContextAccessor.RemoveFromSession(SessionKeys.AdvancedModuleBreadcrumb);
            }

            MetadataType metadataType = metadataInstance.MetadataType;

            metadataInstanceModel.ColorMetadataType = MetadataTypeColorService.GetMetadataTypeColor(metadataType);

            // The portal view hides fields that have no value.
            metadataInstanceModel.FieldValuesInfos.HideEmptyFieldValues = true;

            return View("~/Areas/Common/Views/Metadata/MetadataInstanceAction.cshtml", metadataInstanceModel);
        }

        /// <summary>
        /// Gets the parent and target associations of the instance from the portal page service,
        /// then keeps only those visible to the current user under the selected roles and the
        /// domains active in the portal.
        /// </summary>
        private IEnumerable<AssociatedMetadata> GetAssociatedMetadataForUserRights(MetadataInstance metadata, INavigationRightsCache navigationRights)
        {           
            // Lists are materialised here because the visibility service receives them as plain
            // collections.
            var targetAndParentAssociations = PortalPageService.GetRelatedAssociations(metadata).ToList();
            var availableDomainIds = NavigationContextManager.ActiveDomainsForPortal.ToList();
            var selectedRoleIds = NavigationContextManager.SelectedRoleIds.ToList();
            
            var relatedAssociations = AssociationVisibilityService.SelectVisibleAssociationsForUser(metadata, selectedRoleIds, availableDomainIds, navigationRights, NavigationContextManager.User, targetAndParentAssociations, true);

            return relatedAssociations;
        }

        /// <summary>
        /// Builds one block per first letter of the associated instances' main labels, loading the
        /// blocks in parallel and returning them sorted by header.
        /// </summary>
        private List<MetadataBlockViewModel> LoadRelatedMetadataBlocks(IEnumerable<AssociatedMetadata> associationList, long initialMetadataId)
        {
            // A thread-safe list is needed because the Parallel.ForEach below adds to it from
            // several threads at once.
            var relatedMetadataBlocks = new ThreadSafeList<MetadataBlockViewModel>();

            INavigationRightsCache rightsCache = ActiveUserRightsProvider.GetNavigationRights();
            // Groups by the upper-cased first letter of the main label, with "#" as the fallback
            // letter; for example labels "apple", "Avocado" and "beta" give group "A" with two
            // items and group "B" with one.
            var metadataGroups = associationList
                .GroupBy(m => CalreVik.BLL.Core.Utilities.FieldValueStringHelper.SafeGetFirstLetter(m.MetadataInstance.GetMainLabel(), "#").ToUpper()).ToList();
            
            // Contexts are set once before the parallel loop, since every block shares these same
            // evaluator and tag manager instances.
            FieldValueEvaluator.SetContext(MetadataConsultationModes.Portal, new UserRights(rightsCache) , NavigationContextManager.User);
            TagTransformationManager.SetContext(MetadataConsultationModes.Portal, new UserRights(rightsCache), NavigationContextManager.User);
            
            // Blocks are finished in no fixed order, so the result is sorted by header after the
            // loop.
            Parallel.ForEach(metadataGroups, blocAssociations =>
            {
                // A new block per group, so the parallel iterations never share view model state.
                var metadataBlock = new MetadataBlockViewModel(FieldValueEvaluator, MetadataUrlProvider, ActiveUserRightsProvider, TagTransformationManager, FieldService, MetadataStructureWithRightsService);
                metadataBlock.Load(blocAssociations.Key, blocAssociations.ToList(), initialMetadataId, AssociationUrlProvider, ContextAccessor, ValueListChoiceService);
                // Groups whose block keeps no metadata after loading are left out of the result.
                if (metadataBlock.MetadataList.Any())
                {
                    relatedMetadataBlocks.Add(metadataBlock);
                }
            });

            // Sorting by Header puts the letter blocks in alphabetical order for the view.
            return relatedMetadataBlocks.OrderBy(m => m.Header).ToList();
        }

        [RequireAuthentication]
        public IActionResult PortalMetadataInstanceAction(long id, long? initialMetadataId, string initialMetadataBreadcrumb, bool isParent = false, bool isRelatedContext = false, bool forDataMarketplace = false, bool fromUserFavorites = false)
        {
            INavigationRightsCache rightsCache = ActiveUserRightsProvider.GetNavigationRights();
            MetadataInstance metadataInstance = MetadataInstanceService.GetById(id);
            if (!CheckMetadataCanBeDisplayed(metadataInstance, rightsCache))
            {
                return MetadataNotExist(id);
            }

            Front.BLL.Security.UserMetadataRights.CheckNavigationRightAccessResultEnum fullAccess;

            if (!CheckNavigationRights(rightsCache, metadataInstance, true, out fullAccess))
            {
                return RedirectAfterErrorRight(id, CalreVikEntitiesEnum.MetadataInstance);
            }

            long domainId = metadataInstance.GetDomainId().GetValueOrThrow("Impossible to retrieve domain of the metadata : " + id);
            // The action label becomes the view model's ActionLabel; parent views use the
            // dedicated parent action.
            string actionLabel = isParent ? "PortalMetadataInstanceActionForParent" : "PortalMetadataInstanceAction";
            MetadataInstanceActionViewModel metadataInstanceModel = CreateMetadataActionPortalModel(metadataInstance, metadataInstance.MetadataTypeId, initialMetadataId, initialMetadataBreadcrumb, domainId, actionLabel, isParent: isParent, rightsCache: rightsCache, forDataMarketplace: forDataMarketplace, fromUserFavorites: fromUserFavorites);
            if (metadataInstanceModel == null)
            {
                return RedirectToAction("Index", "Home");
            }

            // These flags are also set by the builder for isParent; both are copied to the model
            // so the POST save can choose where to redirect.
            metadataInstanceModel.IsParent = isParent;
            metadataInstanceModel.ForRelatedContext = isRelatedContext;

            MetadataType metadataType = metadataInstance.MetadataType;

            metadataInstanceModel.ColorMetadataType = MetadataTypeColorService.GetMetadataTypeColor(metadataType);

            metadataInstanceModel.FieldValuesInfos.HideEmptyFieldValues = true;

            return View("~/Areas/Common/Views/Metadata/MetadataInstanceAction.cshtml", metadataInstanceModel);
        }

        /// <summary>
        /// Returns the association blocks of one instance as a partial view, for the
        /// related-metadata page to load separately.
        /// </summary>
        public IActionResult LoadAssociationList(long metadataId, string breadcrumb)
        {
            MetadataInstance metadataInstance = MetadataInstanceService.GetById(metadataId);
            INavigationRightsCache rightsCache = ActiveUserRightsProvider.GetNavigationRights();
            
            IEnumerable<AssociatedMetadata> relatedAssociations = GetAssociatedMetadataForUserRights(metadataInstance, rightsCache);
            // The association URL context has to be set before the blocks load, because each block
            // builds its links through AssociationUrlProvider using this origin id and breadcrumb.
            AssociationUrlProvider.SetContext(AssociationRedirectionModes.Portal, metadataId, breadcrumb);
            List<MetadataBlockViewModel> relatedMetadataBlocks = LoadRelatedMetadataBlocks(relatedAssociations, metadataId);

            return PartialView("~/Areas/Portal/Views/PortalMetadata/_MetadataAssociation.cshtml", relatedMetadataBlocks);
        }

        /// <summary>
        /// Route for parent display; it forwards to the main action with isParent true and leaves
        /// the other flags at their defaults.
        /// </summary>
        public IActionResult PortalMetadataInstanceActionForParent(long id, long? initialMetadataId, string initialBreadcrumb)
        {
            return PortalMetadataInstanceAction(id, initialMetadataId, initialBreadcrumb, isParent: true);
        }
        

        [HttpPost]
        public IActionResult PortalMetadataInstanceAction(MetadataInstanceActionViewModel metadataInstanceModel)
        {
            var userNotifications = new List<UserNotification>();

            INavigationRightsCache rightsCache = ActiveUserRightsProvider.GetNavigationRights();

            //On va uniquement récupérer un navigation context avec tous les rôles de l'utilisateur, pour ensuite récupérer les métadonnées que l'on a droit de voir (quelque soit le rôle)
            var allUserRoles = rightsCache.AllUserDomainRoleMetadataRights.Select(drmr => drmr.RoleId.Value).Distinct().ToList();

            //Chargement du metadatatype avec filtre sur les rôles sélectionnés et les domaines accessibles
            MetadataType metadataType = MetadataTypeService.GetById(metadataInstanceModel.MetadataTypeId.Value);
            // The posted model arrives without its services, so they are attached before any
            // validation or preparation uses it.
            metadataInstanceModel.LoadServices(MetadataTypeManagementService, TaskRightService, DataQualityRightService, DataQualityService, UserSecurityService);
            // The structure is loaded with all fields and categories for every role the user
            // holds, while PrepareModelForSave gets only the currently selected roles.
            MetadataStructure metadataStructure = MetadataStructureWithRightsService.GetMetadataStructureForRights(new MetadataStructureParameters(metadataType, true, FieldVisibilityFilter.ShowAll, CategoryVisibilityFilter.ShowAll) , allUserRoles, true);
            PrepareModelForSave(metadataInstanceModel, metadataStructure, NavigationContextManager.SelectedRoleIds.ToList(), rightsCache);
            // An invalid form is sent back to the form view, and nothing is saved.
            bool validForm = CheckValidationForm(metadataInstanceModel);

            if (!validForm)
            {
                return RedirectInvalidForm(metadataInstanceModel, metadataStructure, rightsCache);
            }

            //Création du fieldValueContainer à enregistrer
            FieldValueCollection fieldValueCollection = InitializeFieldValueContainer(metadataInstanceModel, metadataType);
            // Copies the posted values into the collection, using the notification manager and the
            // transformation and tag services; the last argument is false.
            SetFieldValueCollection(metadataInstanceModel, metadataType, fieldValueCollection, UserNotificationManager, FieldValueTransformation, TagTransformationManager, false);
            
            // The URL provider context is set before the duplicate search, which receives this
            // provider to build links to duplicates.
            MetadataUrlProvider.SetContext(metadataInstanceModel.RedirectionMode,rightsCache.HavePortalAccess, rightsCache.HaveAdvancedModuleAccess );

            AssociationDefinition associationDefinition = null;
            long? callMetadataInstanceId = null;

            // The parent instance id is passed to the duplicate search only for a parent-child
            // association definition; for any other link type callMetadataInstanceId stays null.
            if (metadataInstanceModel.AssociationDefinitionId is not null && metadataInstanceModel.InitialMetadataId is not null)
            {
                associationDefinition = AssociationDefinitionService.GetById(metadataInstanceModel.AssociationDefinitionId.Value);
                var associationLinkType = AssociationLinkTypeService.GetByName("ParentChild");
                if (associationDefinition.AssociationLinkTypeId == associationLinkType.Id)
                {
                    callMetadataInstanceId = metadataInstanceModel.InitialMetadataId.Value;
                }
            }

            // On effectue la recherche de doublons sur l'ensemble du fieldValueContainer traité précédemment
            DuplicateMetadataListModel duplicates = SearchDuplicates(metadataInstanceModel, fieldValueCollection, MetadataUrlProvider, metadataInstanceModel.ConsultationMode, callMetadataInstanceId);

            // When duplicates exist, the popin listing them is returned instead of saving, and the
            // instance is left untouched.
            if (duplicates.Duplicates.Any())
            {
                return PartialView("~/Areas/Common/Views/Metadata/_DuplicatesMetadataListPopinContent.cshtml", duplicates);
            }

            MetadataInstance metadataInstance = BuildMetadataInstance(metadataInstanceModel, metadataType, fieldValueCollection);
            // The update is tagged with the active language and the "Portal" source; it throws
            // when no acting user id can be resolved.
            MetadataInstanceResult result = MetadataInstanceManagementService.Update(metadataInstance, NavigationContextManager.ActiveLanguageId.Value, "Portal", NavigationContextManager.UserId.GetValueOrThrow("Unable to resolve acting user"));

            // The three error results end in the generic failure response; any other result goes
            // on.
            if (result.Result == MetadataInstanceResultEnum.Error || result.Result == MetadataInstanceResultEnum.AddError || result.Result == MetadataInstanceResultEnum.UpdateError)
            {
                return RedirectGenericFailure(metadataInstanceModel, metadataStructure, rightsCache);
            }

            metadataInstanceModel.Id = result.MetadataInstanceId;
            // The instance is read back after the update so the model holds the stored state,
            // including a newly assigned id.
            metadataInstanceModel.MetadataInstance = MetadataInstanceService.GetById(metadataInstanceModel.Id.Value);

            if (result.Result == MetadataInstanceResultEnum.AddSuccess || result.Result == MetadataInstanceResultEnum.UpdateSuccess)
            {
                if (result.MetadataInstanceId is not null)
                {
                    // For a creation started from another instance with an association definition,
                    // the new instance is linked as child and the initial instance as parent,
                    // using the definition's descending link termination.
                    if (metadataInstanceModel.CreateAssociation && metadataInstanceModel.InitialMetadataId is not null && associationDefinition is not null && result.MetadataInstanceId is not null)
                    {
                        MetadataInstance childMetadataInstance = MetadataInstanceService.GetById(result.MetadataInstanceId.Value);
                        MetadataInstance parentMetadataInstance = MetadataInstanceService.GetById(metadataInstanceModel.InitialMetadataId.Value);
                        long descendingLinkTerminaisonId = AssociationLinkTerminationService.GetDescendingLinkTermination(associationDefinition).Id.GetValueOrThrow("Impossible to get the terminaisonId");

                        var res = AssociationInstanceManagementService.SaveWithoutFieldValues(associationDefinition, parentMetadataInstance, childMetadataInstance, descendingLinkTerminaisonId, NavigationContextManager.UserId.GetValueOrThrow("Unable to resolve acting user id"));
                        List<UserNotification> notif = GenerateAssociationNotification(res);
                        userNotifications.AddRange(notif);
                    }

                    // Outside the association case, the breadcrumb is rebuilt as id and type id
                    // joined by a dash; for instance id 42 of type 7 gives "42-7".
                    if (!metadataInstanceModel.CreateAssociation)
                    {
                        metadataInstanceModel.InitialMetadataBreadcrumb = result.MetadataInstanceId + "-" + metadataInstanceModel.MetadataTypeId;
                    }
                }
            }

            // Automatic associations run for every result that reached this point, and their
            // notifications are added to the same list.
            var autoCreateAssociationsAndNotifications = AutoCreateAssociationsAndNotifications(metadataInstanceModel, fieldValueCollection);
            userNotifications.AddRange(autoCreateAssociationsAndNotifications);


            // Outside the advanced module, a notification is added whose title is the description
            // of the result value.
            if (metadataInstanceModel.ConsultationMode != MetadataConsultationModes.AdvancedModule)
            {
                string messageLabel = result.Result.GetDescription();

                if (result.Result == MetadataInstanceResultEnum.AddSuccess || result.Result == MetadataInstanceResultEnum.UpdateSuccess)
                {
                    // On success the instance name is passed through the evaluator with tags
                    // removed, under the portal context set here.
                    FieldValueEvaluator.SetContext(MetadataConsultationModes.Portal, new UserRights(rightsCache), NavigationContextManager.User);

                    var notification = new UserNotification("success", messageLabel, FieldValueEvaluator.GetFieldValueForString(result.MetadataInstanceName, DataUsageEnum.RemoveTag, null, null));
                    userNotifications.Add(notification);
                }
                else
                {
                    // A non-success result shows the raw instance name, with no tag removal.
                    var notification = new UserNotification("error", messageLabel, result.MetadataInstanceName);
                    userNotifications.Add(notification);
                }
            }

            // Redirect choice: after a success on a related-context form saved for the initial
            // instance itself, the URL goes back to that related page; after any other success, to
            // the instance display with all context flags kept.
            if (metadataInstanceModel.ConsultationMode != MetadataConsultationModes.AdvancedModule)
            {
                if (result.Result == MetadataInstanceResultEnum.AddSuccess || result.Result == MetadataInstanceResultEnum.UpdateSuccess)
                {
                    // InitialMetadataId is a nullable long, so a null initial id never equals the
                    // result id and takes the general success branch.
                    if (metadataInstanceModel.ForRelatedContext && metadataInstanceModel.InitialMetadataId == result.MetadataInstanceId)
                    {
                        return new JsonResult(new
                        {
                            url = Url.Action("RelatedMetadata", "PortalMetadata", new { area = "Portal", metadataId = result.MetadataInstanceId, breadcrumb = metadataInstanceModel.InitialMetadataBreadcrumb })
                            ,notification = userNotifications
                        });
                    }

                    return new JsonResult(new
                    {
                        url = Url.Action("PortalMetadataInstanceAction", "PortalMetadata", new
                        {
                            area = "Portal",
                            id = result.MetadataInstanceId,
                            initialMetadataId = metadataInstanceModel.InitialMetadataId,
                            initialMetadataBreadcrumb = metadataInstanceModel.InitialMetadataBreadcrumb,
                            isParent = metadataInstanceModel.IsParent,
                            isRelatedContext = metadataInstanceModel.ForRelatedContext
                        })
                        , notification = userNotifications
                    });
                }

                // A non-success result on a parent form redirects to the parent display action.
                if (metadataInstanceModel.IsParent)
                {
                    return new JsonResult(new
                    {
                        url = Url.Action("PortalMetadataInstanceActionForParent", "PortalMetadata", new { area = "Portal", id = result.MetadataInstanceId, initialMetadataId = metadataInstanceModel.InitialMetadataId }),
                        notification = userNotifications
                    });
                }
            }

            // Default redirect; when there is no initial id, the saved instance becomes its own
            // initial instance, and fullDisplay is set only in advanced module mode.
            return new JsonResult(new
            {
                url = Url.Action("PortalMetadataInstanceAction", "PortalMetadata", new
                {
                    area = "Portal",
                    id = result.MetadataInstanceId,
                    initialMetadataId = metadataInstanceModel.InitialMetadataId ?? result.MetadataInstanceId,
                    initialMetadataBreadcrumb = metadataInstanceModel.InitialMetadataBreadcrumb,
                    fullDisplay = metadataInstanceModel.ConsultationMode == MetadataConsultationModes.AdvancedModule
                })
                , notification = userNotifications
            });
        }

        [HttpPost]
        public JsonResult PortalMetadataInstanceDelete(long metadataId, long? initialMetadataId, bool deleteDescendants)
        {
            MetadataInstance metadataInstance = MetadataInstanceService.GetById(metadataId);

            MetadataInstanceActionDelete(metadataInstance, deleteDescendants);

            // The label key differs with deleteDescendants, so the message tells whether
            // descendants are being deleted too.
            string inProgress = deleteDescendants ? "portalMetadataInstanceDeleteWithDescendingInProgress" : "portalMetadataInstanceDeleteInProgress";

            var stringNoti = UITranslationProvider.GetLabel("Generic.Notifications", inProgress);
            var notification = new UserNotification("success", stringNoti, String.Empty);
            // This notification is registered with the notification manager rather than returned
            // in the JSON, unlike the save action.
            UserNotificationManager.RegisterNotification(notification);


            // When the instance deleted is not the initial one, the user returns to the initial
            // instance's related page; in every other case the user goes to the dashboard.
            if (initialMetadataId != null)
            {
                if (metadataId != initialMetadataId)
                    return Json(new
                    {
                        redirectToUrl = Url.Action("RelatedMetadata", "PortalMetadata", new { area = "Portal", metadataId = initialMetadataId })
                    });
            }

            return Json(new
            {
                redirectToUrl = Url.Action("Index", "Dashboard", new { area = "Dashboard" })
            });
        }
       

        /// <summary>
        /// Returns as JSON the child or target metadata types the user may create from an origin
        /// type, for the sheet-creation list.
        /// </summary>
        public IActionResult GetAssociatedMetadataType(long metadataTypeId, long domainId, long originMetadataId, string portalBreadCrumb)
        {
            MetadataType originMetadataType = MetadataTypeService.GetById(metadataTypeId);
            List<long> selectedRoles = NavigationContextManager.SelectedRoleIds.ToList();
            // Domains are all domains in the groups of the given domain that are also active in
            // the portal.
            List<long> accessibleDomains = DomainInDomainGroupService.GetAllDomainsAcrossDomainGroups(domainId)
                .Intersect(NavigationContextManager.ActiveDomainsForPortal).ToList();
            INavigationRightsCache navigationRights = ActiveUserRightsProvider.GetNavigationRights();
            var associationElementDefinitions = PortalPageService.GetChildOrTargetElementDefinitionsForPortal(originMetadataType);
            
            //On écrase la collection, ce qui permmet de récupérer les right à partir des roles pour la partie "DefinitionRights"
            associationElementDefinitions = associationElementDefinitions
                .GroupBy(ped => ped.MetadataTypeId)
                .Where(ed => MetadataTypeManagementService.CheckCreationRightsForMetadataType(ed.First().MetadataType, navigationRights, selectedRoles, accessibleDomains))
                .SelectMany(ed => ed);

            var viewModel = new MetadataTypeListForSheetCreationViewModel(UriGenerator, MetadataInstanceService);
            // ToList here is when the grouped rights filter above actually runs.
            viewModel.Load(associationElementDefinitions.ToList(), originMetadataId, portalBreadCrumb);

            return Json(viewModel);
        }

        /// <summary>
        /// Creation form opened from a card; the id is handed on as the metadata type id, and the
        /// form is marked as being in a related context.
        /// </summary>
        [RequireAuthentication]
        public IActionResult MetadataInstanceCreateCard(long? id, long? associationDefinitionId, long? originMetadataId, string portalBreadCrumb, long domainId)
        {
            return MetadataInstanceCreate(id, domainId, "MetadataInstanceCreateCard", associationDefinitionId, originMetadataId, portalBreadCrumb, forRelatedContext: true);
        }

        [RequireAuthentication]
        public IActionResult MetadataInstanceCreateParent(long? id)
        {
            return MetadataInstanceCreate(id, null, "MetadataInstanceCreateParent", isParent: true, forRelatedContext: true);
        }

        /// <summary>
        /// Builds the creation form model with no instance, so id is used as the metadata type id,
        /// and marks that saving this form should create the association.
        /// </summary>
        private IActionResult MetadataInstanceCreate(long? id, long? domainId, string actionLabel, long? associationDefinitionId = null, long? originMetadataId = null, string portalBreadCrumb = null, bool isParent = false, bool forRelatedContext = false )
        {
            MetadataInstanceActionViewModel metadataInstanceModel = CreateMetadataActionPortalModel(null, id, originMetadataId, portalBreadCrumb, domainId, actionLabel, associationDefinitionId, isParent, forRelatedContext: forRelatedContext);

            metadataInstanceModel.CreateAssociation = true;
            if (id.HasValue) // When an ID is present, it means that we have to display the right instance of metadata
            {
                INavigationRightsCache navigationRights = ActiveUserRightsProvider.GetNavigationRights(); 

                // Collects the metadata type id of every rights entry; an id missing from that
                // list sends the user to the rights error page.
                var allUserRoles = navigationRights.AllUserDomainRoleMetadataRights.Select(drmr => drmr.MetadataTypeId).ToList();

                if(!allUserRoles.Contains(id.Value))
                {
                    return RedirectAfterErrorRight(id.Value, CalreVikEntitiesEnum.MetadataInstance);
                }
            }

            return View("~/Areas/Common/Views/Metadata/MetadataInstanceAction.cshtml", metadataInstanceModel);
        }

        /// <summary>
        /// Builds the action view model for both display and creation: metadataInstance is set for
        /// display, and for creation metadataTypeId gives the type. Returns null only when the type
        /// cannot be found.
        /// </summary>
        private MetadataInstanceActionViewModel CreateMetadataActionPortalModel(MetadataInstance metadataInstance, long? metadataTypeId, long? initialMetadataId, string initialMetadataBreadcrumb, long? domainId, string actionLabel, long? associationDefinitionId = null, bool isParent = false, INavigationRightsCache rightsCache = null, bool forRelatedContext = false, bool forDataMarketplace = false, bool fromUserFavorites = false)
        {
            MetadataType metadataType = null;

            if (metadataInstance != null)
            {
                // For an existing instance the type comes from the instance itself, read with both
                // flags false, not from the metadataTypeId argument.
                metadataType = MetadataTypeService.GetById(metadataInstance.MetadataTypeId.GetValueOrThrow(), false, false);
                if (metadataType == null)
                {
                    Logger.Debug($"Metadata type was not found in database (id:{metadataInstance.MetadataTypeId}");
                    return null;
                }
            }
            else
            if (metadataTypeId != null )
            {
                // For creation the type is read with the first flag true.
                metadataType = MetadataTypeService.GetById(metadataTypeId.Value, true, false);
                if (metadataType == null)
                {
                    Logger.Debug($"Metadata type was not found in database (id:{metadataTypeId}");
                    return null;
                }
            }

            // Callers that did not pass a rights cache get the current one, so the lookups below
            // always have rights.
            if (rightsCache is null)
            {
                rightsCache = ActiveUserRightsProvider.GetNavigationRights();
            }


            // This first unfiltered structure is used only to list the domains where the type can
            // be transferred or created; it is replaced below.
            MetadataStructure metadataStructure = MetadataStructureService.GetMetadataStructure(new MetadataStructureParameters(metadataType, true, FieldVisibilityFilter.ShowAll, CategoryVisibilityFilter.ShowAll));

            //On filtre la liste des domaines disponibles à la création avec ceux accessible depuis le portail
            List<Domain> domainsAvailable = LoadDomainSelectableForTransferOrCreation(metadataStructure);
            // Only domains active in the portal stay selectable.
            domainsAvailable = domainsAvailable.Where(d => NavigationContextManager.ActiveDomainsForPortal.Contains(d.Id.Value)).ToList();

            if (!domainId.HasValue)
            {
                // With no domain given, the first selectable one is used; First throws if none is
                // left.
                domainId = domainsAvailable.First().Id.Value;
            }

            // On reprend le nav context et on ne conserve que les rôles mis à jour
            var selectedRoles = rightsCache.AllUserDomainRoleMetadataRights.Where(drmr => drmr.DomainId == domainId && drmr.MetadataTypeId == metadataTypeId).Select(drmr => drmr.RoleId.Value).Distinct().ToList() ;
            var rolesIntersect = selectedRoles.Intersect(NavigationContextManager.SelectedRoleIds).ToList();
            // On recharge avec le nouveau nav context
            metadataStructure = MetadataStructureWithRightsService.GetMetadataStructureForRights(new MetadataStructureParameters(metadataType, true, FieldVisibilityFilter.ShowOnlyVisible, CategoryVisibilityFilter.ShowOnlyVisible), rolesIntersect, true);

            // The marketplace flag only changes the action-tracking context; MenuKey is always
            // "Portal".
            var menuKey = !forDataMarketplace ? "Portal" : "Data Marketplace";
            var metadataActionViewModel = new MetadataInstanceActionViewModel(MetadataTypeColorService, WorkflowService, PortalMenuService, FieldValueEvaluator, UriGenerator, MetadataTypePictureService, MetadataTypeManagementService, DataQualityRightService, DataQualityService, TaskRightService, UserSecurityService, ContextAccessor, MetadataInstancePictureService)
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
                ActionTrackingContext = menuKey,
                MetadataIdActionTracking = metadataInstance?.Id
            };

            // Evaluator context is set before InnerLoad and the history check, which read field
            // values through it.
            FieldValueEvaluator.SetContext(MetadataConsultationModes.Portal, new UserRights(rightsCache), NavigationContextManager.User);
            // History access is checked only for the domain chosen above.
            metadataActionViewModel.Rights.AllowHistory = UserHasAccessToApplicationFeature("FunctionalityAccess_ShowHistory", new List<long>() { domainId.Value }, rightsCache);

            if (metadataInstance != null)
            {
                // Tags load only for an instance that is not deleted or that can still be
                // recovered.
                if (!metadataInstance.IsDeleted || metadataInstance.CanBeRecovered)
                {
                    LoadTagsModel(metadataActionViewModel.TagsModel, metadataInstance, false);
                }
               
                metadataActionViewModel.InnerLoad(metadataInstance, metadataStructure, NavigationContextManager.ActiveRoleIdsForCurrentDomain.ToList(), TranslationContext, UserService, rightsCache, NavigationContextManager, MetadataConsultationModes.Portal, MetadataInstanceService, MetadataUrlProvider, UpdateWorkflowService, MetadataInstanceHierarchyService, WorkflowEngine, ValueListChoiceService, MetadataInstanceRightAccessService, false, null, domainId, forDataMarketplace, fromUserFavorites);
                // The favorite button is told whether this is the related-metadata page, through
                // the action label.
                metadataActionViewModel.FavoriteActionViewModel.Load(BuildFavorite(metadataInstance.Id.Value), actionLabel == "RelatedMetadata");
                BuildWorkflowTransition(ref metadataActionViewModel, metadataInstance);
            }
            else
            {
                // A new instance has no domain of its own, so the chosen domain is set on the
                // model before loading the empty form.
                metadataActionViewModel.DomainId = domainId;
                metadataActionViewModel.InnerLoad(metadataStructure, rightsCache, MetadataConsultationModes.Portal, MetadataInstanceService, MetadataUrlProvider, UpdateWorkflowService, ValueListChoiceService, NavigationContextManager.ActiveLanguage, domainId);
            }

            // The domain selector gets the same portal-filtered list used to choose the default
            // domain.
            metadataActionViewModel.LoadDomains(domainsAvailable);

            return metadataActionViewModel;
        }
    }
}
