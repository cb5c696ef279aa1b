/*
 * Serves the advanced-module pages that list, create, edit and delete associations between
 * metadata instances. GetAssociationForMetadata builds the association grid for one instance: it
 * groups that instance's associations by the element definition on their other end and filters
 * them by the user's visibility rights before filling the field and value models. The GET actions
 * build an AssociationInstanceActionViewModel for creation or consultation. The POST action goes
 * through AssociationInstanceActionFromModel, which validates the selection and field values,
 * saves or updates, and records user notifications. The filter, dropdown and grid endpoints let
 * the user walk down a metadata type ancestry to the instances to link, limited by domain rights,
 * workflow states and existing parents.
 */
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using CalreVik.BLL.Core.Collections.MetadataInstances;
using CalreVik.BLL.Core.Collections.MetadataInstances.ParameterElement;
using CalreVik.BLL.Core.Criteria.Meta;
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.DynamicGrid;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Meta.Associations;
using CalreVik.BLL.Core.Entities.Meta.Business.FieldTypes;
using CalreVik.BLL.Core.Factories.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Core.Services.Abstractions.DynamicGrid;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.Associations.DefinitionSearch;
using CalreVik.BLL.Services.Associations.InstanceSearch;
using CalreVik.BLL.Services.Associations.Security;
using CalreVik.BLL.Services.Associations.Structure;
using CalreVik.BLL.Services.Associations.AssociationInstanceManagement;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.Meta.Fields;
using CalreVik.BLL.Services.Meta.InstanceSearch;
using CalreVik.BLL.Services.Meta.Structure;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.BLL.Services.Portal.Navigation;
using CalreVik.BLL.Services.Meta.MetadataTypes.Hierarchy;
using CalreVik.BLL.Services.Security;
using CalreVik.BLL.Services.Workflows.UpdateWorkflow;
using CalreVik.BLL.Services.Workflows.WorkflowsEngine;
using CalreVik.BLL.Services.Meta.Criteria;
using CalreVik.Contracts.Constants.Licences;
using CalreVik.Front.BLL.FileAttachment;
using CalreVik.Front.BLL.FileManagement;
using CalreVik.Front.BLL.MVC.Navigation;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.BLL.Notification;
using CalreVik.Front.BLL.Session;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Helpers;
using CalreVik.Front.UI.Areas.AdvancedModule.Models;
using CalreVik.Front.UI.Areas.AdvancedModule.Models.Association;
using CalreVik.Front.UI.Areas.Common.Models.Associations;
using CalreVik.Front.UI.Areas.Common.Models.FieldValues;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Collections.Generic;
using System.Linq;
using CalreVik.Front.BLL.MVC.RequestHandler;
using CalreVik.Framework.Auditing.Support;
using CalreVik.Framework.Iteration;
using CalreVik.Framework.Logging;
using CalreVik.Front.UI.Areas.Common.Controllers;

namespace CalreVik.Front.UI.Areas.AdvancedModule.Controllers
{
    [Area("AdvancedModule")]
    [FeatureRequirement("FunctionalityAccess_AdvancedModule")]
    [LicenceRequirement(LicenceModuleCode.AdvancedModule)]
    public class AssociationController : AssociationControllerBase
    {
        /// <summary>
        /// One NLog logger is shared by every instance of the controller. It records creation
        /// attempts, errors during save or update, and unknown link types met while building
        /// deletion messages.
        /// </summary>
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// These are the services this class calls by name. The constructor also hands most of them
        /// to AssociationControllerBase, and the code here reaches others through base members such
        /// as MetadataInstanceService, FieldValueEvaluator and AssociationLinkTerminationService.
        /// </summary>
        private readonly IAssociationInstanceSearchService _associationInstanceSearchService;
        private readonly IMetadataTypeService _metadataTypeService;
        private readonly IAssociationDefinitionService _associationDefinitionService;
        private readonly IAssociationInstanceManagementService _associationInstanceManagementService;
        private readonly IMetadataInstanceSearchService _metadataInstanceSearchService;
        /// <summary>
        /// These two are used together: the metadata type menu gives a MenuId, and the menu service
        /// turns it into the InternalName stored as the model's MenuKey.
        /// </summary>
        private readonly IMetadataTypeMenuService _metadataTypeMenuService;
        private readonly IMenuService _menuService;
        private readonly IFieldService _fieldService;
        private readonly IMetadataTypeHierarchyService _metadataTypeHierarchyService;
        private readonly IDomainService _domainService;
        private readonly IUncrossedTableUpdateService _uncrossedTableUpdateService;
        private readonly IAssociationInstanceElementService _associationInstanceElementService;
        private readonly IWorkflowEngine _workflowEngine;
        private readonly ILanguageService _languageService;

        /// <summary>
        /// All dependencies arrive through dependency injection. The base constructor call is
        /// positional, so its long argument list must keep the order that AssociationControllerBase
        /// declares.
        /// </summary>
        public AssociationController(IAssociationDefinitionSearchService associationDefinitionSearchService,
                                    IAssociationInstanceSearchService associationInstanceSearchService,
                                    IMetadataStructureWithRightsService metadataStructureWithRightsService,
                                    IMetadataTypeService metadataTypeService,
                                    IMetadataInstanceService metadataInstanceService,
                                    IAssociationDefinitionService associationDefinitionService,
                                    IAssociationInstanceManagementService associationInstanceManagementService,
                                    IMetadataInstanceSearchService metadataInstanceSearchService,
                                    IAssociationDefinitionStructureService associationDefinitionStructureService,
                                    IMetadataTypeMenuService metadataTypeMenuService,
                                    IAssociationInstanceService associationInstanceService,
                                    IMenuService menuService,
                                    IFieldService fieldService,
                                    IUserService userService,
                                    FieldValueFactory fieldValueFactory,
                                    IFieldValueEvaluator fieldValueEvaluator,
                                    IAssociationLinkTerminationService associationLinkTerminationService,
                                    IMetadataTypeHierarchyService metadataTypeHierarchyService,
                                    IDomainService domainService,
                                    IAssociationVisibilityService associationVisibilityService,
                                    IMetadataFileAttachmentUpdateService metadataFileAttachmentUpdateService,
                                    IFieldRightsService fieldRightsService,
                                    IUncrossedTableUpdateService uncrossedTableUpdateService,
                                    IRoleService roleService,
                                    IAssociationLinkTypeService associationLinkTypeService,
                                    IAssociationInstanceElementService associationInstanceElementService,
                                    IWorkflowEngine workflowEngine,
                                    IMetadataUrlProvider metadataUrlProvider,
                                    IUpdateWorkflowService updateWorkflowService,
                                    ILanguageService languageService
            ): base(metadataStructureWithRightsService, metadataInstanceService, associationDefinitionSearchService, metadataTypeService, associationDefinitionService, associationInstanceSearchService, fieldValueEvaluator, userService, associationInstanceService, associationInstanceManagementService, fieldService, associationDefinitionStructureService, metadataFileAttachmentUpdateService, associationVisibilityService, associationLinkTerminationService, fieldRightsService, fieldValueFactory, roleService, domainService, associationLinkTypeService, metadataUrlProvider, updateWorkflowService)
        {
            // Only the services used directly in this class are kept in fields. Those reached
            // through base properties are not stored again here.
            _associationInstanceSearchService = associationInstanceSearchService;
            _metadataTypeService = metadataTypeService;
            _associationDefinitionService = associationDefinitionService;
            _associationInstanceManagementService = associationInstanceManagementService;
            _metadataInstanceSearchService = metadataInstanceSearchService;
            _metadataTypeMenuService = metadataTypeMenuService;
            _menuService = menuService;
            _fieldService = fieldService;
            _metadataTypeHierarchyService = metadataTypeHierarchyService;
            _domainService = domainService;
            _uncrossedTableUpdateService = uncrossedTableUpdateService;
            _associationInstanceElementService = associationInstanceElementService;
            _workflowEngine = workflowEngine;
            _languageService = languageService;
        }

        /// <summary>
        /// Collects the display values of reference fields for a batch of instances. Only fields
        /// with a non-empty ReferenceField are requested, by internal name and in the current
        /// translation language. The method returns null when no field is a reference field, and
        /// LoadAssociatedMetadataInstances checks for null before matching rows. Each associated
        /// instance must have an Id, or GetValueOrThrow raises with the given message.
        /// </summary>
        private List<MetadataInstanceParentField> RetrieveParentFields(List<Field> fields, List<AssociatedMetadata> associatedMetadataInstances, long metadataTypeId)
        {
            var internalNameFields = fields.Where(f => !string.IsNullOrEmpty(f.ReferenceField))
                .Select(f => f.InternalName)
                .ToList();

            if (internalNameFields.Any())
            {
                var metadataInstanceIds = associatedMetadataInstances.Select(m => m.MetadataInstance.Id.GetValueOrThrow("Unable to resolve metadata instance id")).ToList();

                var parameter = new ReferenceFieldListParameter()
                {
                    MetadataTypeId = metadataTypeId,
                    MetadataInstancesIds = metadataInstanceIds,
                    LanguageId = TranslationContext.GetTranslationLanguageId(),
                    InternalNameFields = internalNameFields
                };
                // The service returns containers that carry a MetadataInstanceId, and the grid
                // loop matches each row back to its container by that id.
                return _uncrossedTableUpdateService.GetParentFields(parameter).ToList();
            }
            return null;
        }

        /// <summary>
        /// Appends one column header and one cell value for a field that belongs to the association
        /// itself, so the header list and the value list stay aligned index by index. The value is
        /// the active one in the translation language, falling back to the default language from
        /// the given languageService.
        /// </summary>
        private void LoadAssociationField(AssociationInstance association, Field field, List<FieldGridViewModel> fieldModels, List<FieldValueGridViewModel> fieldValueModels, ILanguageService languageService)
        {
            var fieldValue = association.FieldValues.GetActiveFieldValueWithFallbackLangage(field, TranslationContext.GetTranslationLanguageId(), languageService.GetDefaultLanguageId());

            var fieldModel = new FieldGridViewModel();
            fieldModel.Load(field);
            fieldModels.Add(fieldModel);

            var fieldValueModel = new FieldValueGridViewModel();
            fieldValueModel.Load(field, fieldValue, FieldValueEvaluator, DataTypeConversionManager);
            fieldValueModels.Add(fieldValueModel);
        }

        /// <summary>
        /// Returns the association grid partial for one instance.
        /// InnerLoadAssociatedMetadataTypeModel supplies the associated types and their element
        /// definition ids, with familyFilterId passed through. LoadAssociatedMetadataInstances then
        /// fills each of those types with rows taken from every association that touches the
        /// instance.
        /// </summary>
        [HttpGet]
        public IActionResult GetAssociationForMetadata(long metadataInstanceId, long? familyFilterId = null)
        {
            var metadataInstance = MetadataInstanceService.GetById(metadataInstanceId);
            var model = InnerLoadAssociatedMetadataTypeModel(metadataInstance, familyFilterId, false);
            var associations = _associationInstanceSearchService.GetByMetadataIds(new List<long> { metadataInstanceId });
            LoadAssociatedMetadataInstances(associations, model, metadataInstance);
            return PartialView("~/Areas/AdvancedModule/Views/Metadata/_AssociationGrid.cshtml", model);
        }

        /// <summary>
        /// Fills model.AssociatedMetadataTypes with grid rows. Each row is one associated instance:
        /// first the visible fields of its type, then the association's own grid fields, then the
        /// reference data field when the definition is reference data. The URL context and the
        /// evaluator context are set once before the loops, because every row uses them.
        /// </summary>
        private void LoadAssociatedMetadataInstances(
            IList<AssociationInstance> associations,
            AssociatedMetadataTypeListViewModel model,
            MetadataInstance metadataInstance)
        {
            // Keys each association by the element definition of its other end, which is the first
            // instance element that is not the current instance. Example: viewed from instance 7,
            // an association linking 7 (definition 3) with 9 (definition 4) lands under key 4. If
            // an association has no other element, First throws. If AssociationElementDefinitionId
            // is null, Value throws.
            var associationsByElementDefinition = associations.GroupBy(a =>
                    a.InstanceElements
                        .First(ie =>ie.MetadataId != metadataInstance.Id)
                        .AssociationElementDefinitionId.Value)
                .ToDictionary(g => g.Key, g => g.ToList());

            // Roles, domain and rights are read once here and reused for every row. The
            // null-forgiving operator only silences the compiler; Value still throws if the active
            // domain has no Id.
            var selectedRoleIds = NavigationContextManager.SelectedRoleIds.ToList();
            var domainId = NavigationContextManager.ActiveDomain.Id!.Value;
            var navigationRights = ActiveUserRightsProvider.GetNavigationRights();
            var accessibleDomainIds = navigationRights.AllDomainsAcrossDomainGroups;
            // Row URLs are built for association consultation. Portal access and advanced-module
            // access are taken from the user's navigation rights.
            MetadataUrlProvider.SetContext(
                MetadataRedirectionModes.AssociationConsultation,
                navigationRights.HavePortalAccess,
                navigationRights.HaveAdvancedModuleAccess
            );

            // Maps each definition id to its definition, used below to test IsReferenceData.
            // ToDictionary throws if two definitions share an Id. The indexer below throws if a
            // type's definition is not returned by GetAll.
            var metadataByAssociationDefinition =
                _associationDefinitionService.GetAll().ToDictionary(ad => ad.Id, ad => ad);


            // The evaluator is switched to association-consultation mode with the user's rights
            // before any value is loaded, because each FieldValueGridViewModel.Load below receives
            // it.
            FieldValueEvaluator.SetContext(MetadataConsultationModes.AssociationConsultation, new UserRights(navigationRights), NavigationContextManager.User);

            // A type can list several element definition ids. Each id that has associations adds
            // its own rows, and ids without associations add none.
            foreach (var associatedMetadataType in model.AssociatedMetadataTypes)
            {
                foreach (var id in associatedMetadataType.AssociationElementDefinitionIds)
                {
                    if (associationsByElementDefinition.TryGetValue(id, out var association))
                    {
                        // Keeps only the associations the user may see with the selected roles in
                        // the active domain. Each returned AssociatedMetadata pairs a visible
                        // association with its other instance, and both halves are read below.
                        var visibleAssociations = AssociationVisibilityService.SelectVisibleAssociationsForUser(
                            metadataInstance,
                            selectedRoleIds,
                            new List<long> { domainId },
                            navigationRights,
                            NavigationContextManager.User,
                            association
                        );

                        if (visibleAssociations.Count == 0)
                        {
                            continue;
                        }

                        // The field structure comes from the type of the first visible row and is
                        // applied to every row under this definition, so all rows are treated as
                        // instances of that type. The list is not empty here, because the empty
                        // case was skipped above.
                        var visibleMetadataType = visibleAssociations.FirstOrDefault()?.MetadataInstance.MetadataType;

                        var metadataStructureParameters = new MetadataStructureParameters(visibleMetadataType, true,
                            FieldVisibilityFilter.GridDetail,
                            CategoryVisibilityFilter.Detail);

                        // Fields are first limited to those visible in grid detail for the active
                        // roles. They are then limited to those whose reference target the user
                        // may reach in an accessible domain.
                        var metadataStructure = MetadataStructureWithRightsService.GetMetadataStructureForRights(
                            metadataStructureParameters,
                            NavigationContextManager.ActiveRoleIdsForCurrentDomain,
                            false
                        );

                        var fieldsToInclude = metadataStructure.AllFields()
                            .Where(f => FieldRightsService.FilterWithRightOnReferenceFields(f, navigationRights, selectedRoleIds, accessibleDomainIds)).ToList();

                        // Reference values are fetched in one call for all visible rows rather
                        // than once per row. A null result means no included field is a reference
                        // field.
                        var parentFields = RetrieveParentFields(fieldsToInclude, visibleAssociations, visibleMetadataType.Id.GetValueOrThrow("Unable to resolve metadata type Id"));
                        foreach (var associatedMetadata in visibleAssociations)
                        {
                            var fields = new List<FieldGridViewModel>();
                            var fieldValues = new List<FieldValueGridViewModel>();
                            var metadataInstanceAssociated = associatedMetadata.MetadataInstance;
                            var associationInstance = associatedMetadata.Association;

                            // A row that lacks either the instance or the association is dropped,
                            // and no columns are built for it.
                            if (metadataInstanceAssociated != null && associationInstance != null)
                            {
                                // The fields and fieldValues lists are created for each row, so
                                // every row carries its own copy of the column headers.
                                var metadataInstanceUrl = MetadataUrlProvider.GetUrl(metadataInstanceAssociated);

                                foreach (var field in fieldsToInclude)
                                {
                                    var fieldModel = new FieldGridViewModel();
                                    fieldModel.Load(field);
                                    fields.Add(fieldModel);

                                    var fieldValueViewModel = string.Empty;
                                    var fieldValueModel = new FieldValueGridViewModel();
                                    // A reference field shows the referenced value from
                                    // parentFields. If no container matches the row's instance id,
                                    // the value stays empty. A container without that internal
                                    // name gives null, which is turned into an empty string. When
                                    // parentFields is null, every field takes the ordinary path in
                                    // the else branch.
                                    if (!string.IsNullOrEmpty(field.ReferenceField) && parentFields != null)
                                    {
                                        var parentFieldsContainer = parentFields.FirstOrDefault(mpf => mpf.MetadataInstanceId == associatedMetadata.MetadataInstance.Id.GetValueOrThrow("Unable to resolve metadata instance id"));
                                        if (parentFieldsContainer != null)
                                        {
                                            fieldValueViewModel = parentFieldsContainer
                                                .ParentFields.Where(pf => pf.InternalName == field.InternalName)
                                                .Select(pf => pf.ValueField).FirstOrDefault();

                                            fieldValueViewModel = fieldValueViewModel ?? "";
                                        }

                                        // LoadWithParentField receives the already-resolved text
                                        // and the row URL instead of a field value object.
                                        fieldValueModel.LoadWithParentField(field, fieldValueViewModel, metadataInstanceUrl);
                                    }
                                    else
                                    {
                                        // An ordinary field reads the instance's active value in
                                        // the translation language, with the default language as
                                        // fallback.
                                        var fieldValue = metadataInstanceAssociated.FieldValues
                                            .GetActiveFieldValueWithFallbackLangage(field, TranslationContext.GetTranslationLanguageId(), _languageService.GetDefaultLanguageId());

                                        fieldValueModel.Load(field, fieldValue, FieldValueEvaluator, DataTypeConversionManager, metadataInstanceUrl);
                                    }

                                    fieldValues.Add(fieldValueModel);
                                }

                                // Value throws if the instance being viewed has no Id. The link
                                // termination passed in is the one set on the associated type, not
                                // one taken from the association.
                                var associatedMetadataModel = new AssociatedMetadataStructureGridViewModel();
                                associatedMetadataModel.Load(associatedMetadata, fields, fieldValues, metadataInstance.Id.Value, associatedMetadataType.AssociationLinkTerminationId);
                                associatedMetadataType.AssociatedMetadata.Add(associatedMetadataModel);

                                // The association's own grid fields are resolved from its
                                // definition with grid category visibility and appended after the
                                // instance columns. No rights filter is applied to them.
                                var associationDefinitionStructureParameters = new AssociationDefinitionStructureParameters(associationInstance.AssociationDefinition,
                                    true,
                                    FieldVisibilityFilter.GridDetail,
                                    CategoryVisibilityFilter.Grid);
                                var associationDefinitionStructure =
                                    AssociationDefinitionStructureService.GetAssociationDefinitionStructure(
                                        associationDefinitionStructureParameters);
                                foreach (var field in associationDefinitionStructure.AllFields())
                                {
                                    LoadAssociationField(associationInstance, field, fields, fieldValues, _languageService);
                                }

                                // Reference-data definitions add one more column for the reference
                                // data field of the association's associable element. It goes
                                // through the same loader as the other association fields.
                                if (metadataByAssociationDefinition[associatedMetadataType.AssociationDefinitionId].IsReferenceData)
                                {
                                    var field = FieldService.GetReferenceData(associationInstance.FieldAssociableElement, true);
                                    LoadAssociationField(associationInstance, field, fields, fieldValues, _languageService);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shows an existing association for consultation or editing. The evaluator context is set
        /// first, because the model receives FieldValueEvaluator in its constructor. A missing or
        /// soft-deleted association redirects to the error page with an empty message.
        /// </summary>
        [HttpGet]
        [RequireAuthentication]
        public IActionResult AssociationInstanceAction(long metadataInstanceId, long associationInstanceId, long metadataTypeId, string portalBreadCrumb, long previousMetadata, long breadCrumbPosition)
        {
            FieldValueEvaluator.SetContext(MetadataConsultationModes.AssociationConsultation, new UserRights(ActiveUserRightsProvider.GetNavigationRights()), NavigationContextManager.User);

            Logger.Info($"Trying to get association instance for the association with id : {associationInstanceId} ");
            // The area, controller and action labels name this action. ActionTrackingContext tags
            // tracked actions with "Advanced Module".
            var model = new AssociationInstanceActionViewModel(FieldValueEvaluator, UriGenerator)
            {
                MetadataTypeId = metadataTypeId,
                AreaLabel = "AdvancedModule",
                ControllerLabel = "Association",
                ActionLabel = "AssociationInstanceAction",
                DisplayingHelp = true,
                DisplayingUserProfileButton = true,
                ActiveActionTracking = true,
                ActionTrackingContext = "Advanced Module"
            };

            model.PortalBreadCrumb = portalBreadCrumb;

            var associationInstanceEntity = AssociationInstanceService.GetById(associationInstanceId, true, true);

            if (associationInstanceEntity == null || associationInstanceEntity.IsDeleted)
            {
                return RedirectToAction("Error", "Errors", new { errorMessage = "" });
            }

            // SetAdvancedModuleBreadcrumb reads model.Id, DisplayableLabel, MainLabel and
            // AdvancedModuleRedirectUrl, so it runs only after PrepareModelForDetails has worked
            // on the model.
            PrepareModelForDetails(ref model, associationInstanceEntity, metadataInstanceId, MetadataConsultationModes.AssociationConsultation);

            var metadataInstance = MetadataInstanceService.GetById(metadataInstanceId, false, true);
            // The menu key comes from the menu tied to the requested metadata type, not to the
            // instance's own type.
            var metadataTypeMenu = _metadataTypeMenuService.GetByMetadataTypeId(metadataTypeId);
            model.MenuKey = _menuService.GetById(metadataTypeMenu.MenuId).InternalName;

            SetAdvancedModuleBreadcrumb(previousMetadata, breadCrumbPosition, model);

            // The grid preselects every instance the association links other than the current one.
            // They are sent as a comma-separated string such as "12,15", the same format
            // AssociationInstanceActionFromModel splits on POST.
            var selectedMetadataInstancesId = associationInstanceEntity.InstanceElements.Where(x => x.MetadataId != metadataInstanceId).Select(i => i.MetadataId);
            model.SelectedMetadataInstancesInGrid = string.Join(",", selectedMetadataInstancesId);

            return View("~/Areas/Common/Views/Associations/AssociationInstanceAction.cshtml", model);
        }

        /// <summary>
        /// Keeps the advanced-module breadcrumb trail in session. A non-zero breadCrumbPosition
        /// cuts the trail to position + 1 entries, so position 2 keeps the first three. Otherwise,
        /// with previousMetadata set and a trail in session, this association is appended unless it
        /// equals the last crumb. With previousMetadata 0, a crumb with MainLabel is added to the
        /// model's own list. The list is then written back to session; when previousMetadata is set
        /// but no trail exists, the model's list is written unchanged.
        /// </summary>
        private void SetAdvancedModuleBreadcrumb(long previousMetadata, long breadCrumbPosition, AssociationInstanceActionViewModel model)
        {
            var compareObj = new KellermanSoftware.CompareNetObjects.CompareLogic();
            if (breadCrumbPosition != 0)
            {
                model.BreadCrumbElementViewModel = ContextAccessor.GetElementInSession<List<BreadCrumbElementViewModel>>(SessionKeys.AdvancedModuleBreadcrumb);
                // Take keeps the whole trail when the position is past its end.
                model.BreadCrumbElementViewModel = model.BreadCrumbElementViewModel.Take((int)breadCrumbPosition + 1).ToList();
                ContextAccessor.SetElementInSession(SessionKeys.AdvancedModuleBreadcrumb, model.BreadCrumbElementViewModel);
            }
            else
            {
                if (previousMetadata != 0)
                {
                    if (ContextAccessor.KeyExistsInSession(SessionKeys.AdvancedModuleBreadcrumb))
                    {
                        model.BreadCrumbElementViewModel = ContextAccessor.GetElementInSession<List<BreadCrumbElementViewModel>>(SessionKeys.AdvancedModuleBreadcrumb);

                        if (model.BreadCrumbElementViewModel.Any())
                        {
                            var lastEntry = model.BreadCrumbElementViewModel.Last();
                            var newPostion = new BreadCrumbElementViewModel
                            {
                                ElementMainLabel = model.DisplayableLabel,
                                ElementId = model.Id.Value,
                                ElementUrl = model.AdvancedModuleRedirectUrl,
                                ElementType = "AssociationDefinition",
                            };

                            // CompareLogic compares the two crumbs property by property. Reopening
                            // the same association with identical values therefore adds no second
                            // crumb, while any differing property, such as a changed label, adds a
                            // new one.
                            KellermanSoftware.CompareNetObjects.ComparisonResult result = compareObj.Compare(lastEntry, newPostion);
                            if (!result.AreEqual)
                            {
                                model.BreadCrumbElementViewModel.Add(new BreadCrumbElementViewModel
                                {
                                    ElementMainLabel = model.DisplayableLabel,
                                    ElementId = model.Id.Value,
                                    ElementUrl = model.AdvancedModuleRedirectUrl,
                                    ElementType = "AssociationDefinition",
                                });
                            }
                        }
                        else
                        {
                            model.BreadCrumbElementViewModel.Add(new BreadCrumbElementViewModel
                            {
                                ElementMainLabel = model.DisplayableLabel,
                                ElementId = model.Id.Value,
                                ElementUrl = model.AdvancedModuleRedirectUrl,
                                ElementType = "AssociationDefinition",
                            });
                        }
                    }
                }
                else
                {
                    // This branch labels the crumb with MainLabel, while the branches above use
                    // DisplayableLabel.
                    model.BreadCrumbElementViewModel.Add(new BreadCrumbElementViewModel
                    {
                        ElementMainLabel = model.MainLabel,
                        ElementId = model.Id.Value,
                        ElementUrl = model.AdvancedModuleRedirectUrl,
                        ElementType = "AssociationDefinition",
                    });
                }

                ContextAccessor.SetElementInSession(SessionKeys.AdvancedModuleBreadcrumb, model.BreadCrumbElementViewModel);
            }
        }

        /// <summary>
        /// Builds an empty creation form for linking metadataInstanceId through the given
        /// definition and link termination. The evaluator and UriGenerator are resolved with
        /// GetService rather than the base properties. The evaluator's context is set before the
        /// model takes it.
        /// </summary>
        [HttpGet]
        [RequireAuthentication]
        public IActionResult AssociationInstanceCreate(long metadataInstanceId, long associationDefinitionId, long metadataTypeId, long linkTerminationId)
        {
            var fieldValueEvaluator = GetService<IFieldValueEvaluator>();
            fieldValueEvaluator.SetContext(MetadataConsultationModes.AssociationConsultation, new UserRights(ActiveUserRightsProvider.GetNavigationRights()), NavigationContextManager.User);
            var uriGenerator = GetService<UriGenerator>();

            var model = new AssociationInstanceActionViewModel(fieldValueEvaluator, uriGenerator)
            {
                AreaLabel = "AdvancedModule",
                ControllerLabel = "Association",
                ActionLabel = "AssociationInstanceCreate",
                DisplayingHelp = true,
                DisplayingUserProfileButton = true,
                ActiveActionTracking = true,
                ActionTrackingContext = "Advanced Module"
            };

            // The menu is picked by the instance's own type, not by metadataTypeId, and
            // MetadataTypeId.Value throws if that type id is unset.
            var associationDefinition = _associationDefinitionService.GetById(associationDefinitionId, false, true);
            var metadataInstance = MetadataInstanceService.GetById(metadataInstanceId, false, true);
            var metadataTypeMenu = _metadataTypeMenuService.GetByMetadataTypeId(metadataInstance.MetadataTypeId.Value);
            model.MenuKey = _menuService.GetById(metadataTypeMenu.MenuId).InternalName;

            var associationDefinitionStructure = AssociationDefinitionStructureService.GetAssociationDefinitionStructure(new AssociationDefinitionStructureParameters(associationDefinition, true, FieldVisibilityFilter.GridDetail, CategoryVisibilityFilter.Grid));
            var associatedMetadataLinkTermination = AssociationLinkTerminationService.GetById(linkTerminationId);
            var currenttMetadataType = _metadataTypeService.GetById(metadataTypeId);

            model.MetadataTypeId = metadataTypeId;
            model.MetadataTypeInternalName = currenttMetadataType.InternalName;
            model.LinkTerminationId = linkTerminationId;
            // InitialMetadataLinkTerminationType holds the internal name of the termination that
            // GetAssociatedLinkTermination pairs with the chosen one.
            model.InitialMetadataLinkTerminationType = AssociationLinkTerminationService.GetAssociatedLinkTermination(associatedMetadataLinkTermination).InternalName;
            // Several instances may be selected unless the chosen termination is named "Parent".
            // AllowMultipleSelection applies the same test when the form is posted.
            model.MultipleSelectionAllowed = associatedMetadataLinkTermination.InternalName != "Parent";
            model.AssociationDefinitionId = associationDefinitionId;
            model.FieldValuesInfos.IsReferenceDataAvailable = associationDefinition.IsReferenceData;

            // Only rights that allow edition count when computing the parent ancestry. The model's
            // last Load argument is true only when that ancestry has at least one node.
            var userDomainRoleMetadataRights = ActiveUserRightsProvider.GetNavigationRights().AllUserDomainRoleMetadataRights
                .Where(drmr => drmr.AllowEdition);
            var selectableAncestry = _metadataTypeHierarchyService.GetParentAncestry(metadataTypeId, userDomainRoleMetadataRights.ToList());

            model.Load(null, associationDefinitionStructure, TranslationContext, UserService, null, MetadataInstanceService,
                          MetadataUrlProvider, UpdateWorkflowService, MetadataConsultationModes.AssociationConsultation,
                           null, metadataInstance, selectableAncestry.Nodes.Any());

            return View("~/Areas/Common/Views/Associations/AssociationInstanceAction.cshtml", model);
        }

        /// <summary>
        /// Validates and saves a posted association form. With fromMetadataCreation true, every
        /// exit returns null instead of a view or redirect, so only the notifications and
        /// ModelState changes remain for the caller. The steps run in this order: require a
        /// selection, check its count for new associations, resolve the menu and structure, check
        /// ModelState, check field values, then create or update. Save and update errors are logged
        /// and reported as notifications, and the method still redirects to the initial instance's
        /// page.
        /// </summary>
        internal IActionResult AssociationInstanceActionFromModel(
            AssociationInstanceActionViewModel associationInstanceActionViewModel,
            bool fromMetadataCreation)
        {
            var notificationRegistrator = GetService<IUserNotificationManager>();
            var selectedMetadataInstancesId = new List<long>();
            var navigationRights = ActiveUserRightsProvider.GetNavigationRights();

            Logger.Info("Association instance creation launched");

            // A null selection stops at once with an error notification and re-shows the posted
            // form.
            if (associationInstanceActionViewModel.SelectedMetadataInstancesInGrid == null)
            {
                var notification = new UserNotification("error",
                    UITranslationProvider.GetLabel("UI.AdvancedModule.AssociationInstanceAction", "noSelectedMetadata"), string.Empty);
                notificationRegistrator.RegisterNotification(notification);

                return fromMetadataCreation ? null : View("~/Areas/Common/Views/Associations/AssociationInstanceAction.cshtml", associationInstanceActionViewModel);
            }

            // Turns "3,5,3" into [3, 5]. An empty string or any non-numeric entry makes long.Parse
            // throw FormatException, and this method does not catch it.
            selectedMetadataInstancesId = associationInstanceActionViewModel.SelectedMetadataInstancesInGrid.Split(',').Select(long.Parse).Distinct().ToList();

            var initialMetadataInstanceId = associationInstanceActionViewModel.InitialMetadataInstanceId;

            // A new association needs at least one selected instance, and at most one when the
            // link termination is "Parent". Too many selections add a notification. In both
            // failing cases the user is sent back to a fresh creation form built from the posted
            // ids.
            if (associationInstanceActionViewModel.IsNew)
            {
                var multipleSelectionIsAllowed = AllowMultipleSelection(associationInstanceActionViewModel.LinkTerminationId);
                if (!selectedMetadataInstancesId.Any() || (selectedMetadataInstancesId.Count > 1 && !multipleSelectionIsAllowed))
                {
                    if (selectedMetadataInstancesId.Count > 1 && !multipleSelectionIsAllowed)
                    {
                        var notification = new UserNotification("error",
                            UITranslationProvider.GetLabel("UI.AdvancedModule.AssociationInstanceAction", "multipleSelectionError"), string.Empty);
                        notificationRegistrator.RegisterNotification(notification);
                    }

                    return fromMetadataCreation ? null : RedirectToAction("AssociationInstanceCreate", "Association", new
                    {
                        metadataInstanceId = initialMetadataInstanceId,
                        associationDefinitionId = associationInstanceActionViewModel.AssociationDefinitionId,
                        metadataTypeId = associationInstanceActionViewModel.MetadataTypeId,
                        linkTerminationId = associationInstanceActionViewModel.LinkTerminationId
                    });
                }
            }

            // The initial instance's type provides both the menu key and the page's main label.
            // The definition's Id must be set, or GetValueOrThrow raises with the given message.
            var initialMetadata = MetadataInstanceService.GetById(initialMetadataInstanceId).MetadataType;
            var metadataTypeMenu = _metadataTypeMenuService.GetByMetadataTypeId(initialMetadata.Id.GetValueOrThrow("The metadata Type Id was not set to return the active menu item"));

            associationInstanceActionViewModel.MenuKey = _menuService.GetById(metadataTypeMenu.MenuId).InternalName;
            associationInstanceActionViewModel.MainLabel = initialMetadata.GetLabel();

            var associationDefinition = _associationDefinitionService.GetById(associationInstanceActionViewModel.AssociationDefinitionId.GetValueOrThrow("The value of the association definition:Id was not set to get the structure"));
            var associationDefinitionStructure = AssociationDefinitionStructureService.GetAssociationDefinitionStructure(new AssociationDefinitionStructureParameters(associationDefinition, true, FieldVisibilityFilter.GridDetail, CategoryVisibilityFilter.Grid));

            // On binding errors, the posted values are merged back into the definition structure,
            // so the re-shown form has both the structure and what the user typed.
            if (!ModelState.IsValid)
            {
                Logger.Info("Model state is invalid, Merge structures with values and return the view");
                associationInstanceActionViewModel.FieldValuesInfos.MergeStructureWithUserValues(associationDefinitionStructure, navigationRights);

                return fromMetadataCreation ? null : View("~/Areas/Common/Views/Associations/AssociationInstanceAction.cshtml", associationInstanceActionViewModel);
            }

            // Collects the fields whose posted value fails IsValueValid, reloading each one from
            // the field service so its label can be shown. Each gets a model error keyed by that
            // label with a translated "required" message, and the form is re-shown with the merged
            // structure.
            var requiredFields = associationInstanceActionViewModel.GetAllFieldValues().Where(fieldAndValue => fieldAndValue.IsValueValid(_fieldService) == false).Select(a => _fieldService.GetById(a.Field.Id.GetValueOrThrow())).ToList();

            if (requiredFields.Any())
            {
                foreach (var requiredField in requiredFields)
                {
                    ModelState.AddModelError(requiredField.GetLabel(), UITranslationProvider.GetLabelFormat("UI.AdvancedModule.MetadataInstanceAction", "errorFieldIsRequired", requiredField.GetLabel()));
                }

                associationInstanceActionViewModel.FieldValuesInfos.MergeStructureWithUserValues(associationDefinitionStructure, navigationRights);

                return fromMetadataCreation ? null : View("~/Areas/Common/Views/Associations/AssociationInstanceAction.cshtml", associationInstanceActionViewModel);
            }

            if (associationInstanceActionViewModel.IsNew)
            {
                try
                {
                    // SaveNewAssociations is an iterator, so nothing is created or saved until
                    // string.Join enumerates it. SaveList runs only after the last label is
                    // produced, which puts save failures inside this try as well.
                    var n = SaveNewAssociations(selectedMetadataInstancesId,
                        initialMetadataInstanceId, associationDefinitionStructure,
                        associationInstanceActionViewModel, navigationRights, NavigationContextManager.UserId);
                    // The success message lists one label per created association, such as
                    // "Alpha-Beta, Alpha-Gamma".
                    var notification = new UserNotification("success",
                        UITranslationProvider.GetLabel("UI.AdvancedModule.AssociationInstanceAction", "addSuccessfully")
                    , string.Join(", ", n));
                    notificationRegistrator.RegisterNotification(notification);

                    // For source-target links involving a type shown in the portal menu, the
                    // cached portal menu is removed from session, so it is not reused after the
                    // link is added.
                    if (associationDefinition.AssociationLinkType.InternalName == "SourceTarget")
                    {
                        bool shoulUpdateSessionMenu = associationDefinitionStructure.ElementDefinitions.Any(ed => ed.MetadataType != null && ed.MetadataType.ShowInPortalMenu);
                        if (shoulUpdateSessionMenu)
                        {
                            ContextAccessor.RemoveFromSession(Front.BLL.Session.SessionKeys.PortalMenu);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "Error while trying to create a new association instance");
                    var notification = new UserNotification("error",
                        UITranslationProvider.GetLabel("UI.AdvancedModule.AssociationInstanceAction", "errorCreate"), string.Empty);
                    notificationRegistrator.RegisterNotification(notification);
                }
            }
            else
            {
                try
                {
                    // An update failure is logged with the association's id and reported as an
                    // error notification. Nothing is rethrown, so the redirect below still
                    // happens.
                    UpdateAssociationAndRefreshPortal(associationInstanceActionViewModel, associationDefinitionStructure);
                    var notification = new UserNotification("success",
                        UITranslationProvider.GetLabel("UI.AdvancedModule.AssociationInstanceAction", "updateSuccessfully"), string.Empty);
                    notificationRegistrator.RegisterNotification(notification);
                }
                catch (Exception e)
                {
                    Logger.Error(e, $"Error while trying to update the association instance with id : {associationInstanceActionViewModel.Id.Value}");
                    var notification = new UserNotification("error",
                        UITranslationProvider.GetLabel("UI.AdvancedModule.AssociationInstanceAction", "errorUpdate"), string.Empty);
                    notificationRegistrator.RegisterNotification(notification);
                }
            }

            // Success and failure both return to the initial instance's page, passing its id as
            // both metadataInstanceId and id.
            return fromMetadataCreation ? null : RedirectToAction("MetadataInstanceAction", "Metadata", new { metadataInstanceId = initialMetadataInstanceId, id = initialMetadataInstanceId });
        }

        /// <summary>
        /// One form post serves both creation and editing; the model's IsNew decides which path
        /// runs.
        /// </summary>
        [HttpPost]
        public IActionResult AssociationInstanceAction(AssociationInstanceActionViewModel associationInstanceActionViewModel)
        {
            return AssociationInstanceActionFromModel(associationInstanceActionViewModel, false);
        }

        /// <summary>
        /// Checks whether another association of the same definition, found from the initial
        /// instance and the given termination label, already holds reference data. The association
        /// being edited, given by currentAssociationId, is skipped; on creation that id is null.
        /// The loop stops at the first match, and the flag is returned as CanAddAssociation in the
        /// JSON.
        /// </summary>
        [HttpPost]
        public IActionResult CheckReferenceDataAlreadyExists(long? currentAssociationId, long associationDefinitionId, long initialMetadataInstanceId, string initialMetadataLinkTerminationLabel)
        {
            var existingReferenceData = false;
            var associationDefinition = _associationDefinitionService.GetById(associationDefinitionId);
            var existingsAssociations = _associationInstanceSearchService.GetAssociationsFromMetadataAndLinkTerminationNames(new List<long> { initialMetadataInstanceId }, new List<string> { initialMetadataLinkTerminationLabel })
                .Where(a => a.AssociationDefinitionId == associationDefinition.Id).ToList();
            foreach (var existingAssociation in existingsAssociations)
            {
                if (currentAssociationId != existingAssociation.Id)
                {
                    var referenceDataExist = existingAssociation.FieldValues.GetReferenceDataFieldValue();

                    if (referenceDataExist)
                    {
                        existingReferenceData = true;
                        break;
                    }
                }
            }

            return new JsonResult(new
            {
                CanAddAssociation = existingReferenceData
            });
        }

        /// <summary>
        /// Returns true unless the termination's internal name is "Parent". This matches the
        /// MultipleSelectionAllowed flag the creation form receives.
        /// </summary>
        private bool AllowMultipleSelection(long linkTerminationId)
        {
            var linkTerminationEntity = AssociationLinkTerminationService.GetById(linkTerminationId);
            return linkTerminationEntity.InternalName != "Parent";
        }

        /// <summary>
        /// Creates associations between the initial instance and the selected instances and yields
        /// one label per association, made of its instances' main labels joined by "-". Because it
        /// is an iterator, nothing runs until it is enumerated. SaveList stores the whole batch
        /// only after the last label is yielded, so a caller that stops early saves nothing.
        /// </summary>
        private IEnumerable<string> SaveNewAssociations(IEnumerable<long> selectedMetadataInstancesId,
            long initialMetadataId,
            AssociationDefinitionStructure associationDefinitionStructure,
            AssociationInstanceActionViewModel associationInstanceActionViewModel,
            INavigationRightsCache navigationRights,
            long? userId)
        {
            List<AssociationInstance> associationsToSave = new List<AssociationInstance>();

            // Create an association instance for each selected metadata instance
            var newAssociations =
                _associationInstanceManagementService.CreateNewAssociations(selectedMetadataInstancesId,
                                                                                                    initialMetadataId,
                                                                                                    associationDefinitionStructure.AssociationDefinition,
                                                                                                    associationInstanceActionViewModel.LinkTerminationId);
            foreach (var newAssociation in newAssociations)
            {
                //Merge the association saved in the model by the informations from the database
                associationInstanceActionViewModel.FieldValuesInfos.MergeStructureWithUserValues(associationDefinitionStructure, navigationRights);

                //Add the values to the Association
                FieldValueOperations(associationInstanceActionViewModel, newAssociation.AssociationDefinition, newAssociation.FieldValues);

                associationsToSave.Add(newAssociation);

                // Each label costs one instance lookup per element. MetadataId.Value throws if an
                // element has no instance id.
                var instanceElements = newAssociation.InstanceElements.Select(m => MetadataInstanceService.GetById(m.MetadataId.Value));
                yield return string.Join("-", instanceElements.Select(m => m.GetMainLabel()));
            }

            // A single SaveList call stores every new association with the acting user's id.
            _associationInstanceManagementService.SaveList(associationsToSave, userId);
        }

        /// <summary>
        /// Deletes one association through GenericAssociationInstanceDelete and returns to the
        /// initial instance's page with the back button shown. A null result registers no
        /// notification.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult AssociationInstanceDelete(long id, long InitialMetadataInstanceId)
        {
            var notificationRegistrator = GetService<IUserNotificationManager>();

            var delete = GenericAssociationInstanceDelete(id, InitialMetadataInstanceId, true);

            //Add the temp message in the session before redirecting the user
            if (delete != null)
            {
                notificationRegistrator.RegisterNotification(delete);
            }

            return RedirectToAction("MetadataInstanceAction", "Metadata", new { metadataInstanceId = InitialMetadataInstanceId, displayBackButton = true });
        }

        /// <summary>
        /// Deletes several associations in one call and returns one notification per result as
        /// JSON.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult DeleteAssociatedMetadataList(List<long> selectedItems)
        {
            var notifications = new List<UserNotification>();
            var notificationType = string.Empty;

            var results = _associationInstanceManagementService
                .DeleteAssociationInstanceList(selectedItems, NavigationContextManager.User);

            // Each message template comes from the enum's description and is filled with {0} the
            // link type label, {1} the first metadata names and {2} the last metadata name. A
            // result that is neither valid nor invalid gets an empty message. It keeps the
            // notification type of the previous result, or an empty type if it is the first.
            foreach (var deleteResult in results.ToList())
            {
                var notificationMessage = string.Empty;

                if (deleteResult.AssociationInstanceResultEnum == AssociationInstanceResultEnum.AssociationDeletionValid)
                {
                    notificationMessage = EnumTools.GetDescription(AssociationInstanceResultEnum.AssociationDeletionValid);
                    notificationType = "success";
                }
                else if (deleteResult.AssociationInstanceResultEnum == AssociationInstanceResultEnum.AssociationDeletionInvalid)
                {
                    notificationMessage = EnumTools.GetDescription(AssociationInstanceResultEnum.AssociationDeletionInvalid);
                    notificationType = "error";
                }

                var notificationFormatedMessage = string.Format(notificationMessage, deleteResult.LinkTypeLabel , deleteResult.FirstMetadataNames, deleteResult.LastMetadataName);
                var notification = new UserNotification(notificationType, notificationFormatedMessage);
                notifications.Add(notification);
            }


            return Json(notifications);
        }

        /// <summary>
        /// Builds a deletion message by filling textStructure with the link type label, a first
        /// label and a last label, chosen by link type. ParentChild gives parent then child, and
        /// SourceTarget gives source then target. Neutral gives the other elements' labels joined
        /// by ", " and then the first element's label. Unknown link types log a warning and leave
        /// both labels empty. First throws if an expected termination is missing.
        /// </summary>
        private string GenerateDeleteTextForNotification(string textStructure, List<AssociationInstanceElement> instanceElements, AssociationLinkType associationLinkType)
        {
            var firstInstanceLabel = string.Empty;
            var lastInstanceLabel = string.Empty;
            switch (associationLinkType.InternalName)
            {
                case "ParentChild":
                    {
                        var parentMetadata = instanceElements.First(ie => ie.ElementDefinition.AssociationLinkTermination.InternalName == "Parent").Metadata;
                        firstInstanceLabel = parentMetadata.GetMainLabel();
                        var childMetadata = instanceElements.First(ie => ie.ElementDefinition.AssociationLinkTermination.InternalName == "Child").Metadata;
                        lastInstanceLabel = childMetadata.GetMainLabel();
                        break;
                    }

                case "SourceTarget":
                    {
                        var sourceMetadata = instanceElements.First(ie => ie.ElementDefinition.AssociationLinkTermination.InternalName == "Source").Metadata;
                        firstInstanceLabel = sourceMetadata.GetMainLabel();
                        var targetMetadata = instanceElements.First(ie => ie.ElementDefinition.AssociationLinkTermination.InternalName == "Target").Metadata;
                        lastInstanceLabel = targetMetadata.GetMainLabel();
                        break;
                    }

                case "Neutral":
                    {
                        var searchMetadata = instanceElements.First().Metadata;
                        lastInstanceLabel = searchMetadata.GetMainLabel();
                        // RemoveAt changes the list the caller passed in by dropping its first
                        // element.
                        instanceElements.RemoveAt(0);
                        firstInstanceLabel = string.Join(", ", instanceElements.Select(ie => ie.Metadata.GetMainLabel()));
                        break;
                    }

                default:
                    Logger.Warn("Unknown associationlinkType : " + associationLinkType.InternalName + "(ID : " + associationLinkType.Id + ")");
                    break;
            }

            return string.Format(textStructure, associationLinkType.GetLabel(), firstInstanceLabel, lastInstanceLabel);
        }

        [HttpPost]
        public IActionResult FilterByMetadataTypeAncestry(string ancestry, bool createMetadata = false, long? associatedMetadataLinkTermianisonId = null)
        {
            if (string.IsNullOrEmpty(ancestry))
            {
                return Json(new UserNotification("error", UITranslationProvider.GetLabel("Generic.Errors", "errorInRequest")));
            }

            // The ancestry arrives as ids joined by "-" and is reversed after the types are
            // loaded. Example: "1-2-3-4" with createMetadata false gives types [4, 3, 2, 1]; since
            // 4 > 2, the types 4 and 3 become dropdowns and 2 and 1 form the hierarchy. With
            // createMetadata true, only 1 stays in the hierarchy. With two ids or fewer and false,
            // every type goes to the hierarchy and the dropdown list stays null. A non-numeric id
            // makes Convert.ToInt64 throw.
            var metadataTypeIds = ancestry.Split('-').Select(id => Convert.ToInt64(id)).ToList();
            var metadataTypeAscendency = metadataTypeIds.Select(id => _metadataTypeService.GetById(id)).Reverse().ToList();

            List<MetadataType> metadataTypeForDropDown = null;
            List<MetadataType> metadataTypeForHierarchy = null;

            var
                minimumMetadataSelectedHierarchy = createMetadata ? 1 : 2; // We always need to display the field selectors for all metadata types in hierarchy, excepted for metadata created on the last step of the navigation wich correspond to "metadata (select the child before the last) - asociatedmetadata (the last)"
            if (metadataTypeIds.Count > minimumMetadataSelectedHierarchy)
            {
                var numberOfDropdown = metadataTypeIds.Count() - minimumMetadataSelectedHierarchy;

                metadataTypeForDropDown = metadataTypeAscendency.GetRange(0, (int)numberOfDropdown);
                // Types are split by Id, so a type that appears twice in the ancestry ends up only
                // among the dropdowns.
                metadataTypeForHierarchy = metadataTypeAscendency.Where(metadataType => !metadataTypeForDropDown.Any(m => m.Id == metadataType.Id)).ToList();
            }
            else
            {
                metadataTypeForHierarchy = metadataTypeAscendency;
            }

            var model = new MetadataTypesAncestryFiltersModel() { FromCreationOfMetadata = createMetadata, AssociatedMetadataLinkTerminaisonId = associatedMetadataLinkTermianisonId };
            model.Load(metadataTypeForDropDown, metadataTypeForHierarchy);

            return PartialView("_FilterMetadataTypeAncestry", model);
        }

        /// <summary>
        /// Lists instances of a type for a dropdown, limited to domains the user may read and
        /// workflow states the user is allowed. With parents selected, it returns their children of
        /// that type along with each parent's label. Otherwise it returns every instance of the
        /// type that passes the filter. An unknown type returns an error notification as JSON.
        /// </summary>
        [HttpPost]
        public IActionResult GetDropDownData(long metadataTypeId, List<long> metadataInstanceSelected)
        {
            var metadataType = _metadataTypeService.GetById(metadataTypeId, true);
            var metadataInstancesList = new List<MetadataInstancesHierarchyViewModel>();
            if (metadataType == null)
            {
                return Json(new UserNotification("error", UITranslationProvider.GetLabel("Generic.Errors", "errorInRequest")));
            }

            // The domain limit and the state limit are combined into one MetadataRightFilter,
            // which both branches use.
            var allowedDomainsId = GetdomainsRight(metadataType);
            var allowedStates = _workflowEngine.GetAllowedState(NavigationContextManager.User).ToList();

            var metadataFilter = new MetadataRightFilter(allowedDomainsId, allowedStates);

            if (metadataInstanceSelected.Any())
            {
                var childMetadataInstances = _associationInstanceSearchService.FindAllChildMetadataInstances(metadataInstanceSelected, metadataFilter, metadataType);

                metadataInstancesList.AddRange(childMetadataInstances.Select(m => new MetadataInstancesHierarchyViewModel()
                {
                    MetadataInstanceMainLabel = m.ChildMetadataInstance.GetMainLabel(),
                    MetadataInstanceId = m.ChildMetadataInstance.Id.Value,
                    DomainLabel = _domainService.GetById(m.ChildMetadataInstance.GetDomainId().Value).GetLabel(),
                    MetadataInstanceParentLabel = m.ParentMetadataInstance.GetMainLabel()
                }));
            }
            else
            {
                var metadataInstances = _metadataInstanceSearchService.GetAllFor(metadataType, metadataFilter);
                metadataInstancesList.AddRange(metadataInstances.Select(m => new MetadataInstancesHierarchyViewModel()
                {
                    MetadataInstanceMainLabel = m.GetMainLabel(),
                    MetadataInstanceId = m.Id.Value,
                    DomainLabel = _domainService.GetById(m.GetDomainId().Value).GetLabel()
                }));
            }

            return Json(metadataInstancesList);
        }

        /// <summary>
        /// Feeds the Kendo grid of instances the user can link. Results are limited to readable
        /// domains and allowed states. Instances already linked to the current one through this
        /// definition are left out. When the link ends on a child, instances that are already a
        /// child in this definition are also left out. ToDataSourceResult applies the request's
        /// paging, sorting and filtering to the list in memory.
        /// </summary>
        [HttpPost]
        public IActionResult GetGridData(long associationDefinitionId, long metadataInstanceCurrentAssociatied, long metadataTypeLinkId, long metadataTypeId, List<long> metadataInstanceSelected, [DataSourceRequest] DataSourceRequest request, bool HaveMandatoryParents = false, bool creationMetadata = false, long? associatedMetadataLinkTerminaisonId = null, bool lastGrid = false)
        {
            var metadataType = _metadataTypeService.GetById(metadataTypeId, true);
            var metadataInstancesList = new List<MetadataInstancesHierarchyViewModel>();
            if (metadataType == null)
            {
                return Json(new UserNotification("error", UITranslationProvider.GetLabel("Generic.Errors", "errorInRequest")));
            }

            // If metadatatype is mandatory but was not selected by user and there are some metadataInstance selected so we can't return results for child
            if (HaveMandatoryParents && !metadataInstanceSelected.Any())
            {
                return Json(metadataInstancesList.ToDataSourceResult(request));
            }

            var allowedDomainsId = GetdomainsRight(metadataType);
            var allowedStates = _workflowEngine.GetAllowedState(NavigationContextManager.User).ToList();
            var metadataInsancesExcluded = new List<long>();
            AssociationDefinition associationDefinition = null;
            var nextLastGrid = false;

            // When the grid lists the current instance's own type outside metadata creation, the
            // instances it is already linked with through this definition are collected for
            // exclusion. Example: if instance 5 is linked to 8 and 9, those two are left out.
            // These reads go to the database.
            if (metadataTypeId == metadataTypeLinkId && !creationMetadata)
            {
                var currentMetadataInstance = MetadataInstanceService.GetByIdFromDataBase(metadataInstanceCurrentAssociatied);
                var associationsIds = _associationInstanceElementService.GetByMetadataIds(new List<long> { currentMetadataInstance.Id.Value }).Select(aie => aie.AssociationId.Value).Distinct().ToList();
                var associations = AssociationInstanceService.GetByIdsFromDataBase(associationsIds).Where(a => a.AssociationDefinitionId == associationDefinitionId);

                metadataInsancesExcluded = associations.SelectMany(a => a.InstanceElements.Select(m => m.MetadataId.Value).Where(m => m != currentMetadataInstance.Id)).ToList();
            }

            if (metadataInstanceSelected.Any())
            {
                var metadataInstances = MetadataInstanceService.GetByIdsFromDataBase(metadataInstanceSelected, true);
                var associatedIds = _associationInstanceElementService.GetByMetadataIds(metadataInstanceSelected).Select(aie => aie.AssociationId.Value).Distinct().ToList();
                var associations = AssociationInstanceService.GetByIdsFromDataBase(associatedIds);

                var childMetadataInstances = new List<ParentChildMetadataResult>();
                // For each selected parent, this keeps the associations where that parent is on
                // the "Parent" end and some "Child" end is in an allowed domain and state; an
                // instance with no state passes. It then takes every element of the requested type
                // that is not itself selected and pairs it with that parent. GetDomainId().Value
                // throws for a child with no domain.
                foreach (var parentMetadataInstance in metadataInstances)
                {
                    var childInstanceFromOneParent = associations.Where(x => x.InstanceElements.Any(e => ( e.ElementDefinition.AssociationLinkTermination.InternalName == "Parent") && parentMetadataInstance.Id==e.MetadataId)
                            && x.InstanceElements.Any(e => (e.ElementDefinition.AssociationLinkTermination.InternalName == "Child") && allowedDomainsId.Contains(e.Metadata.GetDomainId().Value) && (!e.Metadata.StateId.HasValue || allowedStates.Contains(e.Metadata.StateId.Value)))).SelectMany(i => i.InstanceElements
                        .Where(e => (!metadataInstanceSelected.Contains(e.MetadataId.Value)) && (e.Metadata.MetadataTypeId == metadataTypeId)).Select(m => new ParentChildMetadataResult
                            {
                                ChildMetadataInstance = m.Metadata,
                                ParentMetadataInstance = parentMetadataInstance
                            })).ToList();
                    childMetadataInstances.AddRange(childInstanceFromOneParent);
                }


                if (metadataInsancesExcluded.Any())
                {
                    childMetadataInstances = childMetadataInstances.Where(m => !metadataInsancesExcluded.Contains(m.ChildMetadataInstance.Id.Value)).ToList();
                }
                
                // With parents selected, the already-has-parent filter applies only to the last
                // grid of a link that ends on a child. Without parents, it applies whenever the
                // link ends on a child.
                nextLastGrid = associatedMetadataLinkTerminaisonId == AssociationLinkTerminationService.GetByName("Child").Id && lastGrid;
                
                if (nextLastGrid)
                {
                    associationDefinition = associationDefinition ?? _associationDefinitionService.GetById(associationDefinitionId);
                    var childMetadataList = childMetadataInstances.Select(pcm => pcm.ChildMetadataInstance).ToList();
                    var childMetadataInstancesIdsWithoutParent = CheckMetadataNotAlreadyHasParent(childMetadataList, associationDefinition).Select(m => m.Id);
                    childMetadataInstances = childMetadataInstances.Where(pcm => childMetadataInstancesIdsWithoutParent.Contains(pcm.ChildMetadataInstance.Id)).ToList();
                }
                
                // Each row keeps its parent's label. A child found under two selected parents
                // appears twice, once per parent.
                metadataInstancesList.AddRange(childMetadataInstances.Select(m => new MetadataInstancesHierarchyViewModel()
                {
                    MetadataInstanceMainLabel = m.ChildMetadataInstance.GetMainLabel(),
                    MetadataInstanceId = m.ChildMetadataInstance.Id.Value,
                    MetadataInstanceParentLabel = m.ParentMetadataInstance.GetMainLabel(),
                    DomainLabel = _domainService.GetById(m.ChildMetadataInstance.GetDomainId().Value).GetLabel()
                }));
            }
            else
            {
                var metadataFilter = new MetadataRightFilter(allowedDomainsId, allowedStates);
                var metadataInstances = _metadataInstanceSearchService.GetAllFor(metadataType, metadataFilter);
                // Without parents, the current instance itself is always removed, along with the
                // excluded ones.
                metadataInstances = metadataInstances.Where(m => !metadataInsancesExcluded.Any(id => id == m.Id.Value) && m.Id != metadataInstanceCurrentAssociatied).ToList();

                nextLastGrid = associatedMetadataLinkTerminaisonId == AssociationLinkTerminationService.GetByName("Child").Id;
                
                if (nextLastGrid)
                {
                    associationDefinition = associationDefinition ?? _associationDefinitionService.GetById(associationDefinitionId);
                    metadataInstances = CheckMetadataNotAlreadyHasParent(metadataInstances.ToList(), associationDefinition);
                }
                
                // Rows built here carry no parent label.
                metadataInstancesList.AddRange(metadataInstances.Select(m => new MetadataInstancesHierarchyViewModel()
                {
                    MetadataInstanceMainLabel = m.GetMainLabel(),
                    MetadataInstanceId = m.Id.Value,
                    DomainLabel = _domainService.GetById(m.GetDomainId().Value).GetLabel()
                }));
            }

            return Json(metadataInstancesList.ToDataSourceResult(request));
        }

        /// <summary>
        /// Returns the instances that are not yet in a non-parent element of any association of
        /// this definition. The parent-side element definition is the first one with
        /// IsParentOrSource; if there is none, the id is null and every element counts. Example:
        /// associations 10→20 and 10→30, with 10 on the parent end, remove 20 and 30 but keep 10.
        /// </summary>
        private List<MetadataInstance> CheckMetadataNotAlreadyHasParent(List<MetadataInstance> metadataInstances, AssociationDefinition associationDefinition)
        {
            var parentAssociationElementDefinitionId = associationDefinition.ElementDefinitions.FirstOrDefault(ed => ed.IsParentOrSource)?.Id;

            var childMetadatainstancesIdsWithParent = _associationInstanceSearchService.GetAllForDefinitionFromDb(IEnumerableTools.SingleItemAsList(associationDefinition))
                                                        .SelectMany(ai => ai.InstanceElements.Where(ie => ie.AssociationElementDefinitionId != parentAssociationElementDefinitionId).Select(m => m.MetadataId)).Distinct();


            return metadataInstances.Where(m => !childMetadatainstancesIdsWithParent.Contains(m.Id)).ToList();
        }

        /// <summary>
        /// Returns the distinct domains where the user has read rights on this type through one of
        /// the selected roles, limited to domains across the user's domain groups. A right with no
        /// DomainId or RoleId makes GetValueOrThrow raise, and metadataType.Id.Value throws if the
        /// type has no Id.
        /// </summary>
        private List<long> GetdomainsRight(MetadataType metadataType)
        {
            var domainCrossPlatform = ActiveUserRightsProvider.GetNavigationRights().AllDomainsAcrossDomainGroups;
            var selectedRoles = NavigationContextManager.SelectedRoleIds.ToList();

            var domainWithRightsUser = ActiveUserRightsProvider.GetNavigationRights().AllUserDomainRoleMetadataRights
                .Where(
                    drmr => drmr.AllowRead
                    && drmr.MetadataTypeId == metadataType.Id.Value
                    && domainCrossPlatform.Contains(drmr.DomainId.GetValueOrThrow())
                    && selectedRoles.Contains(drmr.RoleId.GetValueOrThrow()));
            var domains = domainWithRightsUser.Select(drmr => drmr.DomainId.GetValueOrThrow()).Distinct().ToList();

            return domains;
        }
    }
}
