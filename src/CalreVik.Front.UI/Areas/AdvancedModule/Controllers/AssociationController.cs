/*
 * Serves the advanced-module screens that list, create, edit and delete association instances
 * between metadata instances. It also serves the JSON and partial-view endpoints that feed the
 * association pickers. GET actions build an AssociationInstanceActionViewModel from services and
 * render the shared association view. The POST path validates the posted model, saves new
 * associations or updates an existing one, registers a user notification and redirects back to the
 * metadata page. Grid and drop-down endpoints filter candidate instances by the user's readable
 * domains, allowed workflow states and existing parent links, while the breadcrumb trail is kept
 * in session between requests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using KellermanSoftware.CompareNetObjects;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using CalreVik.BLL.Core.Collections.MetadataInstances;
using CalreVik.BLL.Core.Criteria.Meta;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.DynamicGrid;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Factories.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Core.Services.Abstractions.DynamicGrid;
using CalreVik.BLL.Core.Services.Abstractions.ValueList;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.Associations.AssociationInstanceManagement;
using CalreVik.BLL.Services.Associations.DefinitionSearch;
using CalreVik.BLL.Services.Associations.InstanceSearch;
using CalreVik.BLL.Services.Associations.Security;
using CalreVik.BLL.Services.Associations.Structure;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.Meta.Criteria;
using CalreVik.BLL.Services.Meta.Fields;
using CalreVik.BLL.Services.Meta.InstanceSearch;
using CalreVik.BLL.Services.Meta.MetadataTypes.Hierarchy;
using CalreVik.BLL.Services.Meta.Structure;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.BLL.Services.Security;
using CalreVik.BLL.Services.Workflows.UpdateWorkflow;
using CalreVik.BLL.Services.Workflows.WorkflowsEngine;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Helpers;
using CalreVik.Front.BLL.MVC.Navigation;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.UI.Areas.AdvancedModule.Models;
using CalreVik.Front.UI.Areas.AdvancedModule.Models.Association;
using CalreVik.Front.UI.Areas.Common.Controllers;
using CalreVik.Front.UI.Areas.Common.Models.Associations;
using CalreVik.Front.UI.Areas.Common.Models.FieldValues;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.Contracts.Constants.Licences;
using CalreVik.Front.BLL.FileAttachment;
using CalreVik.Front.BLL.Notification;
using CalreVik.Front.BLL.Session;
using Newtonsoft.Json;
using NLog;
using BreadCrumbElementViewModel = CalreVik.Front.UI.Areas.AdvancedModule.Models.BreadCrumbElementViewModel;

namespace CalreVik.Front.UI.Areas.AdvancedModule.Controllers
{
    /// <summary>
    /// Requests reach this controller only when the licence module and feature named in these
    /// attributes are granted; its routes live in the AdvancedModule area.
    /// </summary>
    [LicenceRequirement(new[] { LicenceModuleCode.A })]
    [Area("AdvancedModule")]
    [FeatureRequirement("FunctionalityAccess_AdvancedModule")]
    public class AssociationController : AssociationControllerBase
    {
        // One static NLog logger shared by every instance of this controller, used for info and
        // error traces of creation, update and display.
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        // Services stored privately here; members used below without an underscore prefix
        // (MetadataInstanceService, AssociationInstanceService, FieldService, FieldValueEvaluator
        // and others) come from AssociationControllerBase.
        private readonly IAssociationInstanceSearchService _associationInstanceSearchService;
        private readonly IMetadataTypeService _metadataTypeService;
        private readonly IAssociationDefinitionService _associationDefinitionService;
        private readonly IAssociationInstanceManagementService _associationInstanceManagementService;
        private readonly IMetadataInstanceSearchService _metadataInstanceSearchService;
        private readonly IMetadataTypeMenuService _metadataTypeMenuService;
        private readonly IMenuService _menuService;
        private readonly IFieldService _fieldService;
        private readonly IMetadataTypeHierarchyService _metadataTypeHierarchyService;
        private readonly IDomainService _domainService;
        private readonly IUncrossedTableUpdateService _uncrossedTableUpdateService;
        private readonly IAssociationInstanceElementService _associationInstanceElementService;
        private readonly IWorkflowEngine _workflowEngine;
        private readonly ILanguageService _languageService;

        // Every dependency arrives by injection; most are forwarded to the base constructor, and
        // those this class calls directly are also kept in the private fields below.
        public AssociationController(IAssociationDefinitionSearchService associationDefinitionSearchService,
            IAssociationInstanceSearchService associationInstanceSearchService,
            IMetadataStructureWithRightsService metadataStructureWithRightsService, IMetadataTypeService metadataTypeService,
            IMetadataInstanceService metadataInstanceService, IAssociationDefinitionService associationDefinitionService,
            IAssociationInstanceManagementService associationInstanceManagementService,
            IMetadataInstanceSearchService metadataInstanceSearchService,
            IAssociationDefinitionStructureService associationDefinitionStructureService,
            IMetadataTypeMenuService metadataTypeMenuService, IAssociationInstanceService associationInstanceService,
            IMenuService menuService, IFieldService fieldService, IUserService userService,
            FieldValueFactory fieldValueFactory, IFieldValueEvaluator fieldValueEvaluator,
            IAssociationLinkTerminationService associationLinkTerminationService,
            IMetadataTypeHierarchyService metadataTypeHierarchyService, IDomainService domainService,
            IAssociationVisibilityService associationVisibilityService,
            IMetadataFileAttachmentUpdateService metadataFileAttachmentUpdateService,
            IFieldRightsService fieldRightsService, IUncrossedTableUpdateService uncrossedTableUpdateService,
            IRoleService roleService, IAssociationLinkTypeService associationLinkTypeService,
            IAssociationInstanceElementService associationInstanceElementService, IWorkflowEngine workflowEngine,
            IMetadataUrlProvider metadataUrlProvider, IUpdateWorkflowService updateWorkflowService,
            ILanguageService languageService) : base(metadataStructureWithRightsService,
            metadataInstanceService, associationDefinitionSearchService, metadataTypeService,
            associationDefinitionService, associationInstanceSearchService, fieldValueEvaluator, userService,
            associationInstanceService, associationInstanceManagementService, fieldService,
            associationDefinitionStructureService, metadataFileAttachmentUpdateService, associationVisibilityService,
            associationLinkTerminationService, fieldRightsService, fieldValueFactory, roleService, domainService,
            associationLinkTypeService, metadataUrlProvider, updateWorkflowService)
        {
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
        
        // Fetches, in one service call, the values of reference fields for every associated
        // instance of one metadata type. Only fields with a non-empty ReferenceField are
        // requested, in the current translation language. An associated instance without an Id
        // makes GetValueOrThrow throw. The result is a list of per-instance entries, each holding
        // the parent values for the requested field names.
        private List<MetadataInstanceParentField> RetrieveParentFields(List<Field> fields, List<AssociatedMetadata> associatedMetadataInstances, long metadataTypeId)
        {
            var fieldsNames = fields.Where(f => !string.IsNullOrEmpty(f.ReferenceField)).Select(f => f.InternalName).ToList();
            if (fieldsNames.Any())
            {
                var metadataInstanceIds = associatedMetadataInstances.Select(m => m.MetadataInstance.Id.GetValueOrThrow("Unable to resolve metadata instance id")).ToList();
                var referenceFieldData = new ReferenceFieldListParameter()
                {
                    MetadataTypeId = metadataTypeId,
                    MetadataInstancesIds = metadataInstanceIds,
                    LanguageId = TranslationContext.GetTranslationLanguageId(),
                    InternalNameFields = fieldsNames
                };

                return _uncrossedTableUpdateService.GetParentFields(referenceFieldData).ToList();
            }

            // Null rather than an empty list when no reference field exists; the caller tests
            // parentFields for null before reading it.
            return null;
        }
        
        // Appends one column model and one value model for a field stored on the association
        // itself rather than on the metadata instance. The value is read in the translation
        // language, falling back to the default language, with allowMissing set. Both lists grow
        // by one item each, so index i of fieldModels and index i of fieldValueModels describe the
        // same field.
        private void LoadAssociationField(AssociationInstance association, Field field,
            List<FieldGridViewModel> fieldModels, List<FieldValueGridViewModel> fieldValueModels,
            ILanguageService languageService, IValueListChoiceService valueListChoiceService)
        {
            var fieldValue = association.FieldValues.GetActiveFieldValueWithFallbackLanguage(field, TranslationContext.GetTranslationLanguageId(), languageService.GetDefaultLanguageId(), allowMissing: true);
            
            var fieldModel = new FieldGridViewModel();
            fieldModel.Load(field);
            fieldModels.Add(fieldModel);

            var fieldValueModel = new FieldValueGridViewModel();
            fieldValueModel.Load(field, fieldValue, FieldValueEvaluator,
                DataTypeConversionManager, valueListChoiceService);
            fieldValueModels.Add(fieldValueModel);
        }

        // Renders the association grid partial for one metadata instance: the model of associated
        // types comes from InnerLoadAssociatedMetadataTypeModel, optionally narrowed by
        // familyFilterId, and its rows are then filled from the instance's associations.
        [HttpGet]
        public IActionResult GetAssociationForMetadata(long metadataInstanceId, long? familyFilterId = null)
        {
            var metadataInstance =
                MetadataInstanceService.GetById(metadataInstanceId, false,
                    false);
            var model = InnerLoadAssociatedMetadataTypeModel(metadataInstance, familyFilterId, false);

            // Associations are looked up with the instance's DeletionId as well as its id, so the
            // search matches the deletion state of the instance.
            IList<AssociationInstance> associationInstances = _associationInstanceSearchService.GetByMetadataIdAndDeletionId(metadataInstanceId, metadataInstance.DeletionId);

            LoadAssociatedMetadataInstances(associationInstances, model, metadataInstance);

            return PartialView("~/Areas/AdvancedModule/Views/Metadata/_AssociationGrid.cshtml", model);
        }

        // Fills each associated-type entry of the model with one grid row per visible associated
        // instance. Associations are first bucketed by the element definition of their other side.
        // Then, for every element definition id listed on an entry, the matching bucket is
        // filtered for visibility, the visible fields of the associated type are resolved, and
        // each row is built from the instance's field values followed by the association's own
        // field values.
        private void LoadAssociatedMetadataInstances(IList<AssociationInstance> associations, AssociatedMetadataTypeListViewModel model, MetadataInstance metadataInstance)
        {
            // Key is the AssociationElementDefinitionId of the first element whose MetadataId is
            // not the current instance, that is, the definition of the other side. Example: an
            // association with elements (instance 7, definition 3) and (instance 42, definition
            // 5), seen from instance 7, lands under key 5. First throws when every element points
            // at the current instance.
            var associationsByDefinitions = associations
                .GroupBy(a => a.InstanceElements.First(ie => ie.MetadataId != metadataInstance.Id)
                    .AssociationElementDefinitionId!.Value)
                .ToDictionary(g => g.Key, g => g.ToList());

            // Roles, active domain and navigation rights are read once here and reused for every
            // type and association in the nested loops.
            var userRoleIds = NavigationContextManager.SelectedRoleIds.ToList();
            var domainId = NavigationContextManager.ActiveDomain.Id!.Value;
            var navigationRights = ActiveUserRightsProvider.GetNavigationRights();
            var allUserDomainsCrossedDomainsGroup = navigationRights.AllDomainsAcrossDomainGroups;

            // Both contexts must be set before the GetUrl and value Load calls in the loops, which
            // produce URLs and evaluated values based on them.
            MetadataUrlProvider.SetContext(MetadataRedirectionModes.AdvancedSheet, navigationRights.HavePortalAccess, navigationRights.HaveAdvancedModuleAccess);
            // All definitions keyed by Id, used later to test IsReferenceData per associated type;
            // the indexer throws if an entry's AssociationDefinitionId is not among them.
            var associationsDefinitions = _associationDefinitionService.GetAll().ToDictionary(ad => ad.Id);
            FieldValueEvaluator.SetContext(MetadataConsultationModes.AdvancedModule, new UserRights(navigationRights), NavigationContextManager.User);
            
            foreach (var amt in model.AssociatedMetadataTypes)
            {
                foreach (var associationDefinitionId in amt.AssociationElementDefinitionIds)
                {
                    // No association uses this element definition, so this definition adds no
                    // rows.
                    if (!associationsByDefinitions.TryGetValue(associationDefinitionId, out var associationsFromDefinition))
                        continue;

                    // Keeps only the associations the user may see, judged on selected roles, the
                    // single active domain, navigation rights and the current user.
                    var associatedMetadataList = AssociationVisibilityService.SelectVisibleAssociationsForUser(metadataInstance,
                        userRoleIds, new List<long> { domainId }, navigationRights, NavigationContextManager.User, associationsFromDefinition,
                        false);

                    if (!associatedMetadataList.Any())
                        continue;

                    // All visible entries of one element definition are treated as one metadata
                    // type, taken from the first entry; fields and parent values are computed once
                    // for that type and shared by its rows.
                    var metadataType = associatedMetadataList.FirstOrDefault()?.MetadataInstance.MetadataType;

                    var fields = GetVisibleFieldsForMetadataType(metadataType,
                        userRoleIds, navigationRights, allUserDomainsCrossedDomainsGroup);
                    // Batch lookup of reference-field values for all visible instances of this
                    // type; null when the type has no reference field.
                    var parentFields = RetrieveParentFields(fields, associatedMetadataList, metadataType.Id.GetValueOrThrow("Unable to resolve metadata type Id"));

                    foreach (var associatedMetadata in associatedMetadataList)
                    {
                        var fieldModels = new List<FieldGridViewModel>();
                        var fieldValueModels = new List<FieldValueGridViewModel>();
                        var metadataInstanceAssociated = associatedMetadata.MetadataInstance;
                        var associationAssociated = associatedMetadata.Association;

                        // An entry lacking either its instance or its association produces no row.
                        if (metadataInstanceAssociated == null || associationAssociated == null)
                            continue;

                        // Edit link for the associated instance, built in the AdvancedSheet mode
                        // set before the loops.
                        var editUrl = MetadataUrlProvider.GetUrl(metadataInstanceAssociated);

                        // One column and one value per visible field, so the row's leading columns
                        // follow the order of fields.
                        foreach (var field in fields)
                        {
                            var fieldModel = new FieldGridViewModel();
                            fieldModel.Load(field);
                            fieldModels.Add(fieldModel);
                            var fieldValue = string.Empty;
                            var fieldValueModel = new FieldValueGridViewModel();
                            // Reference fields take their text from the batch lookup instead of
                            // the instance's own field values; when parentFields is null they go
                            // to the else branch and load like ordinary fields.
                            if (!string.IsNullOrEmpty(field.ReferenceField) && parentFields != null)
                            {
                                // Finds the lookup entry for this instance by id; without an
                                // entry, fieldValue stays an empty string.
                                var parentField = parentFields.FirstOrDefault(mpf => mpf.MetadataInstanceId == associatedMetadata.MetadataInstance.Id.GetValueOrThrow("Unable to resolve metadata instance id"));
                                if (parentField != null)
                                {
                                    fieldValue = parentField.ParentFields.Where(pf => pf.InternalName == field.InternalName).Select(pf => pf.ValueField).FirstOrDefault();
                                    // A missing value for this field name also becomes an empty
                                    // string, so LoadWithParentField never receives null.
                                    fieldValue = fieldValue == null ? "" : fieldValue;
                                }
                                fieldValueModel.LoadWithParentField(field, fieldValue, editUrl);
                            }
                            else
                            {
                                // A deleted instance shows the value that was active before its
                                // deletion, identified by its DeletionId; a live instance shows
                                // its current active value. Both fall back from the translation
                                // language to the default language.
                                var currentFieldValue = metadataInstanceAssociated.IsDeleted
                                    ? metadataInstanceAssociated.FieldValues
                                        .GetActiveFieldValueBeforeDeletionWithFallbackLanguage(
                                            field, metadataInstanceAssociated.DeletionId!.Value,
                                            TranslationContext.GetTranslationLanguageId(),
                                            _languageService.GetDefaultLanguageId())
                                    : metadataInstanceAssociated.FieldValues.GetActiveFieldValueWithFallbackLanguage(field, TranslationContext.GetTranslationLanguageId(), _languageService.GetDefaultLanguageId(), allowMissing: true);

                                fieldValueModel.Load(field, currentFieldValue, FieldValueEvaluator,
                                    DataTypeConversionManager, ValueListChoiceService, editUrl);
                            }
                            
                            fieldValueModels.Add(fieldValueModel);
                        }

                        // The row model is loaded and added first; the association's own fields
                        // are appended afterwards to the same two lists passed to it here.
                        var associatedMetadataStructureGridViewModel = new AssociatedMetadataStructureGridViewModel();
                        associatedMetadataStructureGridViewModel.Load(associatedMetadata, fieldModels, fieldValueModels,
                            metadataInstance.Id!.Value, amt.AssociationLinkTerminationId);
                        
                        amt.AssociatedMetadata.Add(associatedMetadataStructureGridViewModel);

                        // Structure of the association's own definition with all fields and only
                        // non-deleted categories; every field in it becomes an extra column of the
                        // row.
                        var parameters = new AssociationDefinitionStructureParameters(
                            associationAssociated.AssociationDefinition,
                            true,
                            FieldVisibilityFilter.ShowAll, categoryVisibilityFilter: CategoryVisibilityFilter.ShowOnlyNotDeleted);
                        var associationStructure =
                            AssociationDefinitionStructureService.GetAssociationDefinitionStructure(parameters);
                        foreach (var field in associationStructure.AllFields())
                            LoadAssociationField(associationAssociated, field, fieldModels, fieldValueModels, _languageService, ValueListChoiceService);

                        // Reference-data definitions also get the reference data field of the
                        // association's associable element as one more column.
                        if (associationsDefinitions[amt.AssociationDefinitionId].IsReferenceData)
                        {
                            var field = FieldService.GetReferenceData(associationAssociated.FieldAssociableElement!);
                            LoadAssociationField(associationAssociated, field, fieldModels, fieldValueModels, _languageService, ValueListChoiceService);
                        }

                    }
                }
            }
        }

        // Shows one existing association instance as seen from metadataInstanceId. Sets the
        // evaluator context, builds the model with page labels and tracking flags, and loads the
        // association with both flags true. A missing or deleted association sends the user to the
        // error page; otherwise the model is filled, then the menu key and breadcrumb are set.
        [HttpGet]
        [RequireAuthentication]
        public IActionResult AssociationInstanceAction(long metadataInstanceId, long associationInstanceId, long metadataTypeId, string? portalBreadCrumb, 
            long previousMetadata,long breadCrumbPosition)
        {
            FieldValueEvaluator.SetContext(MetadataConsultationModes.AdvancedModule, new UserRights(ActiveUserRightsProvider.GetNavigationRights()), NavigationContextManager.User);
            Logger.Info($"Trying to get association instance for the association with id : {associationInstanceId} ");
            var model = new AssociationInstanceActionViewModel(FieldValueEvaluator, UriGenerator, ContextAccessor)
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

            // Returns null for an unknown id, which the next check handles together with a deleted
            // association.
            var associationInstance = AssociationInstanceService.GetById(associationInstanceId, true, true);

            if (associationInstance == null || associationInstance.IsDeleted)
            {
                return RedirectToAction("Error", "Errors", new { message = "" });
            }

            // The model is passed by ref and filled from the association in AdvancedModule
            // consultation mode.
            PrepareModelForDetails(ref model, associationInstance, metadataInstanceId, MetadataConsultationModes.AdvancedModule);

            var metadataInstance =
                MetadataInstanceService.GetById(metadataInstanceId, false,
                    true);
            // The menu linked to metadataTypeId gives the key of the active entry in the left
            // menu.
            var metadataTypeMenu = _metadataTypeMenuService.GetByMetadataTypeId(metadataTypeId);

            model.MenuKey = _menuService.GetById(metadataTypeMenu.MenuId, false, false).InternalName;

            // Runs after the model is prepared, because the breadcrumb reads model.Id with ! and
            // the model's labels.
            SetAdvancedModuleBreadcrumb(previousMetadata, breadCrumbPosition, model);
            
            // Joins the MetadataIds of the instance elements whose MetadataId differs from the current
            // record, comma-separated, for example "12,15".
            var metadataIdList = associationInstance.InstanceElements.Where(x => x.MetadataId != metadataInstanceId)
                .Select(i => i.MetadataId);

            model.SelectedMetadataInstancesInGrid = string.Join(",", metadataIdList);

            return View("~/Areas/Common/Views/Associations/AssociationInstanceAction.cshtml", model);
        }

        // Keeps the advanced-module breadcrumb trail in session. A non-zero breadCrumbPosition
        // means an earlier crumb was clicked, so the stored trail is cut after that position.
        // Position 0 with a previousMetadata means navigation from another record, so this
        // association is appended unless it equals the last crumb. Position 0 without
        // previousMetadata appends to the model's own list. Every path writes the resulting list
        // back to session.
        private void SetAdvancedModuleBreadcrumb(long previousMetadata, long breadCrumbPosition,
            AssociationInstanceActionViewModel model)
        {
            // CompareLogic performs a deep property-by-property comparison, used to tell whether
            // the last stored crumb already describes this association.
            var compareLogic = new CompareLogic();
            switch (breadCrumbPosition)
            {
                //Return into the AM breadcrumb
                case not 0:
                {
                    // The stored trail replaces whatever list the model held.
                    model.BreadCrumbElementViewModel =
                        ContextAccessor.GetElementInSession<List<AdvancedModule.Models.BreadCrumbElementViewModel>>(
                            SessionKeys.AdvancedModuleBreadcrumb);

                    // Keeps crumbs 0 to position inclusive. Example: position 2 on a trail of 5
                    // keeps the first 3; a position past the end keeps them all.
                    model.BreadCrumbElementViewModel = model.BreadCrumbElementViewModel.Take((int) breadCrumbPosition + 1).ToList();

                    ContextAccessor.SetElementInSession(SessionKeys.AdvancedModuleBreadcrumb,
                        model.BreadCrumbElementViewModel);
                    // Returns early because this branch has already saved the trimmed list.
                    return;
                }
                case 0 when previousMetadata != 0:
                {
                    // Without a stored trail the model's list is left unchanged and saved as it is
                    // at the end.
                    if (ContextAccessor.KeyExistsInSession(SessionKeys.AdvancedModuleBreadcrumb))
                    {
                        model.BreadCrumbElementViewModel =
                            ContextAccessor.GetElementInSession<List<AdvancedModule.Models.BreadCrumbElementViewModel>>(
                                SessionKeys.AdvancedModuleBreadcrumb);

                        if (model.BreadCrumbElementViewModel.Any())
                        {
                            var lastBreadcrumbElement = model.BreadCrumbElementViewModel.Last();
                            // Built only for comparison; a crumb with the same label, id, URL and
                            // type as the last one is not added again, so reopening the same
                            // association does not repeat it.
                            var breadCrumb = new BreadCrumbElementViewModel()
                            {
                                ElementMainLabel = model.DisplayableLabel,
                                ElementId = model.Id!.Value,
                                ElementUrl = model.AdvancedModuleRedirectUrl,
                                ElementType = nameof(AssociationDefinition)
                            };

                            ComparisonResult forLast = compareLogic.Compare(lastBreadcrumbElement, breadCrumb);

                            var cond = !forLast.AreEqual;

                            if (cond)
                                model.BreadCrumbElementViewModel.Add(new BreadCrumbElementViewModel()
                                {
                                    ElementMainLabel = model.DisplayableLabel,
                                    ElementId = model.Id!.Value,
                                    ElementUrl = model.AdvancedModuleRedirectUrl,
                                    ElementType = nameof(AssociationDefinition)
                                });
                        }
                        else
                        {
                            // An empty stored trail starts with this association.
                            model.BreadCrumbElementViewModel.Add(new BreadCrumbElementViewModel
                            {
                                ElementMainLabel = model.DisplayableLabel,
                                ElementId = model.Id!.Value,
                                ElementUrl = model.AdvancedModuleRedirectUrl,
                                ElementType = nameof(AssociationDefinition)
                            });
                        }
                    }

                    break;
                }
                // Entry without a previous record: the crumb uses MainLabel instead of
                // DisplayableLabel and goes onto the model's current list, not onto the stored
                // one.
                case 0:
                    model.BreadCrumbElementViewModel.Add(new BreadCrumbElementViewModel
                    {
                        ElementMainLabel = model.MainLabel,
                        ElementId = model.Id!.Value,
                        ElementUrl = model.AdvancedModuleRedirectUrl,
                        ElementType = nameof(AssociationDefinition)
                    });
                    break;
            }

            // Saves the list for the next request, including any crumb appended above.
            ContextAccessor.SetElementInSession(SessionKeys.AdvancedModuleBreadcrumb,
                model.BreadCrumbElementViewModel);

        }

        // Shows the empty form for creating associations of associationDefinitionId starting from
        // metadataInstanceId. The link termination decides selection mode: any termination other
        // than "Parent" allows several targets, and "Child" marks creation from a parent.
        [HttpGet]
        [RequireAuthentication]
        public IActionResult AssociationInstanceCreate(long metadataInstanceId, long associationDefinitionId,
            long metadataTypeId, long linkTerminationId)
        {
            // The evaluator and UriGenerator are resolved from the service provider here instead
            // of using the base properties, and the evaluator gets its context before the model
            // receives it.
            var fieldValueEvaluator = GetService<IFieldValueEvaluator>();
            fieldValueEvaluator.SetContext(MetadataConsultationModes.AdvancedModule,
                new UserRights(ActiveUserRightsProvider.GetNavigationRights()),
                NavigationContextManager.User);
            var uriGenerator = GetService<UriGenerator>();

            var model = new AssociationInstanceActionViewModel(fieldValueEvaluator, uriGenerator, ContextAccessor)
            {
                AreaLabel = "AdvancedModule",
                ControllerLabel = "Association",
                ActionLabel = "AssociationInstanceCreate",
                DisplayingHelp = true,
                DisplayingUserProfileButton = true,
                ActiveActionTracking = true,
                ActionTrackingContext = "Advanced Module"
            };

            var associationDefinition = _associationDefinitionService.GetById(associationDefinitionId, false, true);
            var metadataInstance =
                MetadataInstanceService.GetById(metadataInstanceId, false,
                    true);
            // The menu key follows the source instance's own type, not the metadataTypeId
            // argument.
            var metadataTypeMenu = _metadataTypeMenuService.GetByMetadataTypeId(metadataInstance.MetadataTypeId!.Value);

            model.MenuKey = _menuService.GetById(metadataTypeMenu.MenuId, false, false).InternalName;

            // Same structure options as elsewhere: all fields shown, only non-deleted categories.
            var associationStructure = AssociationDefinitionStructureService.GetAssociationDefinitionStructure(new AssociationDefinitionStructureParameters(
                associationDefinition, true, FieldVisibilityFilter.ShowAll, categoryVisibilityFilter: CategoryVisibilityFilter.ShowOnlyNotDeleted));

            var associationLinkTermination = AssociationLinkTerminationService.GetById(linkTerminationId, false, false);
            var metadataType = _metadataTypeService.GetById(metadataTypeId, false, false);

            model.MetadataTypeId = metadataTypeId;
            model.MetadataTypeInternalName = metadataType.InternalName;
            model.LinkTerminationId = linkTerminationId;
            // Internal name of the termination that GetAssociatedLinkTermination returns for the
            // chosen one, stored for the posted form.
            model.InitialMetadataLinkTerminationType = AssociationLinkTerminationService.GetAssociatedLinkTermination(associationLinkTermination).InternalName;
            model.MultipleSelectionAllowed = associationLinkTermination.InternalName != "Parent";
            model.AssociationDefinitionId = associationDefinitionId;
            model.FieldValuesInfos.IsReferenceDataAvailable = associationDefinition.IsReferenceData;
            model.IsCreationFromParent = associationLinkTermination.InternalName == "Child";

            var rights = ActiveUserRightsProvider.GetNavigationRights();
            // Domain of the source instance, expanded to every domain of its domain groups, scopes
            // the ancestry lookup; a missing domain id throws.
            var domainId = metadataInstance.GetDomainId().GetValueOrThrow("Unable to resolve metadata type domain Id");
            var domainCrossPlatform = DomainInDomainGroupService.GetAllDomainsAcrossDomainGroups(domainId);
            var metadataTypeHierarchy = _metadataTypeHierarchyService.GetParentAncestryWithRights(
                metadataType,
                domainCrossPlatform, rights, NavigationContextManager, false);

            // The last argument tells the view whether the target type has any parent types in its
            // ancestry that the user can reach.
            model.Load(null, associationStructure, TranslationContext, UserService, null,
                MetadataInstanceService, MetadataUrlProvider, UpdateWorkflowService, MetadataConsultationModes.AdvancedModule, null, metadataInstance, 
                metadataTypeHierarchy.Nodes.Any());

            return View("~/Areas/Common/Views/Associations/AssociationInstanceAction.cshtml", model);
        }

        // Handles a posted association form for both new and existing associations. When
        // fromMetadataCreation is true, every exit returns null after registering its notification
        // so the calling flow carries on; otherwise the result is the form view, a redirect to the
        // create page, or a redirect to the metadata page. Order: selection check, selection
        // parsing and count rules for new associations, model and required-field validation, then
        // save or update inside try/catch so failures become error notifications.
        internal IActionResult AssociationInstanceActionFromModel(AssociationInstanceActionViewModel associationInstanceActionViewModel, bool fromMetadataCreation)
        {
            var userNotificationManager = GetService<IUserNotificationManager>();
            var selectedMetadataInstancesInGrid = new List<long>();
            var rights = ActiveUserRightsProvider.GetNavigationRights();
            Logger.Info("Association instance creation launched");
            UserNotification notification;

            // No selection string at all: an error notification is registered and the form is
            // shown again unchanged.
            if (associationInstanceActionViewModel.SelectedMetadataInstancesInGrid == null)
            {
                notification = new UserNotification("error",
                    UITranslationProvider.GetLabel("UI.AdvancedModule.AssociationInstanceAction", "noSelectedMetadata"), "");
                userNotificationManager.RegisterNotification(notification);

                if (fromMetadataCreation)
                    return null;

                return View("~/Areas/Common/Views/Associations/AssociationInstanceAction.cshtml",
                    associationInstanceActionViewModel);
            }

            // Comma-separated ids with duplicates removed; each token must parse as a long.
            // Example: "12,15,12" gives [12, 15].
            selectedMetadataInstancesInGrid = associationInstanceActionViewModel.SelectedMetadataInstancesInGrid.Split(',').Select(long.Parse).Distinct().ToList();

            var initialMetadataInstanceId = associationInstanceActionViewModel.InitialMetadataInstanceId;

            if (associationInstanceActionViewModel.IsNew)
            {
                // For new associations the selection must be non-empty, and may hold more than one
                // id only when the termination is not "Parent". Example: two ids with a "Parent"
                // termination fail with a notification; zero ids fail without one.
                bool multipleSelectionAllowed = AllowMultipleSelection(associationInstanceActionViewModel.LinkTerminationId);
                if (!selectedMetadataInstancesInGrid.Any() || selectedMetadataInstancesInGrid.Count > 1 && !multipleSelectionAllowed)
                {
                    if (selectedMetadataInstancesInGrid.Count > 1 && !multipleSelectionAllowed)
                    {
                        notification = new UserNotification("error",
                            UITranslationProvider.GetLabel("UI.AdvancedModule.AssociationInstanceAction", "multipleSelectionError"), string.Empty);
                        userNotificationManager.RegisterNotification(notification);
                    }

                    // Outside metadata creation the create page is reopened with the same
                    // definition, type and termination.
                    if (!fromMetadataCreation)
                    {
                        return RedirectToAction("AssociationInstanceCreate", "Association",
                            new
                            {
                                metadataInstanceId = initialMetadataInstanceId,
                                associationDefinitionId = associationInstanceActionViewModel.AssociationDefinitionId,
                                metadataTypeId = associationInstanceActionViewModel.MetadataTypeId,
                                linkTerminationId = associationInstanceActionViewModel.LinkTerminationId
                            });
                    }

                    return null;
                }
            }

            //Get the model's metadata type to set the title of the page
            var currentMetadataInstance =
                MetadataInstanceService.GetById(initialMetadataInstanceId, false, false);
            
            // The initial instance's type supplies the menu key and the page title.
            var metadataType = currentMetadataInstance.MetadataType;

            //Set the current active menu item of the left collapsible
            var metadataTypeMenu = _metadataTypeMenuService.GetByMetadataTypeId(metadataType.Id.GetValueOrThrow("The metadata Type Id was not set to return the active menu item"));
            associationInstanceActionViewModel.MenuKey = _menuService.GetById(metadataTypeMenu.MenuId, false, false).InternalName;
            associationInstanceActionViewModel.MainLabel = metadataType.GetLabel();

            //Load fieldvalues info for breadcrumbs and model
            var associationDefinition = _associationDefinitionService.GetById(associationInstanceActionViewModel.AssociationDefinitionId.GetValueOrThrow("The value of the association definition:Id was not set to get the structure"), false, false);

            var associationStructure = AssociationDefinitionStructureService.GetAssociationDefinitionStructure(new AssociationDefinitionStructureParameters(
                associationDefinition, true, FieldVisibilityFilter.ShowAll, categoryVisibilityFilter: CategoryVisibilityFilter.ShowOnlyNotDeleted));
            
            // A missing or deleted definition yields an error notification, skips all saving, and
            // falls through to the final redirect.
            if (associationDefinition == null || associationDefinition.IsDeleted)
            {
                Logger.Error("Error while trying to create a new association instance, associationDefinition is null or deleted");
                notification = new UserNotification("error",
                    UITranslationProvider.GetLabel("UI.AdvancedModule.AssociationInstanceAction", "errorAssociationDeleted"), string.Empty);
            }
            else
            {
                // Invalid model state: the structure is merged with the posted values so the form
                // shows them again.
                if (!ModelState.IsValid)
                {
                    Logger.Info("Model state is invalid, Merge structures with values and return the view");
                    associationInstanceActionViewModel.FieldValuesInfos.MergeStructureWithUserValues(
                        associationStructure, rights, null);

                    if (fromMetadataCreation)
                        return null;

                    return View("~/Areas/Common/Views/Associations/AssociationInstanceAction.cshtml",
                        associationInstanceActionViewModel);
                }

                IEnumerable<FieldAndFieldValueActionViewModel> fieldValues = associationInstanceActionViewModel.GetAllFieldValues();

                // Fields are loaded in one batch by id so each invalid value can be reported with
                // its field's label.
                var fields = _fieldService.GetByIds(fieldValues.Select(f => f.Field.Id.GetValueOrThrow("The field Id was not set to get the field")).ToList()).ToList();

                // Values failing IsValueValid are mapped back to their Field; one model error per
                // field is added, keyed and worded by the field label, and the form is shown
                // again.
                var requiredFieldValuesNotFilled = fieldValues.Where(fieldAndValue => !fieldAndValue.IsValueValid(_fieldService))
                    .Select(fieldAndValue => fields.FirstOrDefault(f => f.Id == fieldAndValue.Field.Id)).ToList();

                if (requiredFieldValuesNotFilled.Any())
                {
                    foreach (var field in requiredFieldValuesNotFilled)
                    {
                        var fieldLabel = field.GetLabel();
                        ModelState.AddModelError(fieldLabel, UITranslationProvider.GetLabelFormat("UI.AdvancedModule.MetadataInstanceAction", "errorFieldIsRequired", fieldLabel));
                    }

                    associationInstanceActionViewModel.FieldValuesInfos.MergeStructureWithUserValues(
                        associationStructure, rights, null);

                    if (fromMetadataCreation)
                        return null;

                    return View("~/Areas/Common/Views/Associations/AssociationInstanceAction.cshtml",
                        associationInstanceActionViewModel);
                }

                if (associationInstanceActionViewModel.IsNew)
                {
                    try
                    {
                        // All new associations are created and saved together; the returned list
                        // is used only for the success message.
                        var savedAssociations = SaveNewAssociations(selectedMetadataInstancesInGrid, initialMetadataInstanceId,
                            associationStructure, associationInstanceActionViewModel, rights, NavigationContextManager.UserId);
                        
                        // The initial instance is added to the lookup ids so that association
                        // elements pointing at it also resolve to a label.
                        if (!selectedMetadataInstancesInGrid.Contains(initialMetadataInstanceId))
                            selectedMetadataInstancesInGrid.Add(initialMetadataInstanceId);
                        
                        Dictionary<long?, MetadataInstance> metadataInstancesDictionary =
                            MetadataInstanceService.GetByIdsFromDataBase(selectedMetadataInstancesInGrid)
                                .ToDictionary(m => m.Id);
                        // Each created association is labelled by its members' main labels joined
                        // with "-", and these labels are joined with ", ". Example: members A and
                        // B, then A and C, give "A-B, A-C"; an id missing from the lookup
                        // contributes an empty string.
                        IEnumerable<string> newlyCreatedAssociationLabels = savedAssociations.Select(a =>
                            string.Join('-', 
                                a.InstanceElements.Select(m => metadataInstancesDictionary.TryGetValue(m.MetadataId!.Value, out var metadataInstance) 
                                    ? metadataInstance.GetMainLabel()
                                    : string.Empty))
                        );
                        
                        notification = new UserNotification("success",
                            UITranslationProvider.GetLabel("UI.AdvancedModule.AssociationInstanceAction", "addSuccessfully"), string.Join(", ", newlyCreatedAssociationLabels));
                    }
                    catch (Exception e)
                    {
                        // Any failure during saving or label building is logged and turned into an
                        // error notification instead of propagating.
                        Logger.Error(e, "Error while trying to create a new association instance");

                        notification = new UserNotification("error",
                            UITranslationProvider.GetLabel("UI.AdvancedModule.AssociationInstanceAction", "errorCreate"), "");
                    }
                }
                else
                {
                    try
                    {
                        // Existing associations go through the base update path with the same
                        // structure used for validation.
                        UpdateAssociation(associationInstanceActionViewModel, associationStructure);

                        notification = new UserNotification("success",
                            UITranslationProvider.GetLabel("UI.AdvancedModule.AssociationInstanceAction", "updateSuccessfully"), "");
                    }
                    catch (Exception e)
                    {
                        Logger.Error(e,
                            $"Error while trying to update the association instance with id : {associationInstanceActionViewModel.Id}");
                        notification = new UserNotification("error",
                            UITranslationProvider.GetLabel("UI.AdvancedModule.AssociationInstanceAction", "errorUpdate"), "");
                    }
                }
            }

            // Single registration point for whichever notification the branches above chose.
            userNotificationManager.RegisterNotification(notification);

            if (fromMetadataCreation)
                return null;
            
            // Back to the metadata page of the initial instance, which is also passed as the
            // instance related to the menu.
            return RedirectToAction("MetadataInstanceAction", "Metadata",
                new { id = initialMetadataInstanceId, metadataInstanceIdRelatedToMenu = initialMetadataInstanceId });
        }

        // Form post entry point; it always takes the full response path, never the
        // metadata-creation one.
        [HttpPost]
        public IActionResult AssociationInstanceAction(AssociationInstanceActionViewModel associationInstanceActionViewModel)
        {
            return AssociationInstanceActionFromModel(associationInstanceActionViewModel, false);
        }

        // Answers in JSON whether another association of the same definition, attached to the
        // initial instance through the named link termination, already carries reference data.
        // currentAssociationId excludes the association being edited; a null id for a new
        // association compares against all of them. The loop stops at the first match.
        [HttpPost]
        public IActionResult CheckReferenceDataAlreadyExists(long? currentAssociationId, long associationDefinitionId, long initialMetadataInstanceId, string initialMetadataLinkTerminationLabel)
        {
            var isReferenceDataInDb = false;
            var associationDefinition = _associationDefinitionService.GetById(associationDefinitionId, false, false);

            var allAssociationInstancesMatchingInitialMetadata =
                _associationInstanceSearchService
                    .GetAssociationsFromMetadataAndLinkTerminationNames(new List<long> { initialMetadataInstanceId },
                        new List<string> { initialMetadataLinkTerminationLabel })
                    .Where(a => a.AssociationDefinitionId == associationDefinition.Id).ToList();

            foreach (var association in allAssociationInstancesMatchingInitialMetadata)
            {
                if (currentAssociationId != association.Id)
                {
                    var hasReferenceData =
                        association.FieldValues.GetReferenceDataFieldValue();
                    if (hasReferenceData)
                    {
                        isReferenceDataInDb = true;
                        break;
                    }
                }
            }

            return new JsonResult(new { isReferenceDataInDb = isReferenceDataInDb });
        }

        // Mirrors the rule used on the create page: any termination whose internal name is not
        // "Parent" allows several selected instances.
        private bool AllowMultipleSelection(long linkTerminationId)
        {
            var associationLinkTermination =
                AssociationLinkTerminationService.GetById(linkTerminationId, false, false);
            return associationLinkTermination.InternalName != "Parent";
        }

        // Builds the new association objects through the management service, copies the posted
        // field values onto each, and saves all of them in one SaveList call with the user id. The
        // structure is merged with the user values before each copy. Returns the list so the
        // caller can build labels from it.
        private List<AssociationInstance> SaveNewAssociations(IEnumerable<long> selectedMetadataInstancesId, long initialMetadataId, AssociationDefinitionStructure associationDefinitionStructure, AssociationInstanceActionViewModel associationInstanceActionViewModel, INavigationRightsCache navigationRights, long? userId)
        {
            var savedAssociations = new List<AssociationInstance>();

            var newAssociations = _associationInstanceManagementService.CreateNewAssociations(
                selectedMetadataInstancesId,
                initialMetadataId,
                associationDefinitionStructure.AssociationDefinition,
                associationInstanceActionViewModel.LinkTerminationId);

            foreach (var newAssociation in newAssociations)
            {
                associationInstanceActionViewModel.FieldValuesInfos.MergeStructureWithUserValues(
                    associationDefinitionStructure, navigationRights, null);
                // Writes the posted values into this association's FieldValues according to its
                // definition.
                FieldValueOperations(associationInstanceActionViewModel, newAssociation.AssociationDefinition,
                    newAssociation.FieldValues, true);
                savedAssociations.Add(newAssociation);
            }

            // Saving happens once, after every association has received its values.
            _associationInstanceManagementService.SaveList(savedAssociations, userId);
            return savedAssociations;
        }

        // Deletes one association from the metadata page; only the first notification of the
        // result is shown, then the page reopens with selectedTabTransition set.
        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult AssociationInstanceDelete(long id, long initialMetadataInstanceId)
        {
            var userNotificationManager = GetService<IUserNotificationManager>();
            // The same delete routine serves this single delete and the list delete below, with a
            // different second argument.
            var removeResult = GenericAssociationInstancesDelete(new List<long> { id }, false);

            if (removeResult.Notifications is { Count: > 0 })
                userNotificationManager.RegisterNotification(removeResult.Notifications.First());

            return RedirectToAction("MetadataInstanceAction", "Metadata", new
            {
                id = initialMetadataInstanceId,
                selectedTabTransition = true
            });
        }

        // Deletes several associations from the grid and returns every notification plus whether
        // the portal must refresh, as JSON for the client.
        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult DeleteAssociatedMetadataList(List<long> selectedItems)
        {
            var removeResult = GenericAssociationInstancesDelete(selectedItems, true);
            return Json(new { notifications = removeResult.Notifications, requirePortalRefresh = removeResult.RequiredPortalRefresh });
        }
        
        // Renders the ancestry filters for picking a metadata type. The ancestry string lists type
        // ids separated by "-"; the list is reversed and split between a drop-down and a modal.
        // Example: "1-2-3-4" without createMetadata gives minimum 2, so types 4 and 3 go to the
        // drop-down and types 2 and 1 to the modal; with createMetadata the minimum is 1, so 4, 3
        // and 2 go to the drop-down.
        [HttpPost]
        public IActionResult FilterByMetadataTypeAncestry(string ancestry, bool createMetadata = false, long? associatedMetadataLinkTermianisonId = null)
        {
            // An empty ancestry returns an error notification as JSON instead of the partial view.
            if (string.IsNullOrEmpty(ancestry))
            {
                return Json(new UserNotification("error", UITranslationProvider.GetLabel("Generic.Errors", "errorInRequest")));
            }

            // Convert.ToInt64 throws on a segment that is not a number.
            var metadataTypeIds = ancestry.Split('-').Select(id => Convert.ToInt64(id)).ToList();
            // Each type is loaded separately; reversing puts the last id of the ancestry first.
            var allMetadataType =
                metadataTypeIds.Select(id => _metadataTypeService.GetById(id, false, false)).Reverse().ToList();
            
            List<MetadataType> metadataTypeForDropDown = null;
            List<MetadataType> metadataTypeForModal = null;
            var minimumMetadataTypeToDisplay = 2;
            if (createMetadata)
                minimumMetadataTypeToDisplay = 1;


            // The modal always keeps the last minimumMetadataTypeToDisplay types of the reversed
            // list; the rest, from the start, fill the drop-down.
            if (metadataTypeIds.Count > minimumMetadataTypeToDisplay)
            {
                var metadataTypeToDisplay = metadataTypeIds.Count() - minimumMetadataTypeToDisplay;
                metadataTypeForDropDown = allMetadataType.GetRange(0, metadataTypeToDisplay);
                metadataTypeForModal = allMetadataType.Where(metadataType => 
                    !metadataTypeForDropDown.Any(m => m.Id == metadataType.Id)).ToList();
            }
            else
            {
                // Short ancestries leave the drop-down list null and put every type in the modal.
                metadataTypeForModal = allMetadataType;
            }

            var filtersModel = new MetadataTypesAncestryFiltersModel
            {
                FromCreationOfMetadata = createMetadata,
                AssociatedMetadataLinkTerminaisonId = associatedMetadataLinkTermianisonId
            };

            filtersModel.Load(metadataTypeForDropDown, metadataTypeForModal);

            return PartialView("_FilterMetadataTypeAncestry", filtersModel);
        }

        // Returns JSON rows for a type drop-down. With parent instances selected, the children of
        // those parents of this type are listed with their parent label; otherwise every instance
        // of the type passing the rights filter is listed. Each row carries the label of the
        // instance's domain.
        [HttpPost]
        public IActionResult GetDropDownData(long metadataTypeId, List<long> metadataInstanceSelected)
        {
            var metadataType = _metadataTypeService.GetById(metadataTypeId, true, false);
            var metadataInstancesHierarchysViewModel = new List<MetadataInstancesHierarchyViewModel>();

            // An unknown type returns an error notification instead of rows.
            if (metadataType == null)
            {
                return Json(new UserNotification("error",
                    UITranslationProvider.GetLabel("Generic.Errors", "errorInRequest")));
            }

            List<long> allowedDomainsId = GetdomainsRight(metadataType);

            var allowedStates = _workflowEngine.GetAllowedState(NavigationContextManager.User).ToList();

            // Candidates are limited to domains the user may read for this type and to workflow
            // states allowed for the user.
            var metadataRightFilter = new MetadataRightFilter(allowedDomainsId, allowedStates);

            if (metadataInstanceSelected.Any())
            {
                //Ontology Behavior : we want the first child

                var parentChildMetadataList = _associationInstanceSearchService.FindAllChildMetadataInstances(metadataInstanceSelected, metadataRightFilter, metadataType);

                metadataInstancesHierarchysViewModel.AddRange(parentChildMetadataList.Select(m =>
                    new MetadataInstancesHierarchyViewModel
                    {
                        MetadataInstanceMainLabel = m.ChildMetadataInstance.GetMainLabel(),
                        MetadataInstanceId = m.ChildMetadataInstance.Id!.Value,
                        DomainLabel = _domainService
                            .GetById(m.ChildMetadataInstance.GetDomainId()!.Value)
                            .GetLabel(),
                        MetadataInstanceParentLabel = m.ParentMetadataInstance.GetMainLabel()
                    }));

            }
            else
            {
                // Without a parent selection, every instance of the type that passes the rights
                // filter is a candidate.
                var metadataList = _metadataInstanceSearchService.GetAllFor(metadataType, false, metadataRightFilter);

                metadataInstancesHierarchysViewModel.AddRange(metadataList.Select(m =>
                    new MetadataInstancesHierarchyViewModel
                    {
                        MetadataInstanceMainLabel = m.GetMainLabel(),
                        MetadataInstanceId = m.Id!.Value,
                        DomainLabel = _domainService
                            .GetById(m.GetDomainId()!.Value)
                            .GetLabel()
                    }));
            }

            return Json(metadataInstancesHierarchysViewModel);
        }

        // Returns the Kendo grid page of instances that can be bound to an association. Candidates
        // are either children of the selected parent instances or all readable instances of the
        // type. Instances already linked to the current one by this definition are excluded when
        // both sides share a type, and for a "Child" termination instances that already have a
        // parent under the definition are removed. Every row is mapped to label, id, domain label
        // and, for children, parent label.
        [HttpPost]
        public IActionResult GetGridData(long associationDefinitionId, long metadataInstanceCurrentAssociatied,
            long metadataTypeLinkId, long metadataTypeId, List<long> metadataInstanceSelected, [DataSourceRequest] DataSourceRequest request,
            bool HaveMandatoryParents = false, bool creationMetadata = false,
            long? associatedMetadataLinkTerminaisonId = null, bool lastGrid = false)
        {
            //Construct the model
            var metadataType = _metadataTypeService.GetById(metadataTypeId, true, false);
            var metadataInstancesHierarchysViewModel = new List<MetadataInstancesHierarchyViewModel>();

            //Get the availables domains

            if (metadataType == null)
            {
                return Json(new UserNotification("error",
                    UITranslationProvider.GetLabel("Generic.Errors", "errorInRequest")));
            }

            // A grid that requires parents shows an empty result until a parent is chosen.
            if (HaveMandatoryParents && !metadataInstanceSelected.Any())
            {
                return Json(metadataInstancesHierarchysViewModel.ToDataSourceResult(request));
            }

            List<long> allowedDomainsId = GetdomainsRight(metadataType);

            var allowedStates = _workflowEngine.GetAllowedState(NavigationContextManager.User).ToList();

            var metadataInsancesExcluded = new List<long>();

            AssociationDefinition associationDefinition = null;

            //Case : the metadata Instance where we come from and the new instance to bind are of the same type
            // => Gather the already associated instances
            if (metadataTypeId == metadataTypeLinkId && !creationMetadata)
            {
                // Same type on both sides: instances already linked to the current one by this
                // definition are collected so the grid does not offer them again. Example: current
                // 7 in associations (7, 9) and (7, 11) excludes 9 and 11.
                var currentMetadataInstance =
                    MetadataInstanceService.GetByIdFromDataBase(metadataInstanceCurrentAssociatied);

                var associationIdsOfCurrentMetadataInstance =
                    _associationInstanceElementService.GetByMetadataIds(new List<long>
                            { currentMetadataInstance.Id!.Value })
                        .Select(aie => aie.AssociationId.Value).Distinct().ToList();

                var associationInstances = AssociationInstanceService
                    .GetByIdsFromDataBase(associationIdsOfCurrentMetadataInstance).Where(a =>
                        a.AssociationDefinitionId == associationDefinitionId);

                metadataInsancesExcluded = associationInstances.SelectMany(a =>
                        a.InstanceElements.Select(m => m.MetadataId!.Value))
                    .Where(m => m != currentMetadataInstance.Id).ToList();
            }

            // With parents selected, candidates come from associations that involve those parents.
            if (metadataInstanceSelected.Any())
            {
                var parentsMetadataInstance = MetadataInstanceService.GetByIdsFromDataBase(metadataInstanceSelected);

                var associationIdsOfParentMetadataInstance =
                    _associationInstanceElementService.GetByMetadataIds(metadataInstanceSelected)
                        .Select(aie => aie.AssociationId!.Value).Distinct().ToList();

                var associationInstances = AssociationInstanceService
                    .GetByIdsFromDataBase(associationIdsOfParentMetadataInstance);

                var parentChildMetadataList = new List<ParentChildMetadataResult>();

                //We have to treat all the parents of the selected metadata instance
                foreach (var parentMetadataInstance in parentsMetadataInstance)
                {
                    // Keeps associations where this parent sits in a "Parent" element and some
                    // "Child" element is in an allowed domain with no state or an allowed state.
                    // From them it takes every element of the requested type that is not itself a
                    // selected parent, paired with this parent.
                    var metadataList = associationInstances
                        .Where(x => x.InstanceElements.Any(ie =>
                                        ie.ElementDefinition.AssociationLinkTermination.InternalName ==
                                        "Parent" && ie.MetadataId == parentMetadataInstance.Id)
                                    && x.InstanceElements.Any(e =>
                                        e.ElementDefinition.AssociationLinkTermination.InternalName ==
                                        "Child" && allowedDomainsId.Contains(e.Metadata.GetDomainId().Value) &&
                                        (e.Metadata.StateId == null || allowedStates.Contains(e.Metadata.StateId.Value))))
                        .SelectMany(i => i.InstanceElements.Where(e =>
                                !metadataInstanceSelected.Contains(e.MetadataId!.Value) &&
                                e.Metadata.MetadataTypeId == metadataTypeId)
                            .Select(m => new ParentChildMetadataResult
                            {
                                ChildMetadataInstance = m.Metadata,
                                ParentMetadataInstance = parentMetadataInstance
                            })).ToList();

                    parentChildMetadataList.AddRange(metadataList);
                }


                // Drops children already linked to the current instance, as collected above.
                if (metadataInsancesExcluded.Any())
                {
                    parentChildMetadataList = parentChildMetadataList
                        .Where(m => !metadataInsancesExcluded.Contains(m.ChildMetadataInstance.Id!.Value)).ToList();
                }
                

                // For a "Child" termination on the last grid, children that already have a parent
                // under this definition are dropped; the "Child" termination is looked up by name
                // on each call.
                if (AssociationLinkTerminationService.GetByName("Child").Id == associatedMetadataLinkTerminaisonId && lastGrid)
                {
                    associationDefinition ??=
                        _associationDefinitionService.GetById(associationDefinitionId, false, false);
                    
                    // Child instances of the candidate rows, passed to the parent check below.
                    var metadataInstanceIds = parentChildMetadataList.Select(pcm => pcm.ChildMetadataInstance).ToList();
                    var childMetadataInstancesIdsWithoutParent = CheckMetadataNotAlreadyHasParent(metadataInstanceIds
                            , associationDefinition)
                        .Select(m => m.Id);
                    
                    parentChildMetadataList = parentChildMetadataList
                        .Where(pcm => childMetadataInstancesIdsWithoutParent.Contains(pcm.ChildMetadataInstance.Id)).ToList();
                }
                
                metadataInstancesHierarchysViewModel.AddRange(parentChildMetadataList.Select(m =>
                    new MetadataInstancesHierarchyViewModel
                    {
                        MetadataInstanceMainLabel = m.ChildMetadataInstance.GetMainLabel(),
                        MetadataInstanceId = m.ChildMetadataInstance.Id!.Value,
                        DomainLabel = _domainService
                            .GetById(m.ChildMetadataInstance.GetDomainId()!.Value)
                            .GetLabel(),
                        MetadataInstanceParentLabel = m.ParentMetadataInstance.GetMainLabel()
                    }));
            }
            else
            {
                // Without parents, the type's instances are filtered by readable domains and
                // allowed states.
                var metadataRightFilter = new MetadataRightFilter(allowedDomainsId, allowedStates);
                var metadataListFromType = _metadataInstanceSearchService.GetAllFor(metadataType, false, metadataRightFilter);

                // Excludes already-linked instances and the current instance itself.
                metadataListFromType = metadataListFromType.Where(m =>
                    !metadataInsancesExcluded.Any(id => id == m.Id!.Value) && m.Id != metadataInstanceCurrentAssociatied).ToList();
                
                // Here the parent check applies for a "Child" termination without the lastGrid
                // condition.
                if (AssociationLinkTerminationService.GetByName("Child").Id == associatedMetadataLinkTerminaisonId)
                {
                    associationDefinition ??= _associationDefinitionService.GetById(associationDefinitionId, false, false);
                    metadataListFromType = CheckMetadataNotAlreadyHasParent(metadataListFromType.ToList(), associationDefinition);
                }
                
                metadataInstancesHierarchysViewModel.AddRange(metadataListFromType.Select(m =>
                    new MetadataInstancesHierarchyViewModel
                    {
                        MetadataInstanceMainLabel = m.GetMainLabel(),
                        MetadataInstanceId = m.Id!.Value,
                        DomainLabel = _domainService
                            .GetById(m.GetDomainId()!.Value)
                            .GetLabel()
                    }));
            }

            // ToDataSourceResult applies the paging, sorting and filtering carried by the Kendo
            // request.
            return Json(metadataInstancesHierarchysViewModel.ToDataSourceResult(request));
        }

        // Returns the distinct domain ids where the user has read rights on this type, counting
        // only rights within the user's domains across domain groups and held through a currently
        // selected role. A right missing its domain or role id throws in GetValueOrThrow.
        private List<long> GetdomainsRight(MetadataType metadataType)
        {
            var domainCrossPlatform = ActiveUserRightsProvider.GetNavigationRights().AllDomainsAcrossDomainGroups;
            var selectedRoles = NavigationContextManager.SelectedRoleIds.ToList();

            var allUserDomainRoleMetadataRightsRead = ActiveUserRightsProvider.GetNavigationRights()
                .AllUserDomainRoleMetadataRights.Where(drmr => drmr.AllowRead &&
                                       drmr.MetadataTypeId == metadataType.Id.Value &&
                                       domainCrossPlatform.Contains(drmr.DomainId
                                               .GetValueOrThrow()) &&
                                       selectedRoles.Contains(drmr.RoleId.GetValueOrThrow()));

            var allowedDomains = allUserDomainRoleMetadataRightsRead.Select(drmr => drmr.DomainId.GetValueOrThrow()).Distinct()
                .ToList();
            
            return allowedDomains;
        }

        // Returns the instances that do not yet appear on a non-parent side of any association of
        // this definition, that is, those without a parent under it. Example: with associations
        // (parent 3, child 9) and (parent 4, child 10), candidates 9, 10 and 11 reduce to 11.
        private List<MetadataInstance> CheckMetadataNotAlreadyHasParent(List<MetadataInstance> metadataInstances,
            AssociationDefinition associationDefinition)
        {
            // First element definition marked as parent or source; if none is marked this is null,
            // and every element with a definition id then counts as a child.
            var parentAssociationElementDefinitionId = associationDefinition.ElementDefinitions
                .FirstOrDefault(ed => ed.IsParentOrSource)?.Id;

            // All associations of the definition are read from the database, and the metadata ids
            // of their non-parent elements are gathered without duplicates.
            var childIds = _associationInstanceSearchService.GetAllForDefinitionFromDb(associationDefinition.SingleItemAsList())
                .SelectMany(ai => ai.InstanceElements
                    .Where(ie => ie.AssociationElementDefinitionId != parentAssociationElementDefinitionId)
                    .Select(m => m.MetadataId)).Distinct().ToList();

            // A HashSet gives constant-time membership tests while filtering the candidates.
            var childIdsSet = new HashSet<long?>(childIds);

            return metadataInstances
                .Where(m => !childIdsSet.Contains(m.Id))
                .ToList();
        }
    }
}
