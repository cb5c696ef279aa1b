/*
 * Shows, creates, duplicates, saves and deletes metadata instances in the AdvancedModule area. The
 * GET MetadataInstanceAction checks display and navigation rights, builds the view model through
 * inherited helpers and keeps a breadcrumb list in session. DuplicateMetadata and
 * MetadataInstanceCreate both build a creation model through DefineModelForCreation and render the
 * same shared Razor view. The POST MetadataInstanceAction validates and fills a field value
 * container. It returns a duplicates popin if any are found; otherwise it saves, may link a parent
 * and copy the source's associations, and answers with JSON. Single deletion is handed to the base
 * class, while bulk deletion runs in a background task and returns at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Autofac;
using KellermanSoftware.CompareNetObjects;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using CalreVik.BLL.Core.Collections.Fields;
using CalreVik.BLL.Core.Criteria.Meta;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Meta.Abstractions;
using CalreVik.BLL.Core.Entities.RecycleBin;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Services.Associations.InstanceSearch;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.Meta.Structure;
using CalreVik.BLL.Services.Meta.MetadataInstances;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.Contracts.Constants.Meta;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.BLL.Notification;
using CalreVik.Front.BLL.Security;
using CalreVik.Front.BLL.Session;
using CalreVik.Front.UI.Areas.AdvancedModule.Models;
using CalreVik.Front.UI.Areas.Common.Controllers;
using CalreVik.Front.UI.Areas.Common.Models.Associations;
using CalreVik.Front.UI.Areas.Common.Models.FieldValues;
using CalreVik.Front.UI.Areas.Common.Models.Metadata;
using CalreVik.Front.UI.Models.Shared.Metadata.MetadataInstance;
using CalreVik.Contracts.Constants.Licences;
using CalreVik.Contracts.Constants.RecycleBin;
using UserMetadataRights = CalreVik.Front.BLL.Security.UserMetadataRights;
using NLog;

namespace CalreVik.Front.UI.Areas.AdvancedModule.Controllers
{
    /// <summary>
    /// The area attribute routes every action here under AdvancedModule, and the licence and
    /// feature attributes are applied to the whole class, so they cover each action below.
    /// </summary>
    [Area("AdvancedModule")]
    [LicenceRequirement(LicenceModuleCode.A)]
    [FeatureRequirement("FunctionalityAccess_AdvancedModule")]
    public class MetadataController : MetadataInstanceActionControllerBase
    {
        #region Fields

        /// <summary>
        /// One static NLog logger is shared by all controller instances; it is handed to the base
        /// constructor and also used when copying associations fails.
        /// </summary>
        private static readonly ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

        #endregion

        #region constructors

        /// <summary>
        /// Holds no state of its own: the evaluator, the factory and the static logger all go to
        /// the base class, and every service used below is an inherited member.
        /// </summary>
        public MetadataController(IFieldValueEvaluator fieldValueEvaluator, CalreVik.BLL.Core.Factories.Meta.FieldValueFactory fieldValueFactory) : base(fieldValueEvaluator, fieldValueFactory, Logger)
        {
        }

        #endregion

        #region action
        /// <summary>
        /// The instance display check runs before MetadataTypeId.Value is read, so an instance that
        /// cannot be displayed ends in MetadataNotExist before its type is loaded. The navigation
        /// rights check comes next, then model building, breadcrumb handling and the final view
        /// flags.
        /// </summary>
        [RequireAuthentication]
        public IActionResult MetadataInstanceAction(long id, string portalBreadcrumb, long initialMetadataId, long previousMetadata, bool closeAssociationInstance, long breadCrumbPosition, bool fromDuplication = false, bool forDataMarketplace = false, bool fromUserFavorites = false)
        {
            // Rights are read once and reused for the evaluator context, both checks, CreateModel
            // and the history flag.
            var navigationRights = ActiveUserRightsProvider.GetNavigationRights();
            // The shared evaluator gets the advanced module mode, these rights and the current
            // user before any model is built in this request.
            FieldValueEvaluator.SetContext(MetadataConsultationModes.AdvancedModule, new CalreVik.BLL.Services.Security.UserRights(navigationRights), NavigationContextManager.User);

            var metadataInstance = MetadataInstanceService.GetById(id, true, true);

            if (!CheckMetadataCanBeDisplayed(metadataInstance, navigationRights))
            {
                return MetadataNotExist(id);
            }

            // Value throws InvalidOperationException if the instance has no type id, so this
            // relies on every displayable instance carrying one.
            var metadataType = MetadataTypeService.GetById(metadataInstance.MetadataTypeId.Value, true);

            // On a failed navigation check the user is sent through RedirectAfterErrorRight and no
            // model is built.
            if (!CheckNavigationRights(navigationRights, metadataInstance, true, out UserMetadataRights.CheckNavigationRightAccessResultEnum checkResult))
            {
                return RedirectAfterErrorRight(id, CalreVikEntitiesEnum.MetadataInstance);
            }

            // When no instance is found for initialMetadataId (for example a request without it,
            // where it binds to 0 and GetById returns null), the portal menu service supplies the
            // related instance instead.
            var initialInstanceMetadata = MetadataInstanceService.GetById(initialMetadataId, true) ??
                                          PortalMenuService.GetRelatedMetadataInPortal(metadataInstance);

            var model = CreateModel(metadataInstance, metadataType, navigationRights, metadataConsultationMode: MetadataConsultationModes.AdvancedModule, userInfos: NavigationContextManager.User, initialMetadataInstance: initialInstanceMetadata, forMarketplace: forDataMarketplace, fromUserFavorites: fromUserFavorites);
            // Must follow CreateModel, because the breadcrumb entries read MainLabel, Id,
            // MetadataUrl and MetadataTypeIconPath from the built model.
            SetAdvancedModuleBreadcrumb(previousMetadata, model, closeAssociationInstance, breadCrumbPosition);

            // History is allowed only if the user has the ShowHistory feature in the model's
            // domain; DomainId.Value throws if the model has no domain.
            model.Rights.AllowHistory = UserHasAccessToApplicationFeature("FunctionalityAccess_ShowHistory", new List<long> { model.DomainId.Value }, navigationRights);
            // The menu key is resolved in two steps: the metadata type's menu link gives a menu
            // id, and that menu's internal name becomes the key.
            var menu = MetadataTypeMenuService.GetByMetadataTypeId(metadataType.Id.Value);
            model.MenuKey = MenuService.GetById(menu.MenuId).InternalName;
            // The query values are passed straight through to the view so later navigation can
            // keep the original breadcrumb and starting instance.
            model.InitialMetadataBreadcrumb = portalBreadcrumb;
            model.InitialMetadataId = initialMetadataId;
            model.DisplayFromDuplication = fromDuplication;

            // These labels name the area, controller and action the shared view posts back to.
            model.AreaLabel = "AdvancedModule";
            model.ControllerLabel = "Metadata";
            model.ActionLabel = "MetadataInstanceAction";
            model.DisplayingHelp = true;
            model.DisplayingUserProfileButton = true;
            model.ActiveActionTracking = true;
            // The tracking context depends only on the flag: forDataMarketplace true gives "Data
            // Marketplace", anything else "Advanced Module".
            var actionTrackingContext = forDataMarketplace ? "Data Marketplace" : "Advanced Module";
            model.ActionTrackingContext = actionTrackingContext;
            model.MetadataIdActionTracking = id;


            // The view lives in the Common area and is shared with creation and duplication.
            return View("~/Areas/Common/Views/Metadata/MetadataInstanceAction.cshtml", model);
        }

        [HttpPost]
        public IActionResult DuplicateMetadata(long metadataId)
        {
            // Clearing ModelState stops values posted with this request from taking precedence
            // over the model's values when the view renders its inputs.
            ModelState.Clear();
            var navigationRights = ActiveUserRightsProvider.GetNavigationRights();

            // This local evaluator, resolved through GetService, hides the inherited property of
            // the same name for the rest of this method, so SetContext and the loading below use
            // it.
            var FieldValueEvaluator = GetService<IFieldValueEvaluator>();
            FieldValueEvaluator.SetContext(MetadataConsultationModes.AdvancedModule, new CalreVik.BLL.Services.Security.UserRights(navigationRights), NavigationContextManager.User);

            var metadataInstance = MetadataInstanceService.GetById(metadataId);
            var metadataType = metadataInstance.MetadataType;

            // Duplicating is allowed only when the source's metadata type is in the user's current
            // type rights; otherwise the rights error redirect is returned.
            if (!navigationRights.CurrentMetadataTypeRights.Contains(metadataInstance.MetadataTypeId.Value))
            {
                return RedirectAfterErrorRight(metadataId, CalreVikEntitiesEnum.MetadataInstance);
            }

            var activeRoleIds = NavigationContextManager.ActiveRoleIdsForCurrentDomain.ToList();
            // The structure keeps only visible fields and visible categories for the user's active
            // roles in the current domain, and it limits which source values are loaded into the
            // copy.
            var metadataStructure = MetadataStructureWithRightsService.GetMetadataStructureForRights(new MetadataStructureParameters(metadataType, true, FieldVisibilityFilter.ShowOnlyVisible, CategoryVisibilityFilter.ShowOnlyVisible), activeRoleIds);

            // The copy is built in the source instance's domain, not the active one; Value throws
            // if the source has no domain.
            var domainId = metadataInstance.GetDomainId().Value;
            // With fromCreate false no ancestry check runs, so the base model is built with
            // isMetadataTypeInContext false.
            MetadataInstanceActionViewModel model = DefineModelForCreation(
                FieldValueEvaluator,
                metadataType,
                domainId,
                fromCreate: false);

            // ToDuplicate and InitialMetadataId travel with the form so the POST save knows it is
            // a duplicate and which instance to copy associations from.
            model.ToDuplicate = true;
            model.InitialMetadataId = metadataId;
            // The creation model's field values are replaced with a fresh container filled from
            // the source instance.
            model.FieldValuesInfos = new FieldValuesInfoViewModel();
            model.FieldValuesInfos.Load(metadataInstance, metadataStructure, TranslationContext, FieldValueEvaluator, navigationRights, NavigationContextManager, MetadataInstanceService, MetadataUrlProvider, UpdateWorkflowService, MetadataInstanceHierarchyService, WorkflowEngine, ValueListChoiceService, domainId: domainId);

            ApplyCopyInNameForDuplicate(ref model);

            // Association copying starts off; the POST copies them only if this flag comes back
            // true.
            model.AssociationsShouldBeDuplicate = false;
            return View("~/Areas/Common/Views/Metadata/MetadataInstanceAction.cshtml", model);
        }

        /// <summary>
        /// Walks the categories in order and changes only the first field whose internal name is
        /// "Name" with data type "String", returning right after it. The old string value fills {0}
        /// of the translated nameDuplicateLabel format, so a format such as "{0} (copy)" turns
        /// "Sales" into "Sales (copy)". Value and StringValue are both set so both carry the new
        /// name. With no such field the model is left unchanged.
        /// </summary>
        private void ApplyCopyInNameForDuplicate(ref MetadataInstanceActionViewModel model)
        {
            foreach (var category in model.FieldValuesInfos.FieldCategories)
            {
                foreach (var f in category.FieldsAndValues)
                {
                    string dataTypeInternalName = f.Field.DataType.InternalName;
                    if(f.Field.InternalName == "Name" && dataTypeInternalName == "String")
                    {
                        string updatedValue = string.Format(UITranslationProvider.GetLabel("UI.AdvancedModule.MetadataInstanceAction", "nameDuplicateLabel"), f.FieldValue.StringValue);
                        f.FieldValue.Value = updatedValue;
                        f.FieldValue.StringValue = updatedValue;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Builds the creation model through the base class, then adds the advanced module view
        /// flags, the menu key and an empty association block. Only when fromCreate is true does it
        /// check whether the type has an ancestry the user can reach. DuplicateMetadata passes
        /// false and MetadataInstanceCreate passes true.
        /// </summary>
        private MetadataInstanceActionViewModel DefineModelForCreation(
            IFieldValueEvaluator fieldValueEvaluator,
            MetadataType metadataType,
            long domainId,
            bool fromCreate = false)
        {
            var isMetadataTypeInContext = false;
            if (fromCreate)
            {
                var navigationRights = ActiveUserRightsProvider.GetNavigationRights();
                // The domain is widened to every domain sharing a domain group with it, and the
                // ancestry check runs over that whole set.
                List<long> allDomainsFromDomainGroups = DomainInDomainGroupService.GetAllDomainsAcrossDomainGroups(domainId);

                isMetadataTypeInContext = MetadataTypeHierarchyService.CheckMetadataAncestryWithRights(metadataType, allDomainsFromDomainGroups, navigationRights, NavigationContextManager);
            }

            var model = base.DefineGenericModelForCreation(
                fieldValueEvaluator,
                metadataType,
                MetadataConsultationModes.AdvancedModule,
                domainId,
                isMetadataTypeInContext);


            model.AreaLabel = "AdvancedModule";
            model.ControllerLabel = "Metadata";
            // Unlike the GET display action, the action label here is MetadataInstanceCreate.
            model.ActionLabel = "MetadataInstanceCreate";
            model.DisplayingHelp = true;
            model.DisplayingUserProfileButton = true;
            model.ActiveActionTracking = true;
            model.ActionTrackingContext = "Advanced Module";


            // GetValueOrThrow fails at once if the type has no id, rather than passing a null on
            // to the menu lookup.
            var menu = MetadataTypeMenuService.GetByMetadataTypeId(metadataType.Id.GetValueOrThrow());
            model.MenuKey = MenuService.GetById(menu.MenuId).InternalName;

            // The association block starts with initial instance and link termination set to 0;
            // AssociationAncestryCreate fills in the real ids after the instance is saved.
            model.AssociationInstanceViewModel = new AssociationInstanceActionViewModel(ContextAccessor)
            {
                InitialMetadataInstanceId = 0,
                MetadataTypeId = model.MetadataTypeId.Value,
                LinkTerminationId = 0
            };

            return model;
        }

        /// <summary>
        /// The cases are exclusive and checked in this order: a breadcrumb click
        /// (breadCrumbPosition not 0), closing an association instance, arriving through the
        /// association block (previousMetadata not 0), and otherwise a fresh entry. The list is
        /// kept in session under AdvancedModuleBreadcrumb. The first two cases save and return
        /// early; the others fall through to the save at the end.
        /// </summary>
        private void SetAdvancedModuleBreadcrumb(long previousMetadata, MetadataInstanceActionViewModel metadataInstanceModel, bool closeAssociationInstance, long breadCrumbPosition)
        {
            // The comparer is used only in the association block branch, to compare the last
            // stored element with the current one.
            var comparator = new CompareLogic();
            if (breadCrumbPosition != 0) //The user clicked on an element of the breadcrumb : all the other breadcrumb element must be removed
            {
                metadataInstanceModel.BreadCrumbElementViewModel = ContextAccessor.GetElementInSession<List<BreadCrumbElementViewModel>>(SessionKeys.AdvancedModuleBreadcrumb);
                // Keeps elements up to and including the clicked position: position 2 keeps
                // indexes 0, 1 and 2 and drops the rest.
                metadataInstanceModel.BreadCrumbElementViewModel = metadataInstanceModel.BreadCrumbElementViewModel.Take((int)breadCrumbPosition + 1).ToList();
                ContextAccessor.SetElementInSession(SessionKeys.AdvancedModuleBreadcrumb, metadataInstanceModel.BreadCrumbElementViewModel);
                return;
            }
            else if (closeAssociationInstance)
            {
                metadataInstanceModel.BreadCrumbElementViewModel = ContextAccessor.GetElementInSession<List<BreadCrumbElementViewModel>>(SessionKeys.AdvancedModuleBreadcrumb);
                // The last element of the stored list is the one removed; with an empty list the
                // method returns without writing to session.
                var secondToLastBreadCrumbElementViewModel = metadataInstanceModel.BreadCrumbElementViewModel.LastOrDefault();
                if (secondToLastBreadCrumbElementViewModel == null)
                {
                    return;
                }
                metadataInstanceModel.BreadCrumbElementViewModel.Remove(secondToLastBreadCrumbElementViewModel);
                ContextAccessor.SetElementInSession(SessionKeys.AdvancedModuleBreadcrumb, metadataInstanceModel.BreadCrumbElementViewModel);
                return;
            }
            else if (previousMetadata != 0) //The user has used the association block
            {
                // If no breadcrumb is stored yet, the model's own list is left as it is and saved
                // unchanged at the end.
                if (ContextAccessor.KeyExistsInSession(SessionKeys.AdvancedModuleBreadcrumb))
                {
                    metadataInstanceModel.BreadCrumbElementViewModel = ContextAccessor.GetElementInSession<List<BreadCrumbElementViewModel>>(SessionKeys.AdvancedModuleBreadcrumb);
                    if (metadataInstanceModel.BreadCrumbElementViewModel.Any())
                        //The breadcrumb has been sotred in session : The metadata instance is added to it
                    {
                        // Breadcrumb has been sotred in session
                        //The metadata instance is added to it
                        var lastBreadCrumbItem = metadataInstanceModel.BreadCrumbElementViewModel.Last();
                        // This element is built only to compare with the last stored one; the
                        // element actually added is a new object with the same values.
                        var currentBreadCrumbItem = new BreadCrumbElementViewModel
                        {
                            ElementMainLabel = metadataInstanceModel.MainLabel,
                            ElementId = metadataInstanceModel.Id.Value,
                            ElementUrl = metadataInstanceModel.MetadataUrl,
                            IconPath = metadataInstanceModel.MetadataTypeIconPath.Replace("\\", "/"),
                            ElementType = "MetadataType"
                        };
                        var comparaisonResult = comparator.Compare(lastBreadCrumbItem, currentBreadCrumbItem);
                        // An element is added only when the two differ and their ElementIds differ
                        // too, so reopening the instance already at the end (for example ElementId
                        // 42 again with a changed label) adds nothing.
                        if (!comparaisonResult.AreEqual && lastBreadCrumbItem.ElementId != currentBreadCrumbItem.ElementId)
                        {
                            metadataInstanceModel.BreadCrumbElementViewModel.Add(new BreadCrumbElementViewModel
                            {
                                ElementMainLabel = metadataInstanceModel.MainLabel,
                                ElementId = metadataInstanceModel.Id.Value,
                                ElementUrl = metadataInstanceModel.MetadataUrl,
                                IconPath = metadataInstanceModel.MetadataTypeIconPath.Replace("\\", "/"),
                                ElementType = "MetadataType"
                            });
                        }
                    }
                    else
                    {
                        // An empty stored list simply receives the current instance as its only
                        // element.
                        metadataInstanceModel.BreadCrumbElementViewModel.Add(new BreadCrumbElementViewModel
                        {
                            ElementMainLabel = metadataInstanceModel.MainLabel,
                            ElementId = metadataInstanceModel.Id.Value,
                            ElementUrl = metadataInstanceModel.MetadataUrl,
                            IconPath = metadataInstanceModel.MetadataTypeIconPath.Replace("\\", "/"),
                            ElementType = "MetadataType"
                        });

                    }
                }
            }
            else //New instance : a new element is added in the breadcrumb but the old one must not be removed
            {
                // This branch is reached only with previousMetadata equal to 0, so the list
                // element is added each time. It links back to the type's grid, and its label is
                // the translated listOfSentence text followed by the type label.
                if (previousMetadata == 0)
                    metadataInstanceModel.BreadCrumbElementViewModel.Add(new BreadCrumbElementViewModel
                    {
                        ElementMainLabel = UITranslationProvider.GetLabel("Generic.Labels", "listOfSentence") + metadataInstanceModel.MetadataTypeLabel,
                        ElementId = metadataInstanceModel.Id.Value,
                        ElementUrl = Url.Action("ShowTypeServer", "MetadataGrid", new { area = "AdvancedModule", id = metadataInstanceModel.MetadataTypeId }),
                        IconPath = metadataInstanceModel.MetadataTypeIconPath.Replace("\\", "/"),
                        ElementType = "MetadataList"
                    });

                // After the grid entry, the instance itself is appended, so a fresh visit adds two
                // elements to the model's list.
                metadataInstanceModel.BreadCrumbElementViewModel.Add(new BreadCrumbElementViewModel
                {
                    ElementMainLabel = metadataInstanceModel.MainLabel,
                    ElementId = metadataInstanceModel.Id.Value,
                    ElementUrl = metadataInstanceModel.MetadataUrl,
                    IconPath = metadataInstanceModel.MetadataTypeIconPath.Replace("\\", "/"),
                    ElementType = "MetadataType"
                });
            }
            // Saves the list for the two cases that did not return early, including the unchanged
            // list when no session key existed.
            ContextAccessor.SetElementInSession(SessionKeys.AdvancedModuleBreadcrumb, metadataInstanceModel.BreadCrumbElementViewModel);
        }

        [HttpPost]
        public IActionResult MetadataInstanceAction(MetadataInstanceActionViewModel metadataInstanceModel)
        {
            // Notifications from the save, the result and any association copy are gathered here
            // and returned in the JSON.
            var notifications = new List<UserNotification>();

            var navigationRights = ActiveUserRightsProvider.GetNavigationRights();
            var metadataType = MetadataTypeService.GetById(metadataInstanceModel.MetadataTypeId.Value);

            //Get the MetadataStructure
            var activeRoleIds = NavigationContextManager.ActiveRoleIdsForCurrentDomain.ToList();
            // Unlike DuplicateMetadata, the structure is built from just the type and true, with
            // no visibility filters passed.
            var metadataStructure = MetadataStructureWithRightsService.GetMetadataStructureForRights(new MetadataStructureParameters(metadataType, true), activeRoleIds);

            // The model receives these services before PrepareModelForSave and the validation
            // check below.
            metadataInstanceModel.LoadServices(MetadataTypeManagementService, TaskRightService, DataQualityRightService, DataQualityService, UserSecurityService);
            PrepareModelForSave(metadataInstanceModel, metadataStructure, activeRoleIds, navigationRights);
            // The duplicate flag posted back from DuplicateMetadata is copied before any view can
            // be returned, including the invalid form view.
            metadataInstanceModel.DisplayFromDuplication = metadataInstanceModel.ToDuplicate;

            var menu = MetadataTypeMenuService.GetByMetadataTypeId(metadataType.Id.GetValueOrThrow());
            metadataInstanceModel.MenuKey = MenuService.GetById(menu.MenuId).InternalName;

            // An invalid form goes to RedirectInvalidForm with the structure and rights, and
            // nothing is saved.
            var checkFormValid = CheckValidationForm(metadataInstanceModel);
            if (!checkFormValid)
            {
                return RedirectInvalidForm(metadataInstanceModel, metadataStructure, navigationRights);
            }

            //Create the formContainer.
            var fieldValueContainer = InitializeFieldValueContainer(metadataInstanceModel, metadataType);

            //Each fields are added to the container
            //And the container is save throughout the ManagementService        
            SetFieldValueCollection(metadataInstanceModel,
                                    metadataType,
                                    fieldValueContainer,
                                    UserNotificationManager,
                                    FieldValueTransformation,
                                    TagTransformationManager);

            // The URL provider is given the redirection mode and the user's portal and advanced
            // module access before SearchDuplicates and GenericSave receive it.
            MetadataUrlProvider.SetContext(metadataInstanceModel.RedirectionMode, navigationRights.HavePortalAccess, navigationRights.HaveAdvancedModuleAccess);

            //--Check for duplicates
            long? associationInstanceFromDuplication = null;
            // Only the first id of the comma separated grid selection is used: "15,27" gives 15.
            // long.Parse throws FormatException if that part is not a number.
            if (!string.IsNullOrEmpty(metadataInstanceModel.AssociationInstanceViewModel?.SelectedMetadataInstancesInGrid))
            {
                var initialMetadataInstanceStringId = metadataInstanceModel.AssociationInstanceViewModel.SelectedMetadataInstancesInGrid.Split(',').FirstOrDefault();
                associationInstanceFromDuplication = long.Parse(initialMetadataInstanceStringId);
            }

            var model = SearchDuplicates(metadataInstanceModel, fieldValueContainer, MetadataUrlProvider, metadataInstanceModel.ConsultationMode, associationInstanceFromDuplication);
            // When duplicates are found, the popin partial is returned as HTML instead of the JSON
            // result, and the instance is not saved.
            if (model.Duplicates.Any())
            {
                return PartialView("~/Areas/Common/Views/Metadata/_DuplicatesMetadataListPopinContent.cshtml", model);
            }

            //Call to the management service to save the FieldValueContainer
            var resultManagementService = GenericSave(metadataInstanceModel, metadataType, fieldValueContainer, out List<UserNotification> notificationFromInstanceSave);
            notifications.AddRange(notificationFromInstanceSave);
            // The parent association is attempted only when the save produced an instance id.
            if (resultManagementService.MetadataInstanceId.HasValue)
            {
                AssociationAncestryCreate(metadataInstanceModel, resultManagementService);
            }

            var msgResult = resultManagementService.Result.GetDescription();
            // Only AddSuccess and UpdateSuccess count as success; every other result gives an
            // "error" notification carrying the result's description text.
            var successState = resultManagementService.Result == MetadataInstanceResultEnum.AddSuccess || resultManagementService.Result == MetadataInstanceResultEnum.UpdateSuccess;
            // The evaluator context is set again before the saved instance's name is rendered for
            // the notification.
            FieldValueEvaluator.SetContext(MetadataConsultationModes.AdvancedModule, new CalreVik.BLL.Services.Security.UserRights(navigationRights), NavigationContextManager.User);
            notifications.Add(new UserNotification(successState ? "success" : "error", msgResult, FieldValueEvaluator.GetFieldValueForString(resultManagementService.MetadataInstanceName, CalreVik.BLL.Services.Abstractions.TagTransformationManager.DataUsageEnum.ForRendering)));

            // Associations are copied only for a duplicate whose form asked for it and whose save
            // was an add. A failure is logged and reported as an error notification, but the saved
            // instance stays saved.
            if (metadataInstanceModel.ToDuplicate && metadataInstanceModel.AssociationsShouldBeDuplicate && resultManagementService.Result == MetadataInstanceResultEnum.AddSuccess)
            {
                try
                {
                    DuplicateAssociation(metadataInstanceModel.InitialMetadataId.Value, resultManagementService.MetadataInstance);
                    var successDuplicateAssociation = new UserNotification("success", UITranslationProvider.GetLabel("Generic.Notifications", "successDuplicateAssociation"));
                    notifications.Add(successDuplicateAssociation);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "Error during duplication associations");
                    var errorDuplicateAssociation = new UserNotification("error", UITranslationProvider.GetLabel("Generic.Notifications", "errorDuplicateAssociation"));
                    notifications.Add(errorDuplicateAssociation);
                }
            }

            // The next URL reopens the saved instance. After an add, initialMetadataId is 0;
            // otherwise it is the posted instance id, so updating instance 7 gives
            // initialMetadataId 7.
            return new JsonResult(new
            {
                NextUrl = Url.Action("MetadataInstanceAction", "Metadata", new
                {
                    area = "AdvancedModule",
                    id = resultManagementService.MetadataInstanceId,
                    initialMetadataId = resultManagementService.Result == MetadataInstanceResultEnum.AddSuccess ? 0 : metadataInstanceModel.Id,
                    fromDuplication = metadataInstanceModel.ToDuplicate
                }),
                Notifications = notifications
            });
        }

        /// <summary>
        /// Copies the source's associations to the duplicate. It searches every association of the
        /// source except those with "Parent" link terminations, skips data quality associations,
        /// and finds the partner instance of each one. A new association is created only when
        /// duplicate and partner are not already linked by that definition; its field values are
        /// copied over, and all new associations are saved together at the end.
        /// </summary>
        private void DuplicateAssociation(long initialMetadataId, MetadataInstance metadataInstanceDuplicate)
        {
            var initialMetadataInstance = MetadataInstanceService.GetById(initialMetadataId);
            var criteria = new AssociationInstanceSearchCriteria()
            {
                MetadataInstances = initialMetadataInstance.SingleItemAsList(),
                AssociationLinkTerminations = AssociationLinkTerminationService.GetAll().Where(alt => !alt.Is("Parent"))
            };

            IList<AssociationInstance> associationInstancesForInitialMetadata = AssociationInstanceSearchService.GetAllForCriteria(criteria);
            var duplicatedAssociationInstances = new List<AssociationInstance>();
            foreach (var associationInstance in associationInstancesForInitialMetadata)
            {
                if (associationInstance.AssociationDefinition.IsDataQuality)
                    continue;

                // The partner is the first element not pointing at the source; an association
                // whose elements all point at the source yields null and is skipped.
                var associationInstanceElement = associationInstance.InstanceElements.Where(ie => ie.MetadataId != initialMetadataId).FirstOrDefault();
                if (associationInstanceElement != null)
                {
                    var metadataInstanceAssociation = MetadataInstanceService.GetById(associationInstanceElement.MetadataId.Value);
                    // The existence check uses the same definition with the duplicate and the
                    // partner, so running the copy twice does not create the link twice.
                    var associationInstanceExists = AssociationInstanceSearchService.FindSingleAssociationInstance(associationInstance.AssociationDefinition, new List<MetadataInstance> { metadataInstanceDuplicate, metadataInstanceAssociation });
                    if (associationInstanceExists == null)
                    {
                        // The partner id goes first and the duplicate id second, with the partner
                        // element's link termination, so the partner keeps its role in the new
                        // association.
                        var duplicatedAssociationInstance = AssociationInstanceManagementService.CreateNewAssociation(associationInstanceElement.MetadataId, metadataInstanceDuplicate.Id, associationInstance.AssociationDefinition, associationInstanceElement.ElementDefinition.AssociationLinkTerminationId);
                        foreach (var fieldValue in associationInstance.FieldValues.GetList())
                        {
                            // Each value is recreated through the factory against the new
                            // association's definition and added under the acting user's id.
                            // GetValueOrThrow fails with the given message if no user id is known.
                            var newFieldValue = FieldValueFactory.Create(duplicatedAssociationInstance.AssociationDefinition, fieldValue.Field, fieldValue.Value);
                            duplicatedAssociationInstance.FieldValues.AddOrUpdate(
                                newFieldValue,
                                NavigationContextManager.UserId.GetValueOrThrow("Unable to resolve acting user id")
                            );
                        }
                        duplicatedAssociationInstances.Add(duplicatedAssociationInstance);
                    }
                }
            }

            // One SaveList call persists everything built in the loop; if nothing qualified, the
            // list passed is empty.
            AssociationInstanceManagementService.SaveList(duplicatedAssociationInstances, NavigationContextManager.UserId);
        }
        #endregion

        #region Create

        /// <summary>
        /// Creates a parent association for the saved instance when both an ancestry selection and
        /// a grid selection were posted. The first id in the ancestry string picks a node of the
        /// type's parent hierarchy as seen with the user's rights. That node's definition, the new
        /// instance and the "Parent" link termination are written into the association view model,
        /// which another controller then processes.
        /// </summary>
        private void AssociationAncestryCreate(MetadataInstanceActionViewModel metadataInstanceModel, MetadataInstanceResult resultManagementService)
        {
            if (!string.IsNullOrEmpty(metadataInstanceModel.MetadataTypeAncestrySelected) && !string.IsNullOrEmpty(metadataInstanceModel.AssociationInstanceViewModel.SelectedMetadataInstancesInGrid))
            {
                var navigationRights = ActiveUserRightsProvider.GetNavigationRights();
                var metadataType = MetadataTypeService.GetById(metadataInstanceModel.MetadataTypeId.Value);
                var metadataInstance = MetadataInstanceService.GetById(resultManagementService.MetadataInstanceId.Value);
                var domainId = metadataInstance.GetDomainId().Value;
                List<long> allDomainsFromDomainGroups = DomainInDomainGroupService.GetAllDomainsAcrossDomainGroups(domainId);
                var metadataTypeHierarchy = MetadataTypeHierarchyService.GetParentAncestryWithRights(metadataType, allDomainsFromDomainGroups, navigationRights, NavigationContextManager);

                // The selection is split on '-' and only its first part is parsed: "12-34" gives
                // type id 12. A non-numeric first part makes the method do nothing.
                var firstAncestry = metadataInstanceModel.MetadataTypeAncestrySelected.Split('-').First();
                if (long.TryParse(firstAncestry, out long metadataTypeIdSelected))
                {
                    // If the selected type is not among the nodes the user can see, no association
                    // is created.
                    var selectedMetadataTypeHierarchy = metadataTypeHierarchy.Nodes.Where(n => n.MetadataType.Id == metadataTypeIdSelected).FirstOrDefault();

                    if (selectedMetadataTypeHierarchy != null)
                    {
                        var associationLinkTermination = AssociationLinkTerminationService.GetByName("Parent");

                        metadataInstanceModel.AssociationInstanceViewModel.AssociationDefinitionId = selectedMetadataTypeHierarchy.AssociationDefinition.Id;
                        metadataInstanceModel.AssociationInstanceViewModel.InitialMetadataInstanceId = resultManagementService.MetadataInstanceId.Value;
                        metadataInstanceModel.AssociationInstanceViewModel.LinkTerminationId = associationLinkTermination.Id.Value;

                        // The association controller is built by hand from this controller's
                        // services and given the same ControllerContext, so it works on the
                        // current request and user.
                        var associationController = new AssociationController(
                                AssociationDefinitionSearchService,
                                AssociationInstanceSearchService,
                                MetadataStructureWithRightsService,
                                MetadataTypeService,
                                MetadataInstanceService,
                                AssociationDefinitionService,
                                AssociationInstanceManagementService,
                                MetadataInstanceSearchService,
                                AssociationDefinitionStructureService,
                                MetadataTypeMenuService,
                                AssociationInstanceService,
                                MenuService,
                                FieldService,
                                UserService,
                                FieldValueFactory,
                                FieldValueEvaluator,
                                AssociationLinkTerminationService,
                                MetadataTypeHierarchyService,
                                DomainService,
                                AssociationVisibilityService,
                                MetadataFileAttachmentUpdateService,
                                FieldRightsService,
                                UncrossedTableUpdateService,
                                RoleService,
                                AssociationLinkTypeService,
                                AssociationInstanceElementService,
                                WorkflowEngine,
                                MetadataUrlProvider,
                                UpdateWorkflowService,
                                LanguageService)
                        { ControllerContext = this.ControllerContext };

                        // The association view model filled above is handed over, and the action's
                        // return value is not used.
                        associationController.AssociationInstanceActionFromModel(metadataInstanceModel.AssociationInstanceViewModel, true);
                    }
                }
            }
        }
        #endregion

        #region method
        /// <summary>
        /// The type id is checked against the user's current type rights before the type is loaded.
        /// An unknown type sends the user to Home/Index. The model is built in the active domain
        /// with fromCreate true, so the ancestry check runs.
        /// </summary>
        [RequireAuthentication]
        public IActionResult MetadataInstanceCreate(long id)
        {
            var navigationRights = ActiveUserRightsProvider.GetNavigationRights();

            // As in DuplicateMetadata, this local evaluator hides the inherited property within
            // this method.
            var FieldValueEvaluator = GetService<IFieldValueEvaluator>();
            FieldValueEvaluator.SetContext(MetadataConsultationModes.AdvancedModule, new CalreVik.BLL.Services.Security.UserRights(navigationRights), NavigationContextManager.User);

            if (!navigationRights.CurrentMetadataTypeRights.Contains(id))
            {
                return RedirectAfterErrorRight(id, CalreVikEntitiesEnum.MetadataInstance);
            }

            MetadataType metadataType = MetadataTypeService.GetById(id);
            if (metadataType == null)
            {
                return RedirectToAction("Index", "Home");
            }

            MetadataInstanceActionViewModel model = DefineModelForCreation(
                FieldValueEvaluator,
                metadataType,
                NavigationContextManager.ActiveDomain.Id.Value,
                fromCreate: true);

            return View("~/Areas/Common/Views/Metadata/MetadataInstanceAction.cshtml", model);
        }
        #endregion

        #region Delete
        /// <summary>
        /// Deletion itself is done by the inherited MetadataInstanceActionDelete. The "in progress"
        /// notification is registered with the notification manager rather than returned, and the
        /// JSON only carries the grid URL for the instance's type, read from the instance loaded
        /// before deletion.
        /// </summary>
        public JsonResult MetadataInstanceDelete(long metadataId, bool deleteDescendants)
        {
            var metadataInstance = MetadataInstanceService.GetById(metadataId);

            MetadataInstanceActionDelete(metadataInstance, deleteDescendants);

            var key = deleteDescendants ? "advancedModuleMetadataInstanceDeleteWithDescendingInProgress" : "advancedModuleMetadataInstanceDeleteInProgress";
            var txt = UITranslationProvider.GetLabel("Generic.Notifications", key);
            var notification = new UserNotification("success", txt, string.Empty);
            UserNotificationManager.RegisterNotification(notification);

            return Json(new
            {
                NextURL = Url.Action("ShowTypeServer", "MetadataGrid", new
                {
                    area = "AdvancedModule",
                    id = metadataInstance.MetadataTypeId
                })
            });
        }

        /// <summary>
        /// Starts deleting the selected instances, optionally with their descendants, in a
        /// background task and replies at once. The first selected instance's type supplies the
        /// cascade criteria and the portal refresh flag for the whole batch. An empty selection
        /// makes FirstOrDefault return 0 for the lookup.
        /// </summary>
        public IActionResult MetadataInstancesDelete(List<long> selectedItems, bool deleteDescendants)
        {
            var notifications = new List<UserNotification>();
            var metadataFirstInstance = MetadataInstanceService.GetById(selectedItems.FirstOrDefault());
            var metadataType = metadataFirstInstance.MetadataType;
            var criteria = MetadataInstanceCascadeDeletionService.GetHierarchyCriteriaForCascadeDeletion(metadataType);
            // Rights are loaded into the criteria during the request, before the background task
            // reads them.
            criteria.LoadRightsForAdvancedAnalysis(NavigationContextManager, ActiveUserRightsProvider.GetNavigationRights());

            // The user and both management services are copied into locals, and the background
            // lambda works with these references.
            var triggerUser = NavigationContextManager.User;
            var deletionManagementService = DeletionManagementService;
            var metadataInstanceManagementService = MetadataInstanceManagementService;

            // The task is not awaited: the JSON below is returned before deletion finishes, and
            // errors inside the task do not reach this action.
            Task.Run(() =>
            {
                // The instances are loaded again from the database inside the task.
                var metadataInstances = MetadataInstanceService.GetByIdsFromDataBase(selectedItems);
                var alreadyDeletedMetadataIds = new List<long>();
                // Parallel.ForEach writes to this map from several threads, hence the concurrent
                // dictionary, keyed by each selected instance's id.
                var metadataInstancesWithDescendingToDelete = new System.Collections.Concurrent.ConcurrentDictionary<long, List<MetadataInstance>>();

                Parallel.ForEach(metadataInstances, metadataInstance =>
                {
                    if (deleteDescendants)
                    {
                        // A hierarchy service is resolved from the container in each parallel
                        // iteration rather than reused from the controller.
                        var metadataInstanceHierarchyService = DependencyLocator.Container.Resolve<CalreVik.BLL.Services.Meta.InstanceSearch.Hierarchy.IMetadataInstanceHierarchyService>();
                        var instancesToDelete = metadataInstanceHierarchyService.GetTopDownMetadataInstances(criteria, metadataInstance);
                        // If the top-down search returns nothing, that selected instance gets no
                        // entry and is not deleted.
                        if (instancesToDelete.Any())
                        {
                            metadataInstancesWithDescendingToDelete.TryAdd(metadataInstance.Id.Value, instancesToDelete);
                        }
                    }
                    else
                    {
                        metadataInstancesWithDescendingToDelete.TryAdd(metadataInstance.Id.Value, new List<MetadataInstance> { metadataInstance });
                    }
                });


                // Groups are deleted one after another, so the plain list of deleted ids is
                // touched by one thread only. If B is a descendant of selected A, whichever group
                // comes first deletes B and the other group filters it out. A group left empty by
                // this filtering is skipped. The dictionary's enumeration order is not specified.
                foreach (var metadataWithDescendant in metadataInstancesWithDescendingToDelete)
                {
                    var instancesToDelete = metadataWithDescendant.Value
                                                 .Where(m => !alreadyDeletedMetadataIds.Contains(m.Id.Value))
                                                 .ToList();
                    if (instancesToDelete.Any())
                    {
                        // Each group gets its own manual deletion record, passed to the logical
                        // delete.
                        var deletion = deletionManagementService.GenerateDeletion(DeleteTypeKeys.Manual);
                        metadataInstanceManagementService.LogicalDelete(instancesToDelete.ToList(),
                                                                        triggerUser.Id,
                                                                        DeleteTypeKeys.Manual,
                                                                        deletion: deletion);
                        alreadyDeletedMetadataIds.AddRange(instancesToDelete.Select(m => m.Id.Value));
                    }
                }
            });

            // Unlike single deletion, this notification is returned in the JSON instead of being
            // registered.
            var key = deleteDescendants ? "metadataInstancesDeleteWithDescendingInProgress" : "metadataInstancesDeleteInProgress";
            var txt = UITranslationProvider.GetLabel("Generic.Notifications", key);
            var notification = new UserNotification("success", txt, string.Empty);
            notifications.Add(notification);

            // requirePortalRefresh follows the first instance's type ShowInPortalMenu flag.
            return Json(
                new
                {
                    notifications,
                    requirePortalRefresh = metadataType.ShowInPortalMenu
                }
            );
        }
        #endregion
    }
}
