/*
 * Builds the view model for a metadata instance page, or for a metadata type when no instance is
 * given. It gathers field values, rights flags, redirection URLs and a domain pick list. For an
 * instance, the first InnerLoad loads the base data and field values. It then works out either the
 * restore right (for a deleted item) or the full rights through LoadRights. Last, it picks the
 * URLs from ConsultationMode. The second InnerLoad works only from a MetadataStructure and derives
 * rights from its field categories. Services come from the full constructor, or can be supplied
 * later through LoadServices, and every rights step reads those fields.
 */
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.ValueList;
using CalreVik.BLL.Core.Services.Abstractions.Workflows;
using CalreVik.BLL.Services.DataQuality;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.Meta.InstanceSearch.Hierarchy;
using CalreVik.BLL.Services.Meta.MetadataInstances.RightAccess;
using CalreVik.BLL.Services.Meta.MetadataTypes;
using CalreVik.BLL.Services.Meta.Structure;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.BLL.Services.Portal;
using CalreVik.BLL.Services.Security;
using CalreVik.BLL.Services.Tasks.TaskRight;
using CalreVik.BLL.Services.Workflows.UpdateWorkflow;
using CalreVik.BLL.Services.Workflows.WorkflowsEngine;
using CalreVik.Front.BLL.Colors.MetadataTypeColor;
using CalreVik.Front.BLL.Enums;
using CalreVik.Front.BLL.MVC.Navigation;
using CalreVik.Front.BLL.Pictures.MetadataPicture;
using CalreVik.Front.UI.Areas.AdvancedModule.Models;
using CalreVik.Front.UI.Areas.Common.Models.Associations;
using CalreVik.Front.UI.Areas.Common.Models.Favorite;
using CalreVik.Front.UI.Areas.Common.Models.FieldValues;
using CalreVik.Front.UI.Areas.Common.Models.Tags;
using CalreVik.Front.UI.Areas.Common.Models.Workflows;
using CalreVik.Framework.Extensions;
using CalreVik.Contracts.Constants.ApplicationFeatures;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc.Rendering;
using Newtonsoft.Json;

namespace CalreVik.Front.UI.Areas.Common.Models.Metadata
{
    public class MetadataInstanceActionViewModel : MetadataInstanceActionWithImpactAnalysisContextViewModel
    {
        /// <summary>
        /// Readonly and set only by the full constructor, so instances built with the other
        /// constructors keep these null; DefineUrlForPortal, LoadFieldValues and the field value
        /// loads read them.
        /// </summary>
        private readonly IPortalMenuService _portalMenuService;
        private readonly IFieldValueEvaluator _fieldValueEvaluator;
        private readonly UriGenerator _uriGenerator;
        private readonly IMetadataTypePictureService _metadataTypePictureService;
        /// <summary>
        /// Not readonly, so LoadServices can replace this and the next four services after
        /// construction.
        /// </summary>
        private IMetadataTypeManagementService _metadataTypeManagementService;
        private IDataQualityRightService _dataQualityRightService;
        private IDataQualityReadoutService _dataQualityReadoutService;
        private ITaskRightService _taskRightService;
        private IUserSecurityService _userSecurityService;

        /// <summary>
        /// Sets only the HTTP context accessor on the base; every service field stays null until
        /// LoadServices supplies the rights-related ones.
        /// </summary>
        public MetadataInstanceActionViewModel(IHttpContextAccessor httpContextAccessor) : base(httpContextAccessor)
        {
            DefaultConstructor();
        }

        /// <summary>
        /// Parameterless form; no service is set, so only members that don't read the service
        /// fields work until LoadServices runs.
        /// </summary>
        public MetadataInstanceActionViewModel()
        {
            DefaultConstructor();
        }

        /// <summary>
        /// Shared by all three constructors so Rights, the tags, favorite and workflow sub-models
        /// always exist before LoadRights or InnerLoad write into them, and the search bar starts
        /// in hint-only mode.
        /// </summary>
        private void DefaultConstructor()
        {
            TagsModel = new TagsFromMetadataViewModel();
            FavoriteActionViewModel = new FavoriteActionViewModel();
            Rights = new MetadataInstanceRightsViewModel();
            WorkflowTransitionAction = new WorkflowTransitionActionModel();
            SearchBarDisplayMode = SearchBarDisplayModeEnum.HintMessageOnly;
        }

        /// <summary>
        /// Full form: the colour, workflow, evaluator, accessor and instance picture services go to
        /// the base, and the evaluator is also kept here for FieldValuesInfos.Load.
        /// </summary>
        public MetadataInstanceActionViewModel(IMetadataTypeColorService metadataTypeColorService,
            IWorkflowService workflowService,
            IPortalMenuService portalMenuService,
            IFieldValueEvaluator fieldValueEvaluator,
            UriGenerator uriGenerator,
            IMetadataTypePictureService metadataTypePictureService,
            IMetadataTypeManagementService metadataTypeManagementService,
            IDataQualityRightService dataQualityRightService,
            IDataQualityReadoutService dataQualityReadoutService,
            ITaskRightService taskRightService,
            IUserSecurityService userSecurityService,
            IHttpContextAccessor httpContextAccessor,
            IMetadataInstancePictureService metadataInstancePictureService) : base(metadataTypeColorService, workflowService, fieldValueEvaluator, httpContextAccessor, metadataInstancePictureService)
        {
            _portalMenuService = portalMenuService;
            _fieldValueEvaluator = fieldValueEvaluator;
            _uriGenerator = uriGenerator;
            _metadataTypePictureService = metadataTypePictureService;
            _metadataTypeManagementService = metadataTypeManagementService;
            _dataQualityRightService = dataQualityRightService;
            _dataQualityReadoutService = dataQualityReadoutService;
            _taskRightService = taskRightService;
            _userSecurityService = userSecurityService;
            DefaultConstructor();
        }

        /// <summary>
        /// Drives the switch in LoadPropertiesFromContext; each InnerLoad sets it from its
        /// viewContext argument before anything reads it.
        /// </summary>
        public MetadataConsultationModes ConsultationMode { get; set; }
        public string MenuKey { get; set; }
        public long? InitialMetadataId { get; set; }
        public MetadataInstance InitialRelatedMetadataInstance { get; set; }
        /// <summary>
        /// Set only by the type-level InnerLoad, from its optional argument (false when omitted).
        /// </summary>
        public bool HaveMetadataTypeAncestry { get; set; }
        public string MetadataTypeAncestrySelected { get; set; }
        /// <summary>
        /// Filled by LoadFieldValues from the type picture service.
        /// </summary>
        public string MetadataTypeIconPath { get; set; }
        /// <summary>
        /// Set only when LoadPropertiesFromContext picks the advanced or portal sheet in the
        /// AdvancedModule or Portal modes; other paths leave its prior value.
        /// </summary>
        public MetadataRedirectionModes RedirectionMode { get; set; }
        public string MetadataUrl { get; set; }
        /// <summary>
        /// Target URL chosen by LoadPropertiesFromContext; stays unset when the AdvancedModule or
        /// Portal checks fail.
        /// </summary>
        public string MetadataRedirectUrl { get; set; }
        /// <summary>
        /// Filled only for a marketplace preview, from the instance's tool URL field value.
        /// </summary>
        public string ToolUrl { get; set; }
        public bool ForceCreationIfDuplicate { get; set; }
        /// <summary>
        /// Filled by LoadDomains, or reset to an empty list in AdvancedModule mode.
        /// </summary>
        public List<SelectListItem> Domains { get; set; }
        public bool IsParent { get; set; }
        public long? AssociationDefinitionId { get; set; }
        public bool CreateAssociation { get; set; }
        /// <summary>
        /// Read by DefineUrlForPortal as the breadcrumb route value, so it must be set before
        /// InnerLoad to reach the generated URL.
        /// </summary>
        public string InitialMetadataBreadcrumb { get; set; }
        /// <summary>
        /// Chooses the related-metadata route in DefineUrlForPortal; like the breadcrumb, it must
        /// be set before InnerLoad.
        /// </summary>
        public bool ForRelatedContext { get; set; }
        public bool RequirePortalRefresh { get; set; }
        public List<BreadCrumbElementViewModel> BreadCrumbElementViewModel { get; set; }
        public bool ToDuplicate { get; set; }
        public bool DisplayFromDuplication { get; set; }
        public bool AssociationsShouldBeDuplicate { get; set; }
        public AssociationInstanceActionViewModel AssociationInstanceViewModel { get; set; }
        public WorkflowTransitionActionModel WorkflowTransitionAction { get; set; }
        public TagsFromMetadataViewModel TagsModel { get; set; }
        public FavoriteActionViewModel FavoriteActionViewModel { get; set; }
        public MetadataInstanceRightsViewModel Rights { get; set; }

        /// <summary>
        /// True when a file attachment field of the item carries a warning (value to validate or
        /// translation to update).
        /// </summary>
        public bool HasFilesWarningIndicator => FieldValuesInfos.FieldCategories
            .SelectMany(fc => fc.FieldsAndValues)
            .Any(fv => fv.Field.DataType?.InternalName == "FileAttachment" && fv.HasWarningIndicator);

        /// <summary>
        /// Loads everything for one instance, in this order: mode, field values, rights, then URLs.
        /// The URL step switches on ConsultationMode and the rights step reads _userSecurityService
        /// and the other rights services, so those must already be set through the constructor or
        /// LoadServices.
        /// </summary>
        public virtual void InnerLoad(MetadataInstance metadataInstance,
            MetadataStructure metadataStructure,
            List<long> rolesToApply,
            ITranslationContext translationContext,
            IUserService userService,
            INavigationRightsCache navigationRightsCache,
            INavigationContextManager navigationContext,
            MetadataConsultationModes viewContext,
            IMetadataInstanceService metadataInstanceService,
            IMetadataUrlProvider metadataUrlProvider,
            IUpdateWorkflowService updateWorkflowService,
            IMetadataInstanceHierarchyService metadataInstanceHierarchyService,
            IWorkflowEngine workflowEngine,
            IValueListChoiceService valueListChoiceService,
            IMetadataInstanceRightAccessService metadataInstanceRightAccessService,
            bool hideEmptyFieldValues = false,
            MetadataInstance initialMetadataInstance = null,
            long? domainId = null,
            bool fromMarketplace = false,
            bool fromUserFavorites = false)
        {
            ConsultationMode = viewContext;

            LoadFieldValues(
                metadataStructure, 
                metadataInstance, 
                translationContext, 
                userService, 
                navigationRightsCache, 
                navigationContext, 
                metadataInstanceService,
                metadataUrlProvider, 
                updateWorkflowService, 
                metadataInstanceHierarchyService, 
                workflowEngine, 
                valueListChoiceService, 
                hideEmptyFieldValues,
                domainId);
            // A deleted item gets only the restore flag; LoadRights is skipped, so the other
            // Rights flags keep the values of a fresh MetadataInstanceRightsViewModel.
            if (metadataInstance.IsDeleted)
            {
                if (metadataInstance.CanBeRecovered)
                {
                    // Restoring needs both the restore feature access in the domain and creation
                    // rights on the type. That check uses the navigation context's selected roles,
                    // not rolesToApply.
                    Rights.HasRestoreMetadataRight = _userSecurityService.CheckUserAccessForApplicationFeature(
                           "FunctionalityAccess_RestoreMetadata",
                           domainId,
                           navigationRightsCache) 
                        && _metadataTypeManagementService.CheckCreationRightsForMetadataType(
                            metadataStructure.MetadataType, 
                            navigationRightsCache, 
                            navigationContext.SelectedRoleIds.ToList(), 
                            new List<long>() { domainId.Value });                    
                }
            }
            else
            {
                // With an empty rolesToApply no rights are computed and the flags stay at their
                // initial values.
                if (rolesToApply.Any())
                {
                    // An explicit domainId wins; otherwise the instance's own domain is used. For
                    // example, domainId null and instance domain 7 loads rights for domain 7.
                    long domainIdToLoadRights = domainId.HasValue ? domainId.Value : metadataInstance.GetDomainId().Value;
                    LoadRights(metadataStructure, navigationRightsCache, rolesToApply, domainIdToLoadRights);
                }
            }

            // Runs last because DefineUrlForPortal fills InitialRelatedMetadataInstance and the
            // URLs after the field values and rights are in place.
            LoadPropertiesFromContext(
                navigationRightsCache, 
                navigationContext, 
                metadataUrlProvider, 
                metadataInstanceRightAccessService, 
                workflowEngine, 
                metadataInstance, 
                initialMetadataInstance, 
                fromMarketplace);
        }

        /// <summary>
        /// Loads the base data first, then the tracking details (creation and update info from the
        /// user service), the field values through the stored evaluator, and finally the type icon.
        /// </summary>
        private void LoadFieldValues(MetadataStructure metadataStructure,
            MetadataInstance metadataInstance,
            ITranslationContext translationContext,
            IUserService userService,
            INavigationRightsCache navigationRightsCache,
            INavigationContextManager navigationContext,
            IMetadataInstanceService metadataInstanceService,
            IMetadataUrlProvider metadataUrlProvider,
            IUpdateWorkflowService updateWorkflowService,
            IMetadataInstanceHierarchyService metadataInstanceHierarchyService,
            IWorkflowEngine workflowEngine,
            IValueListChoiceService valueListChoiceService,
            bool hideEmptyFieldValues,
            long? domainId
        )
        {
            base.InnerLoad(metadataInstance);

            TrackingDetails.Load(metadataInstance, userService);
            // Passes domainId and hideEmptyFieldValues through unchanged; the field categories
            // built here are what HasFilesWarningIndicator later scans.
            FieldValuesInfos.Load(
                metadataInstance, 
                metadataStructure, 
                translationContext, 
                _fieldValueEvaluator, 
                navigationRightsCache, 
                navigationContext, 
                metadataInstanceService, 
                metadataUrlProvider, 
                updateWorkflowService, 
                metadataInstanceHierarchyService, 
                workflowEngine, 
                valueListChoiceService,
                domainId,
                hideEmptyFieldValues);

            MetadataTypeIconPath = _metadataTypePictureService.GetPictureFor(metadataInstance.MetadataType, true);
        }

        /// <summary>
        /// Chooses MetadataUrl, MetadataRedirectUrl and RedirectionMode from ConsultationMode. A
        /// return means a target was chosen; a break leaves the redirect fields as they were.
        /// </summary>
        private void LoadPropertiesFromContext(
            INavigationRightsCache navigationRightsCache,
            INavigationContextManager navigationContextManager,
            IMetadataUrlProvider metadataUrlProvider,
            IMetadataInstanceRightAccessService metadataInstanceRightAccessService,
            IWorkflowEngine workflowEngine,
            MetadataInstance metadataInstance,
            MetadataInstance initialMetadataInstance = null,
            bool forMarketplace = false)
        {
            // Overwritten in the ImpactAnalysis and Preview branch; the other branches don't read
            // it.
            var defaultRedirectionMode = MetadataRedirectionModes.PortalSheet;
            switch (ConsultationMode)
            {
                // Clears the breadcrumb and domain lists and links to the portal sheet. The
                // redirect goes to the advanced sheet only when the user has advanced module
                // access; without it the switch is left with no redirect.
                case MetadataConsultationModes.AdvancedModule:
                    BreadCrumbElementViewModel = new List<BreadCrumbElementViewModel>();
                    Domains = new List<SelectListItem>();
                    MetadataUrl = DefineUrlForPortal(metadataInstance);
                    if (navigationRightsCache.HaveAdvancedModuleAccess)
                    {
                        // Advanced-module route for this instance id; the Portal branch below
                        // builds the same URL as its MetadataUrl.
                        MetadataRedirectUrl = _uriGenerator.GetUriByAction("MetadataInstanceAction", "Metadata", new { area = ModuleKeys.AdvancedModule, id = metadataInstance.Id });
                        RedirectionMode = MetadataRedirectionModes.AdvancedSheet;
                        return;
                    }
                    
                    break;
                // In portal mode the plain link points to the advanced sheet, and the redirect, if
                // allowed, points to the portal sheet.
                case MetadataConsultationModes.Portal:
                    MetadataUrl = _uriGenerator.GetUriByAction("MetadataInstanceAction", "Metadata", new { area = ModuleKeys.AdvancedModule, id = metadataInstance.Id });

                    // The portal redirect needs portal access and either a type shown in the
                    // portal menu or a non-deleted initial instance through which the item is
                    // reached.
                    if (navigationRightsCache.HavePortalAccess
                        && (metadataInstance.MetadataType.ShowInPortalMenu
                        || (initialMetadataInstance != null && !initialMetadataInstance.IsDeleted)))
                    {
                        // When the type is not in the portal menu, the item is reachable only
                        // through the initial instance. The user must hold READ access on that
                        // initial instance, checked against their rights and allowed workflow
                        // states.
                        if (initialMetadataInstance != null && metadataInstance.MetadataType.ShowInPortalMenu == false)
                        {
                            var selectedRoleIds = navigationContextManager.SelectedRoleIds.ToList();
                            // Keeps only the domain-role rights whose role is among the roles
                            // selected in the navigation context.
                            var framework = navigationRightsCache.AllUserDomainRoleMetadataRights
                                .Where(drmr => selectedRoleIds.Contains(drmr.RoleId!.Value)).ToList();
                            var user = (User)navigationContextManager.User;
                            var workflow = workflowEngine.GetAllowedState(user).ToList();
                            var metadataInstanceRightAccessResult = metadataInstanceRightAccessService.CheckRightAccessForUser(user, initialMetadataInstance, framework, workflow, MetadataInstanceRightAccessToCheckEnum.READ);
                            if (!metadataInstanceRightAccessResult.Result.Equals(MetadataInstanceRightAccessResultEnum.AccessOk))
                            {
                                // Leaves the switch without setting the redirect, so a user who
                                // can't read the initial instance gets no portal redirect.
                                break;
                            }
                        }

                        MetadataRedirectUrl = DefineUrlForPortal(metadataInstance);
                        RedirectionMode = MetadataRedirectionModes.PortalSheet;
                        return;
                    }
                    break;
                // Impact analysis and preview share one path and hand the redirect choice to the
                // URL provider, with PortalSheet as the default mode.
                case MetadataConsultationModes.ImpactAnalysis:
                case MetadataConsultationModes.Preview:
                    defaultRedirectionMode = MetadataRedirectionModes.PortalSheet;
                    
                    if (ConsultationMode == MetadataConsultationModes.ImpactAnalysis)
                    {
                        InnerLoadForImpactAnalysis(metadataInstance);
                    }
                    else
                    {
                        // A marketplace preview exposes the tool URL and defaults to the advanced
                        // sheet; a plain preview keeps PortalSheet.
                        if (forMarketplace)
                        {
                            ToolUrl = metadataInstance.FieldValues.GetUrlToolFieldValue();
                            defaultRedirectionMode = MetadataRedirectionModes.AdvancedSheet;
                        }
                    }

                    // RedirectionMode is not set on this path; only the URL the provider computes
                    // is stored.
                    MetadataRedirectUrl = metadataUrlProvider.ComputeRedirectUrl(metadataInstance, navigationRightsCache, defaultRedirectionMode, forMarketplace: forMarketplace);

                    return;
                default:
                    // Any mode outside the four handled ones stops the load with an exception.
                    throw new Exception("Undefined view context");
            }
        }

        /// <summary>
        /// Has a side effect: it stores the portal-related instance in
        /// InitialRelatedMetadataInstance before building the portal URL from ForRelatedContext and
        /// InitialMetadataBreadcrumb.
        /// </summary>
        private string DefineUrlForPortal(MetadataInstance metadataInstance)
        {
            InitialRelatedMetadataInstance = _portalMenuService.GetRelatedMetadataInPortal(metadataInstance);
            if (ForRelatedContext)
            {
                // GetValueOrThrow raises with the given message when the instance has no id, so an
                // unsaved instance can't get a portal URL.
                return _uriGenerator.GetUriByAction("RelatedMetadata", "PortalMetadata", new { area = ModuleKeys.Portal, parentInstanceId = metadataInstance.Id.GetValueOrThrow("metadata instance not found in database"), breadCrumbParam = InitialMetadataBreadcrumb });
            }

            // initialMetadataId is null when the portal menu service finds no related instance.
            return _uriGenerator.GetUriByAction("PortalMetadataInstanceAction", "PortalMetadata", new { area = ModuleKeys.Portal, metadataInstId = metadataInstance.Id.GetValueOrThrow("metadata instance not found in database"), breadCrumbParam = InitialMetadataBreadcrumb, initialMetadataId = InitialRelatedMetadataInstance?.Id });
        }

        /// <summary>
        /// Replaces any earlier Domains list with one option per domain: the id as value, the label
        /// as text. An empty input gives an empty list.
        /// </summary>
        public void LoadDomains(List<Domain> domains)
        {
            Domains = new List<SelectListItem>();
            foreach (var domain in domains)
            {
                Domains.Add(
                    new SelectListItem()
                    {
                        Value = domain.Id.ToString(),
                        Text = domain.GetLabel()
                    });
            }

            // Sorted by label, so domains labelled "Sales" and "Audit" show Audit first; equal
            // labels keep their input order.
            Domains = Domains.OrderBy(d => d.Text).ToList();
        }

        /// <summary>
        /// Derives rights for an existing instance. Only visible, non-internal categories that hold
        /// at least one field count; delete needs all of them to allow it, read needs any. With
        /// categories A (delete yes, read no) and B (delete no, read yes), HaveDeleteRight is false
        /// and HaveReadRight is true. With no counted category, delete is true and read is false.
        /// </summary>
        public virtual void LoadRights(MetadataStructure metadataStructure,
            INavigationRightsCache navigationRightsCache,
            List<long> rolesToApply,
            long domainId)
        {
            MetadataType metadataType = metadataStructure.MetadataType;

            //Using structure to calculate rights over categories and fields
            Rights.HaveDeleteRight = metadataStructure
                .FieldCategories
                .Where(x =>
                    x.FieldCategory.IsVisible &&
                    !x.FieldCategory.IsInternalCategory &&
                    x.Fields.Any())
                .All(c => c.MetadataRights.AllowDelete);

            Rights.HaveReadRight = metadataStructure
                .FieldCategories
                .Where(x =>
                    x.FieldCategory.IsVisible &&
                    !x.FieldCategory.IsInternalCategory &&
                    x.Fields.Any())
                .Any(c => c.MetadataRights.AllowRead);

            // Edition is granted from creation rights on the type for rolesToApply in this single
            // domain, not from the category rights above.
            Rights.HaveEditionRight =  _metadataTypeManagementService.CheckCreationRightsForMetadataType(metadataType, navigationRightsCache, rolesToApply, new List<long> { domainId });

            // Comments need both the type setting and the comment-reading feature access in the
            // domain.
            bool isApplicationFunctionalityRightUserCommentsFeatureActive = _userSecurityService.CheckUserAccessForApplicationFeature("FunctionalityAccess_ReadUserComments", domainId, navigationRightsCache);
            Rights.AllowComments = metadataType.AllowComments && isApplicationFunctionalityRightUserCommentsFeatureActive;

            // Each task and data-quality check gets its own UserRights wrapper built from the same
            // rights cache.
            Rights.CreateAndAssignTasks = _taskRightService.UserHasCreateAndAssignRight(new CalreVik.BLL.Services.Security.UserRights(navigationRightsCache), domainId);
            Rights.ReadTasks = _taskRightService.UserHasReadTasksRight(new CalreVik.BLL.Services.Security.UserRights(navigationRightsCache), domainId);
            var userHaveDataQualityRightForDomain = _dataQualityRightService.UserHasReadRightForDomain(new CalreVik.BLL.Services.Security.UserRights(navigationRightsCache), domainId);
            // The data-quality panel shows only when the type has a data-quality definition and
            // the user may read data quality in the domain.
            Rights.ShowDataQuality =
                _dataQualityReadoutService.DataQualityDefinitionExistForMetadataType(metadataType) &&
                userHaveDataQualityRightForDomain;
        }

        /// <summary>
        /// Supplies the five replaceable services to an instance built without them; the four
        /// readonly services are not touched, so the field value and URL steps still need the full
        /// constructor.
        /// </summary>
        public void LoadServices(IMetadataTypeManagementService metadataTypeManagementService,
            ITaskRightService taskRightService, 
            IDataQualityRightService dataQualityRightService, 
            IDataQualityReadoutService dataQualityReadoutService, 
            IUserSecurityService userSecurityService)
        {
            _metadataTypeManagementService = metadataTypeManagementService;
            _taskRightService = taskRightService;
            _dataQualityReadoutService = dataQualityReadoutService;
            _dataQualityRightService = dataQualityRightService;
            _userSecurityService = userSecurityService;
        }

        /// <summary>
        /// Loads a type-level view with no instance: label, id and ancestry flag, category-based
        /// rights, then the structure's field values for the language and domain. No redirection is
        /// computed here.
        /// </summary>
        public virtual void InnerLoad(MetadataStructure metadataStructure,
            INavigationRightsCache navigationRightsCache,
            MetadataConsultationModes viewContext,
            IMetadataInstanceService metadataInstanceService,
            IMetadataUrlProvider metadataUrlProvider,
            IUpdateWorkflowService updateWorkflowService,
            IValueListChoiceService valueListChoiceService,
            ILanguage language,
            long? domainId,
            bool haveMetadataTypeAncestry = false)
        {
            ConsultationMode = viewContext;

            MetadataTypeId = metadataStructure.MetadataType.Id;
            MetadataTypeLabel = metadataStructure.MetadataType.GetLabel();
            HaveMetadataTypeAncestry = haveMetadataTypeAncestry;

            //Using structure to calculate rights over categories and fields
            Rights.HaveDeleteRight = metadataStructure
                .FieldCategories
                .Where(x =>
                    x.FieldCategory.IsVisible &&
                    !x.FieldCategory.IsInternalCategory)
                .All(c => c.MetadataRights.AllowDelete);

            Rights.HaveReadRight = metadataStructure
                .FieldCategories
                .Where(x =>
                    x.FieldCategory.IsVisible &&
                    !x.FieldCategory.IsInternalCategory)
                .Any(c => c.MetadataRights.AllowRead);

            // Edition needs every visible, non-internal category holding a mandatory field to
            // allow edition; with no such category the result is true. For example, one mandatory
            // category that denies edition gives false.
            Rights.HaveEditionRight = metadataStructure
                .FieldCategories
                .Where(x =>
                    x.FieldCategory.IsVisible &&
                    !x.FieldCategory.IsInternalCategory &&
                    x.Fields.Any(f => f.IsMandatory == true))
                .All(c => c.MetadataRights.AllowEdition);

            // Uses the structure-only overload, so values come from the type definition rather
            // than from an instance.
            FieldValuesInfos.Load(metadataStructure, _fieldValueEvaluator, navigationRightsCache, metadataInstanceService, metadataUrlProvider, updateWorkflowService, valueListChoiceService, language, domainId);
        }
    }
}
