/*
 * Serves the advanced module's metadata instance pages: it shows one instance read-only, builds
 * empty and duplicated creation forms, saves posted forms, and deletes one or many instances. The
 * read path checks rights, builds the shared view model, and updates a breadcrumb trail kept in
 * session. The save path prepares and validates the posted model, persists the field values, then
 * adds a parent association, registers user notifications, and may copy the source's associations
 * before redirecting back to the read path. The field value evaluator's context must be set before
 * models are built or values are formatted. Session state (breadcrumb trail, portal menu) is read
 * and rewritten across requests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using KellermanSoftware.CompareNetObjects;
using Kendo.Mvc.Extensions;
using CalreVik.BLL.Core.Collections;
using CalreVik.BLL.Core.Collections.Fields;
using CalreVik.BLL.Core.Criteria.Meta;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Factories.Meta;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Services.Associations.InstanceSearch;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.Meta.InstanceSearch.Hierarchy;
using CalreVik.BLL.Services.Meta.MetadataInstances;
using CalreVik.BLL.Services.Meta.Structure;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.Security;
using CalreVik.Contracts.Constants.Licences;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Helpers;
using CalreVik.Front.BLL.Session;
using CalreVik.Front.UI.Areas.AdvancedModule.Models;
using CalreVik.Front.UI.Areas.Common.Controllers;
using CalreVik.Front.UI.Areas.Common.Models.Associations;
using CalreVik.Front.UI.Areas.Common.Models.FieldValues;
using CalreVik.Front.UI.Areas.Common.Models.Metadata;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using NLog;
using CalreVik.Front.BLL.Notification;
using CalreVik.Front.BLL.PortalMenu;

namespace CalreVik.Front.UI.Areas.AdvancedModule.Controllers
{
    /// <summary>
    /// These class-level attributes sit above every action below, so each action carries the
    /// licence module A and advanced module feature requirements in addition to its own attributes.
    /// </summary>
    [Area("AdvancedModule")]
    [LicenceRequirement(LicenceModuleCode.A)]
    [FeatureRequirement("FunctionalityAccess_AdvancedModule")]
    public class MetadataController : MetadataInstanceActionControllerBase
    {
        /// <summary>
        /// One static logger shared by all controller instances; here it only records failures
        /// while duplicating associations after a save.
        /// </summary>
        private static readonly ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Both dependencies go straight to the base class, which exposes them as
        /// FieldValueEvaluator and FieldValueFactory for the actions and helpers below.
        /// </summary>
        public MetadataController(IFieldValueEvaluator fieldValueEvaluator, FieldValueFactory fieldValueFactory) : base(fieldValueEvaluator, fieldValueFactory)
        {
        }

        #region metadata instance action

        /// <summary>
        /// Method that return the form to create or update a metadata
        /// </summary>
        /// <param name="id">if 0 it's an insertion else id of metadata instance to update</param>
        /// <param name="portalBreadcrumb">portal breadcrumb when we click on elements in the portal</param>
        /// <param name="initialMetadataId"></param>
        /// <param name="previousMetadata"></param>
        /// <param name="closeAssociationInstance">true if we close an association instance detail</param>
        /// <param name="breadCrumbPosition"></param>
        /// <param name="fromDuplication">if true this action come from duplication so the visibility of the portal menu need to stand false even if metadata is display in the portal</param>
        /// <returns></returns>
        [RequireAuthentication]
        public IActionResult MetadataInstanceAction(long id, string portalBreadcrumb, long initialMetadataId, long previousMetadata, bool closeAssociationInstance, long breadCrumbPosition, bool fromDuplication = false)  //sourceMetadata is metadatainstance id. Initial metadata is to identify list of metadata where we can go
        {
            // The rights are read once and reused for the evaluator context, the rights check,
            // model creation and the history feature check, so all of them see the same snapshot.
            var navigationRights = ActiveUserRightsProvider.GetNavigationRights();
            // The evaluator context is set before CreateModel so that field values in the model
            // are evaluated in read-only mode for the current user and rights.
            FieldValueEvaluator.SetContext(MetadataConsultationModes.ReadOnlyMode, new UserRights(navigationRights) ,NavigationContextManager.User);

            //get data from arguments Id and type
            var metadataInstance = MetadataInstanceService.GetById(id);

            //handle metadata instance not found
            if (metadataInstance == null || metadataInstance.IsDeleted)
            {
                // Missing and logically deleted instances both stop here, before MetadataTypeId is
                // dereferenced on the next line.
                return MetadataNotExistOrDeleted(id);
            }

            // MetadataTypeId is asserted non-null; the instance is known to exist and not be
            // deleted at this point.
            var mataDataType = MetadataTypeService.GetById(metadataInstance.MetadataTypeId!.Value);

            //check if there are rights (lecture  ) on metadatatypeId
            if (!this.CheckNavigationRights(navigationRights, metadataInstance,
                out IActionResult? result))
            {
                // Whatever CheckNavigationRights places in result is not used; any failed check
                // lands on the generic rights error page.
                return LocalRedirect("/Errors/RightError");
            }

            //find parent metadata instance (standard or dynamic)
            var initialMetadataInstance = MetadataInstanceService.GetById(initialMetadataId) ??
                                          PortalMenuService.GetRelatedMetadataInPortal(metadataInstance);

            // When initialMetadataId does not resolve (for example 0 on a first visit), the
            // related metadata from the portal menu service is used as the initial instance passed
            // into the model.
            var viewModel = CreateModel(metadataInstance, mataDataType, navigationRights, MetadataConsultationModes.ReadOnlyMode, initialMetadataInstance);

            // The breadcrumb is set after CreateModel because it reads MainLabel, Id, MetadataUrl,
            // the type icon path and the type label from the finished model.
            SetAdvancedModuleBreadcrumb(previousMetadata, viewModel, closeAssociationInstance, breadCrumbPosition);

            // History is allowed only if the show-history feature is granted in the instance's
            // domain; DomainId must already be set by CreateModel or the Value access throws.
            viewModel.Rights.AllowHistory = UserHasAccessToApplicationFeature(Constants.Application.Features.FunctionalityAccess_ShowHistory, new List<long> { viewModel.DomainId!.Value }, navigationRights);

            // The menu linked to the metadata type supplies MenuKey through its internal name.
            var menuType = this.MetadataTypeMenuService.GetByMetadataTypeId(mataDataType.Id!.Value);

            viewModel.MenuKey = MenuService.GetById(menuType.MenuId, false, false).InternalName;
            // The navigation inputs are echoed back onto the model so the view can rebuild portal
            // and duplication state on the next request.
            viewModel.InitialMetadataBreadcrumb = portalBreadcrumb;
            viewModel.InitialMetadataId = initialMetadataId;
            viewModel.DisplayFromDuplication = fromDuplication;
            // Area, controller and action labels are stored on the model because the view used is
            // the shared Common one rather than an area-specific view.
            viewModel.AreaLabel = Constants.Modules.AdvancedModule;
            viewModel.ControllerLabel = Constants.Controllers.Metadata;
            viewModel.ActionLabel = Constants.Actions.MetadataInstanceAction;
            viewModel.DisplayingHelp = true;
            viewModel.DisplayingUserProfileButton = true;
            // Action tracking is switched on for this page, tagged with the "Advanced Module"
            // context and the displayed instance id.
            viewModel.ActiveActionTracking = true;
            viewModel.ActionTrackingContext = "Advanced Module";
            viewModel.MetadataIdActionTracking = id;

            // The full path is required because the view lives under the Common area, not under
            // AdvancedModule.
            return View("~/Areas/Common/Views/Metadata/MetadataInstanceAction.cshtml", viewModel);
        }

        /// <summary>
        /// Despite being a POST, this action saves nothing; it returns a creation form pre-filled
        /// from an existing instance, which is saved later by the POST MetadataInstanceAction.
        /// </summary>
        [HttpPost]
        public IActionResult DuplicateMetadata(long metadataId)
        {
            // ModelState is cleared so the view's form helpers render the values built below
            // instead of values bound from this POST.
            ModelState.Clear();
            var navigationRights = ActiveUserRightsProvider.GetNavigationRights(); 
            // An evaluator is resolved from the services and given its own read-only context; it
            // is used both to build the creation model and to load the source field values.
            var fieldValueEvaluator = GetService<IFieldValueEvaluator>();

            fieldValueEvaluator.SetContext(MetadataConsultationModes.ReadOnlyMode, new UserRights(navigationRights), NavigationContextManager.User);

            var metadataInstance = MetadataInstanceService.GetById(metadataId);
            var metadataType = metadataInstance.MetadataType!;

            // Access here is decided only by whether the instance's type id is in
            // CurrentMetadataTypeRights, not by the CheckNavigationRights call used on the read
            // path.
            if (!navigationRights.CurrentMetadataTypeRights.Contains(metadataInstance.MetadataTypeId.Value))
            {
                return LocalRedirect("/Errors/RightError");
            }

            var roleIds = NavigationContextManager.ActiveRoleIdsForCurrentDomain.ToList();
            // The structure is built with the OnlyValue field and category filters, unlike the
            // save action, which asks for AllFields and AllCategories.
            var metadataStructureParameter =
                new MetadataStructureParameters(metadataType, true, FieldVisibilityFilter.OnlyValue,
                    CategoryVisibilityFilter.OnlyValue);

            var metadataStructure = MetadataStructureWithRightsService.GetMetadataStructureForRights(metadataStructureParameter, roleIds,
                true);

            // A creation model is used so the form posts as a new instance; it takes the source's
            // type and its domain id.
            var model = DefineModelForCreation(fieldValueEvaluator, metadataType, metadataInstance.GetDomainId().Value);
            // ToDuplicate and InitialMetadataId travel with the form so the save action knows the
            // source instance whose associations may be copied.
            model.ToDuplicate = true;
            model.InitialMetadataId = metadataId;
            // A new FieldValuesInfoViewModel replaces whatever the creation model held and is
            // filled from the source instance, so every visible field starts with the source's
            // values.
            model.FieldValuesInfos = new FieldValuesInfoViewModel();
            model.FieldValuesInfos.Load(metadataInstance, metadataStructure, TranslationContext, fieldValueEvaluator, navigationRights, NavigationContextManager, MetadataInstanceService, MetadataUrlProvider, UpdateWorkflowService, MetadataInstanceHierarchyService, WorkflowEngine, false);
            // The model is changed in place; only its name field is rewritten.
            ApplyCopyInNameForDuplicate(ref model);
            // Association copying starts switched off; the save action copies associations only if
            // the posted form sets this to true.
            model.AssociationsShouldBeDuplicate = false;

            return View("~/Areas/Common/Views/Metadata/MetadataInstanceAction.cshtml", model);
        }

        /// <summary>
        /// Method to add copy for the duplicated metadata
        /// </summary>
        /// <param name="model"></param>
        private void ApplyCopyInNameForDuplicate(ref MetadataInstanceActionViewModel model)
        {
            // Categories and their fields are scanned in order, and only the first field whose
            // internal name is the Name constant and whose data type is String is changed; the
            // early return leaves any later match untouched, and nothing changes if no such field
            // exists.
            foreach (var category in model.FieldValuesInfos!.FieldCategories)
            {
                foreach (var field in category.FieldsAndValues)
                {
                    var fieldDataType = field.Field.DataType.InternalName;
                    if (field.Field.InternalName == UI.Constants.VariousFieldConstants.Name &&
                        fieldDataType == Constants.DataType.String)
                    {
                        // The translated label is a format string that receives the current name
                        // as argument 0; if the label were "{0} - copy" and the name "Budget", the
                        // result would be "Budget - copy".
                        var copyLabel = string.Format(UITranslationProvider.GetLabel("UI.AdvancedModule.MetadataInstanceAction", "nameDuplicateLabel"), field.FieldValue.StringValue);
                        // Value and StringValue are both overwritten so the two representations of
                        // the field stay in agreement.
                        field.FieldValue.Value = copyLabel;
                        field.FieldValue.StringValue = copyLabel;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Let's define the view model to be ready to display the form for creating metadata
        /// </summary>
        /// <param name="fieldValueEvaluator"></param>
        /// <param name="metadataType"></param>
        /// <param name="domainId"></param>
        /// <returns></returns>
        private MetadataInstanceActionViewModel DefineModelForCreation(IFieldValueEvaluator fieldValueEvaluator, MetadataType metadataType, long domainId)
        {
            //we need to know if the metadata type concerned by the creation has inheritance
            var userDomainRoleMetadataRights = this.ActiveUserRightsProvider.GetNavigationRights().AllUserDomainRoleMetadataRights;

            // Any node in the parent ancestry found for this type under the user's domain role
            // rights means the type has a hierarchical parent; that flag is passed on to the
            // generic model builder.
            var metadataTypeHierarchySearch = this.MetadataTypeHierarchyService.GetParentAncestry(metadataType.Id.Value, userDomainRoleMetadataRights, true);
            var containsHierarchicalAncestry = metadataTypeHierarchySearch.Nodes.Any();

            // The generic builder receives the domainId unchanged, including the 0 that
            // MetadataInstanceCreate uses when no domain is given.
            var model = DefineGenericModelForCreation(fieldValueEvaluator, metadataType, MetadataConsultationModes.ReadOnlyMode, domainId, containsHierarchicalAncestry);

            // These labels name MetadataInstanceCreate as the action, unlike the read path, which
            // reports MetadataInstanceAction.
            model.AreaLabel = Constants.Modules.AdvancedModule;
            model.ControllerLabel = Constants.Controllers.Metadata;
            model.ActionLabel = Constants.Actions.MetadataInstanceCreate;
            model.DisplayingHelp = true;
            model.DisplayingUserProfileButton = true;
            model.ActiveActionTracking = true;
            model.ActionTrackingContext = "Advanced Module";

            // Get the association glued to the metadata type
            var menuType = this.MetadataTypeMenuService.GetByMetadataTypeId(metadataType.Id!.GetValueOrThrow());

            // MenuKey comes from the menu linked to the metadata type; GetValueOrThrow throws if
            // the type has no id.
            model.MenuKey = MenuService.GetById(menuType.MenuId, false, false).InternalName;

            // The association part starts with zero ids; AssociationAncestryCreate fills
            // AssociationDefinitionId, InitialMetadataInstanceId and LinkTerminationId after a
            // save when a parent has been chosen.
            model.AssociationInstanceViewModel = new AssociationInstanceActionViewModel
            {
                InitialMetadataInstanceId = 0,
                MetadataTypeId = model.MetadataTypeId!.Value,
                LinkTerminationId = 0
            };

            return model;
        }

        /// <summary>
        /// Verify if the breadcrumb want an update
        /// </summary>
        /// <param name="previousMetadata"></param>
        /// <param name="metadataInstanceModel"></param>
        /// <param name="closeAssociationInstance">True if we close an association's instance</param>
        /// <param name="breadCrumbPosition">if different from 0 the user make a go back in the breadcrumb</param>
        private void SetAdvancedModuleBreadcrumb(long previousMetadata, MetadataInstanceActionViewModel metadataInstanceModel, bool closeAssociationInstance, long breadCrumbPosition)
        {
            // The comparer is only used in the previousMetadata branch, to check whether the
            // current instance is already the last crumb.
            var compareLogic = new CompareLogic();
            // The cases are tried in priority order: going back to a position, closing an
            // association instance, arriving from another metadata, and finally a fresh entry; the
            // first two return early.
            if (breadCrumbPosition != 0)
            {
                // Going back reuses the trail stored in session rather than the one on the model.
                metadataInstanceModel.BreadCrumbElementViewModel = ContextAccessor.GetElementInSession<List<BreadCrumbElementViewModel>>(SessionKeys.AdvancedModuleBreadcrumb);
                //crop to get only elements until the position
                metadataInstanceModel.BreadCrumbElementViewModel =
                    metadataInstanceModel.BreadCrumbElementViewModel.Take((int)(breadCrumbPosition + 1)).ToList();
                ContextAccessor.SetElementInSession(SessionKeys.AdvancedModuleBreadcrumb,
                    metadataInstanceModel.BreadCrumbElementViewModel);
                return;
            }

            if (closeAssociationInstance)
            {
                // Closing an association instance removes the last crumb, which is taken to be the
                // association instance's own; an empty trail returns without rewriting the
                // session.
                metadataInstanceModel.BreadCrumbElementViewModel = ContextAccessor.GetElementInSession<List<BreadCrumbElementViewModel>>(SessionKeys.AdvancedModuleBreadcrumb);
                var associationInstanceBreadCrumb = metadataInstanceModel.BreadCrumbElementViewModel.LastOrDefault();
                if (associationInstanceBreadCrumb == null)
                {
                    return;
                }
                metadataInstanceModel.BreadCrumbElementViewModel.Remove(associationInstanceBreadCrumb);
                ContextAccessor.SetElementInSession(SessionKeys.AdvancedModuleBreadcrumb, metadataInstanceModel.BreadCrumbElementViewModel);
                return;
            }

            if (previousMetadata != 0)
            {
                // This branch only changes the trail if one exists in session; otherwise the
                // model's own list is kept and still written to session at the end.
                if (ContextAccessor.KeyExistsInSession(SessionKeys.AdvancedModuleBreadcrumb))
                {
                    metadataInstanceModel.BreadCrumbElementViewModel = ContextAccessor.GetElementInSession<List<BreadCrumbElementViewModel>>(SessionKeys.AdvancedModuleBreadcrumb);
                    if (metadataInstanceModel.BreadCrumbElementViewModel.Any())
                    {
                        // The candidate crumb is built the same way as the crumb that would be
                        // appended, so the comparison below matches like with like.
                        var lastBreadCrumb  = metadataInstanceModel.BreadCrumbElementViewModel.Last();
                        var currentBreadCrumb = new BreadCrumbElementViewModel()
                        {
                            ElementMainLabel = metadataInstanceModel.MainLabel,
                            ElementId = metadataInstanceModel.Id!.Value,
                            ElementUrl = metadataInstanceModel.MetadataUrl,
                            IconPath = metadataInstanceModel.MetadataTypeIconPath.Replace("\\", "/"),
                            ElementType = Constants.Breadcrumb.ElementTypes.MetadataType
                        };
                        var differences = compareLogic.Compare(lastBreadCrumb,
                            currentBreadCrumb);
                        // A crumb is appended only when the deep comparison finds a difference and
                        // the ids differ; reloading the same instance (for example id 42 after an
                        // update) never appends, even if its label changed.
                        if (!differences.AreEqual && lastBreadCrumb.ElementId != currentBreadCrumb.ElementId)
                        {
                            metadataInstanceModel.BreadCrumbElementViewModel.Add(new BreadCrumbElementViewModel()
                            {
                                ElementMainLabel = metadataInstanceModel.MainLabel,
                                ElementId = metadataInstanceModel.Id!.Value,
                                ElementUrl = metadataInstanceModel.MetadataUrl,
                                IconPath =
                                    metadataInstanceModel.MetadataTypeIconPath.Replace("\\",
                                        "/"),
                                ElementType = Constants.Breadcrumb.ElementTypes.MetadataType
                            });
                        }
                    }
                    else
                    {
                        // An empty stored trail simply gets the current instance as its first
                        // crumb.
                        metadataInstanceModel.BreadCrumbElementViewModel.Add(new BreadCrumbElementViewModel()
                        {
                            ElementMainLabel = metadataInstanceModel.MainLabel,
                            ElementId = metadataInstanceModel.Id!.Value,
                            ElementUrl = metadataInstanceModel.MetadataUrl,
                            IconPath = metadataInstanceModel.MetadataTypeIconPath.Replace("\\", "/"),
                            ElementType = Constants.Breadcrumb.ElementTypes.MetadataType
                        });
                    }
                }
            }
            else
            {
                if (previousMetadata == 0)
                {
                    // A fresh entry first gets a list crumb linking to the MetadataGrid
                    // ShowTypeServer action for this type, then the instance crumb; both are
                    // appended to the model's existing list.
                    var urlList = Url.Action(Constants.Actions.ShowTypeServer,
                        Constants.Controllers.MetadataGrid,
                        new { area = Constants.Modules.AdvancedModule, metadataTypeId = metadataInstanceModel.MetadataTypeId })!;
                    metadataInstanceModel.BreadCrumbElementViewModel.Add(new BreadCrumbElementViewModel()
                    {
                        ElementMainLabel = UITranslationProvider.GetLabel("Generic.Labels", "listOfSentence") + metadataInstanceModel.MetadataTypeLabel,
                        ElementId = metadataInstanceModel.Id!.Value,
                        ElementUrl = urlList,
                        IconPath = metadataInstanceModel.MetadataTypeIconPath.Replace("\\", "/"),
                        ElementType = Constants.Breadcrumb.ElementTypes.MetadataList
                    });
                }
                metadataInstanceModel.BreadCrumbElementViewModel.Add(new BreadCrumbElementViewModel()
                {
                    ElementMainLabel = metadataInstanceModel.MainLabel,
                    ElementId = metadataInstanceModel.Id!.Value,
                    ElementUrl = metadataInstanceModel.MetadataUrl,
                    IconPath = metadataInstanceModel.MetadataTypeIconPath.Replace("\\", "/"),
                    ElementType = Constants.Breadcrumb.ElementTypes.MetadataType
                });
            }
            // Every path that does not return early persists the model's trail, including the
            // previousMetadata branch when no trail was found in session.
            ContextAccessor.SetElementInSession(SessionKeys.AdvancedModuleBreadcrumb,
                metadataInstanceModel.BreadCrumbElementViewModel);
        }

        /// <summary>
        /// Method used to save metadata with the form
        /// </summary>
        /// <param name="metadataInstanceModel"></param>
        /// <returns></returns>
        [HttpPost]
        public IActionResult MetadataInstanceAction(MetadataInstanceActionViewModel metadataInstanceModel)//we post the modified or not elements
        {
            // The rights are read once and used for model preparation, the invalid-form redirect
            // and the evaluator context set before the notification.
            var hasRights = ActiveUserRightsProvider.GetNavigationRights();

            //get type metadata
            var metadataType = MetadataTypeService.GetById(metadataInstanceModel.MetadataTypeId!.Value);

            //get metadata structure for rights
            List<long> roleIds = NavigationContextManager.ActiveRoleIdsForCurrentDomain.ToList();
            // AllFields and AllCategories make the structure cover every field and category while
            // the posted model is prepared and validated.
            var metadataStructureParameter =
                new MetadataStructureParameters(metadataType, true, FieldVisibilityFilter.AllFields,
                    CategoryVisibilityFilter.AllCategories);

            var metadataStructure = MetadataStructureWithRightsService.GetMetadataStructureForRights(metadataStructureParameter, roleIds,
                true);

            // Services are attached to the model first; PrepareModelForSave then fills the model
            // from the structure, role ids, rights and data quality service.
            metadataInstanceModel.LoadServices(MetadataTypeManagementService, UserCommentsRightService, TaskRightService, DataQualityRightService, DataQualityService);
            PrepareModelForSave(metadataInstanceModel, metadataStructure, roleIds, hasRights, DataQualityService);
            // DisplayFromDuplication mirrors ToDuplicate so that a redisplayed invalid form keeps
            // its duplication state.
            metadataInstanceModel.DisplayFromDuplication = metadataInstanceModel.ToDuplicate;

            var menuType = this.MetadataTypeMenuService.GetByMetadataTypeId(metadataType.Id!.GetValueOrThrow());

            metadataInstanceModel.MenuKey = MenuService.GetById(menuType.MenuId, false, false).InternalName;

            // An invalid form returns through RedirectInvalidForm with the structure and rights,
            // and nothing is saved.
            if (!CheckValidationForm(metadataInstanceModel))
            {
                return RedirectInvalidForm(metadataInstanceModel, metadataStructure, hasRights);
            }

            // The container is created from the model and type, filled by SetFieldValueCollection,
            // and then passed to GenericSave, which returns the result code, new or updated id,
            // name and instance.
            var fieldValueContainer = InitializeFieldValueContainer(metadataInstanceModel, metadataType);

            SetFieldValueCollection(metadataInstanceModel, metadataType, fieldValueContainer, UserNotificationManager, FieldValueTransformation, TagTransformationManager,false);

            var resultManagementService = GenericSave(metadataInstanceModel, metadataType, fieldValueContainer);

            //Add ancestry association
            if (resultManagementService.MetadataInstanceId.HasValue)
            {
                // The parent association is attempted only when the save produced an instance id.
                this.AssociationAncestryCreate(metadataInstanceModel, resultManagementService);
            }

            //Create notification user
            var resultText = EnumTools.GetDescription(resultManagementService.Result);
            var success = resultManagementService.Result is MetadataInstanceResultEnum.Inserted or MetadataInstanceResultEnum.Updated;
            // The evaluator context is set again to read-only for the current user before the
            // saved name is formatted for display in the notification.
            FieldValueEvaluator.SetContext(MetadataConsultationModes.ReadOnlyMode, new UserRights(hasRights), NavigationContextManager.User);
            var notification = new UserNotification(
                success ? "success" : "error",
                resultText,
                FieldValueEvaluator.GetFieldValueForString(resultManagementService.MetadataInstanceName!, CalreVik.BLL.Services.Abstractions.TagTransformationManager.DataUsageEnum.ValueForShowPage));

            //this notification allow the user to know if metadata is well created
            UserNotificationManager.RegisterNotification(notification);

            //Duplicate associations
            if (metadataInstanceModel.ToDuplicate && metadataInstanceModel.AssociationsShouldBeDuplicate && resultManagementService.Result == MetadataInstanceResultEnum.Inserted)
            {
                try
                {
                    DuplicateAssociation(metadataInstanceModel.InitialMetadataId!.Value,
                        resultManagementService.MetadataInstance!);
                    var duplicateAssociationNotification = 
                        new UserNotification("success", UITranslationProvider.GetLabel("Generic.Notifications", "successDuplicateAssociation"));
                    UserNotificationManager.RegisterNotification(duplicateAssociationNotification);
                }
                catch(Exception ex)
                {
                    // A failure while copying is logged and reported as an error notification; the
                    // saved instance stays and the redirect below still happens.
                    Logger.Error(ex, "Error during duplication associations");
                    var duplicateAssociationNotification =
                        new UserNotification("error", UITranslationProvider.GetLabel("Generic.Notifications", "errorDuplicateAssociation"));
                    UserNotificationManager.RegisterNotification(duplicateAssociationNotification);
                }
            }

            // After an insert previousMetadata is 0, so the read path starts a fresh trail with a
            // list crumb; after an update of instance 42 it is 42, whose last crumb has the same
            // id, so no crumb is appended.
            return RedirectToAction("MetadataInstanceAction", new { id = resultManagementService.MetadataInstanceId, previousMetadata = resultManagementService.Result == MetadataInstanceResultEnum.Inserted ? 0 : metadataInstanceModel.Id, fromDuplication = metadataInstanceModel.ToDuplicate});
        }

        /// <summary>
        /// Method to duplicate association between the initial metadata and the one duplicated
        /// </summary>
        /// <param name="initialMetadataId"></param>
        /// <param name="metadataInstanceDuplicate"></param>
        private void DuplicateAssociation(long initialMetadataId, MetadataInstance metadataInstanceDuplicate)
        {
            // The source instance is reloaded; the criteria select its associations at every link
            // termination except Parent, so parent links are not copied.
            var metadataInstance = MetadataInstanceService.GetById(initialMetadataId);
            var criteria = new AssociationInstanceSearchCriteria
            {
                MetadataInstances = metadataInstance.SingleItemAsList(),
                AssociationLinkTerminations = AssociationLinkTerminationService.GetAll().Where(alt => !alt.Is(Constants.LinkTermination.Parent)),
            };

            var associationInstances = AssociationInstanceSearchService.GetAllForCriteria(criteria);
            var newAssociations = new List<AssociationInstance>();
            foreach (var associationInstance in associationInstances)
            {
                // To exclude DQ associations which are clean by the duplication action
                if(associationInstance.AssociationDefinition.IsDataQuality)
                    continue;

                // The other end is the first element that is not the source; an association whose
                // elements all point to the source is skipped.
                var ie = associationInstance.InstanceElements.Where(ie => ie.MetadataId != initialMetadataId)
                    .FirstOrDefault();
                if (ie != null)
                {
                    var metadata = MetadataInstanceService.GetById(ie.MetadataId!.Value);
                    // An existing association under the same definition between the duplicate and
                    // that other instance is left as is, so running the copy twice does not double
                    // links.
                    var associationInstanceExists = AssociationInstanceSearchService.FindSingleAssociationInstance(
                        associationInstance.AssociationDefinition,
                        new List<MetadataInstance> { metadataInstanceDuplicate, metadata });
                    if (associationInstanceExists == null)
                    {
                        // The new association links the other instance to the duplicate and keeps
                        // the link termination the other element had in the source association.
                        var associationInstanceDuplicate =
                            AssociationInstanceManagementService.CreateNewAssociation(ie.MetadataId,
                                metadataInstanceDuplicate.Id, associationInstance.AssociationDefinition,
                                ie.ElementDefinition.AssociationLinkTerminationId);

                        // All field values of the source association are recreated on the new one
                        // by the factory and recorded under the acting user; GetValueOrThrow
                        // throws if no user id can be resolved.
                        var fieldValues = associationInstance.FieldValues.GetList(FieldValuesFilterEnum.AllFieldValue);
                        foreach (var fieldValue in fieldValues)
                        { 
                            //add field values to new association instance
                            var fieldValueDuplicate = FieldValueFactory.Create(
                                associationInstanceDuplicate.AssociationDefinition, fieldValue.Field, fieldValue.Value, null, null);
                            associationInstanceDuplicate.FieldValues.AddOrUpdate(fieldValueDuplicate,
                                NavigationContextManager.UserId.GetValueOrThrow("Unable to resolve acting user id"));
                        }
                        newAssociations.Add(associationInstanceDuplicate);
                    }
                }
            }
            // Everything is saved in one SaveList call after the loop; an empty list is passed
            // when nothing needed copying.
            AssociationInstanceManagementService.SaveList(newAssociations, NavigationContextManager.UserId);
        }

        /// <summary>
        /// Method to create association between metadata and his parent 
        /// </summary>
        /// <param name="metadataInstanceModel"></param>
        /// <param name="resultManagementService"></param>
        private void AssociationAncestryCreate(MetadataInstanceActionViewModel metadataInstanceModel, MetadataInstanceResult resultManagementService)
        {
            // A parent association is created only when both a selected ancestry type and a grid
            // selection were posted; otherwise the method does nothing.
            if (!string.IsNullOrEmpty(metadataInstanceModel.MetadataTypeAncestrySelected) &&
                !string.IsNullOrEmpty(metadataInstanceModel.AssociationInstanceViewModel!
                    .SelectedMetadataInstancesInGrid))
            {
                var userDomainRoleMetadataRights = this.ActiveUserRightsProvider.GetNavigationRights().AllUserDomainRoleMetadataRights;

                var metadataTypeHierarchySearch = this.MetadataTypeHierarchyService.GetParentAncestry(metadataInstanceModel.MetadataTypeId!.GetValueOrThrow(), userDomainRoleMetadataRights, true);

                // The selected value is split on '-' and the first part parsed as a metadata type
                // id; "12-3" yields 12, and a non-numeric first part ends the method silently.
                var lastSelectedMetadataTypeId = metadataInstanceModel.MetadataTypeAncestrySelected.Split('-').First();

                if (long.TryParse(lastSelectedMetadataTypeId, out var metadataTypeIdSelected))
                {
                    // The chosen type must be one of the parent ancestry nodes available under the
                    // user's rights; if none matches, no association is created.
                    var metadataTypeHierarchy = metadataTypeHierarchySearch!.Nodes!.Where(n => n.MetadataType?.Id == metadataTypeIdSelected).FirstOrDefault();

                    if (metadataTypeHierarchy != null)
                    {
                        // The association view model is filled with the node's association
                        // definition, the saved instance id and the Parent link termination before
                        // being handed over.
                        var associationLinkTermination = this.AssociationLinkTerminationService.GetByName(Constants.LinkTermination.Parent);

                        metadataInstanceModel.AssociationInstanceViewModel!.AssociationDefinitionId =
                            metadataTypeHierarchy.AssociationDefinition!.Id;
                        metadataInstanceModel.AssociationInstanceViewModel!.InitialMetadataInstanceId =
                            resultManagementService.MetadataInstanceId!.Value;
                        metadataInstanceModel.AssociationInstanceViewModel!.LinkTerminationId =
                            associationLinkTermination.Id!.Value;

                        // The association controller is built by hand from this controller's
                        // services and shares its ControllerContext, so it runs against the same
                        // request, session and user.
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
                        { ControllerContext = ControllerContext };

                        // Creation is delegated to AssociationInstanceActionFromModel; its
                        // returned result is not used here.
                        associationController
                            .AssociationInstanceActionFromModel(metadataInstanceModel.AssociationInstanceViewModel,
                                true);
                    }
                }
            }
        }

        /// <summary>
        /// Method to load a view with an empty form for a metadata type
        /// </summary>
        /// <param name="id">metadataType Id</param>
        /// <param name="domainId">Optional parameter to get back the domain of creation if defined</param>
        /// <returns></returns>
        [RequireAuthentication]
        public IActionResult MetadataInstanceCreate(long id, long domainId = 0)
        {
            // The evaluator is given a read-only context before the creation model is built.
            var navigationRights = ActiveUserRightsProvider.GetNavigationRights();
            var fieldValueEvaluator = GetService<IFieldValueEvaluator>();
            fieldValueEvaluator.SetContext(MetadataConsultationModes.ReadOnlyMode, new UserRights(navigationRights), NavigationContextManager.User);

            // The rights check uses the requested type id directly, before the type is loaded.
            if (!navigationRights.CurrentMetadataTypeRights.Contains(id))
            {
                return LocalRedirect("/Errors/RightError");
            }

            //get header
            var metadataType = MetadataTypeService.GetById(id);
            // An unknown type id sends the user to the home page rather than an error page.
            if (metadataType == null)
            {
                return RedirectToAction(Constants.Actions.Index, Constants.Controllers.Home);
            }

            // The default domainId of 0 is passed through unchanged to the creation model.
            var model = DefineModelForCreation(fieldValueEvaluator, metadataType, domainId);

            return View("~/Areas/Common/Views/Metadata/MetadataInstanceAction.cshtml", model);
        }

        /// <summary>
        /// Méthode permettant de supprimer un métadata
        /// </summary>
        /// <param name="metadataId">Identifiant du métadata à supprimer</param>
        /// <returns></returns>
        public IActionResult MetadataInstanceDelete(long metadataId)
        {
            // The instance is loaded and passed to the base MetadataInstanceActionDelete; the
            // notification text says deletion is in progress.
            var metadataInstanceRetrieved = this.MetadataInstanceService.GetById(metadataId);
            this.MetadataInstanceActionDelete(metadataInstanceRetrieved);
            var successNotificationMetadataInstanceToDelete =
                this.UITranslationProvider.GetLabel("Generic.Notifications",
                    "advancedModuleMetadataInstanceDeleteInProgress");
            var notification = new UserNotification("success", successNotificationMetadataInstanceToDelete, string.Empty);
            this.UserNotificationManager.RegisterNotification(notification);

            // The redirect goes to the grid for the deleted instance's type, read from the
            // instance loaded above.
            return RedirectToAction("ShowTypeServer", "MetadataGrid", new { metadataTypeId = metadataInstanceRetrieved.MetadataTypeId });
        }

        /// <summary>
        /// Deletes the metadata instances.
        /// </summary>
        /// <param name="selectedItems">The selected items.</param>
        /// <returns></returns>
        public IActionResult MetadataInstancesDelete(List<long> selectedItems)
        {
            // This flag is returned to the caller and becomes true only when the type is shown in
            // the portal menu and a portal menu exists in session.
            bool doesMetadataInstancesDeletedShouldUpdate = false;
            List<UserNotification> userNotifications = new(); 
            
            IList<MetadataInstance>
                metadataInstancesToDelete = new List<MetadataInstance>();

            // The metadata type comes from the first selected id, and the cascade criteria built
            // from it are used for every selected item.
            var metadataType = MetadataInstanceService.GetById(selectedItems.FirstOrDefault()).MetadataType;

            var criteria = MetadataInstanceCascadeDeletionService.GetHierarchyCriteriaForCascadeDeletion(metadataType);
            // Rights are loaded into the criteria on the request thread, before the background
            // work starts.
            criteria.LoadRightsForAdvancedAnalysis(this.NavigationContextManager, this.ActiveUserRightsProvider.GetNavigationRights());

            // The acting user is captured here, and the background task uses only this captured
            // value for the delete.
            var triggerUser = this.NavigationContextManager.User;

            // The task is not awaited, so the JSON response is returned while deletion may still
            // be running; the notification therefore says deletion is in progress.
            Task.Run(() =>
            {
                // Each selected item is expanded in parallel into its top-down cascade of
                // instances; the lock is required because several threads add to the same List,
                // which is not thread-safe.
                Parallel.ForEach(selectedItems, selectedItem =>
                {
                    var metadataInstanceRetrieved = this.MetadataInstanceService.GetById(selectedItem);
                    var metadataInstancesToProcessed =
                        this.MetadataInstanceCascadeDeletionService.GetTopDownMetadataInstances(criteria, metadataInstanceRetrieved);
                    if (metadataInstancesToProcessed.Any())
                    {
                        lock (metadataInstancesToDelete)
                        {
                            metadataInstancesToDelete.AddRange(metadataInstancesToProcessed);
                        }
                    }
                });

                // Distinct drops repeated entries, such as an instance reached from two selected
                // items, before a single LogicalDelete call marks them deleted under the captured
                // user id.
                if (metadataInstancesToDelete.Any())
                {
                    MetadataInstanceManagementService.LogicalDelete(metadataInstancesToDelete.Distinct().ToList(), triggerUser.Id);
                }
            });
            // The portal menu in session is pruned of the selected ids right away, without waiting
            // for the background delete, and written back to session.
            if (metadataType.ShowInPortalMenu && ContextAccessor.KeyExistsInSession(SessionKeys.PortalMenu))
            {
                doesMetadataInstancesDeletedShouldUpdate = metadataType.ShowInPortalMenu;
                var model = ContextAccessor.GetElementInSession<PortalMenuViewModel>(SessionKeys.PortalMenu);
                DeleteNodes(model.MetadataTypes!, selectedItems);
                ContextAccessor.SetElementInSession(SessionKeys.PortalMenu, model);
            }
            var successNotificationMetadataInstancesToDelete =
                UITranslationProvider.GetLabel("Generic.Notifications",
                    "metadataInstancesDeleteInProgress");
            var notification = new UserNotification("success", successNotificationMetadataInstancesToDelete, string.Empty);
            userNotifications.Add(notification);

            // The caller receives the notifications and the flag telling it whether the portal
            // menu was changed.
            return Json(new{ userNotifications, doesMetadataInstancesDeletedShouldUpdate });
        }

        #endregion

    }
}
