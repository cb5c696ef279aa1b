/*
 * Builds the view model behind the metadata instance action page: field values, tracking details,
 * pictures, user rights, and the view, redirect and close URLs for the current consultation mode.
 * The first InnerLoad overload works from an existing instance. It sets ConsultationMode, loads
 * field values, loads rights only when roles are given, fills mode-specific URLs and then the
 * close URL. The second overload works from the structure alone, deriving rights from field
 * categories before loading field values and the close URL. Callers should set ForRelatedContext,
 * InitialMetadataBreadcrumb, InitialMetadataId and IsParent before loading, because the URL
 * builders read them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Workflows;
using CalreVik.BLL.Services.DataQuality;
using CalreVik.BLL.Services.DataQuality.DataQualityReadouts;
using CalreVik.BLL.Services.Exceptions;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.Meta;
using CalreVik.BLL.Services.Meta.InstanceSearch.Hierarchy;
using CalreVik.BLL.Services.Meta.MetadataTypes;
using CalreVik.BLL.Services.Meta.Structure;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.BLL.Services.Portal;
using CalreVik.BLL.Services.Security;
using CalreVik.BLL.Services.Tasks.TaskRight;
using CalreVik.BLL.Services.UserComments;
using CalreVik.BLL.Services.Users;
using CalreVik.BLL.Services.Workflows.UpdateWorkflow;
using CalreVik.BLL.Services.Workflows.WorkflowsEngine;
using CalreVik.Front.BLL.Colors.MetadataTypeColor;
using CalreVik.Front.BLL.DependencyInjection.DataQualityPictures;
using CalreVik.Front.BLL.MVC.Navigation;
using CalreVik.Front.BLL.Pictures.MetadataPicture;
using CalreVik.Front.BLL.Resources;
using CalreVik.Front.Contracts.Resources;
using CalreVik.Front.UI.Areas.AdvancedModule.Models;
using CalreVik.Front.UI.Areas.Common.Models.Associations;
using CalreVik.Front.UI.Areas.Common.Models.MetadataSubscription;
using CalreVik.Front.UI.Areas.Common.Models.Tags;
using CalreVik.Front.UI.Areas.Common.Models.Upstream;
using CalreVik.Front.UI.Areas.Common.Models.Workflows;
using CalreVik.Framework.Extensions;
using Microsoft.AspNetCore.Mvc.Rendering;
using CalreVik.Contracts.DTO.Enums;


namespace CalreVik.Front.UI.Areas.Common.Models.Metadata
{
    public class MetadataInstanceActionViewModel : MetadataInstanceActionWithImpactAnalysisContextViewModel
    {
        #region Private Fields

        /// <summary>
        /// Used only by DefineUrlForPortal, to find the related metadata instance shown in the
        /// portal.
        /// </summary>
        private readonly IPortalMenuService _portalMenuService;
        /// <summary>
        /// Kept here as well as passed to the base class, because both FieldValuesInfos.Load calls
        /// take it directly.
        /// </summary>
        private readonly IFieldValueEvaluator _fieldValueEvaluator;
        private readonly UriGenerator _uriGenerator;
        private readonly IMetadataTypePictureService _metadataTypePictureService;
        /// <summary>
        /// This field and the four below are not readonly because LoadServices can replace them;
        /// LoadRights reads all five.
        /// </summary>
        private IMetadataTypeManagementService _metadataTypeManagementService;
        private IUserCommentsRightService _userCommentsRightService;
        private IDataQualityRightService _dataQualityRightService;
        private IDataQualityReadoutService _dataQualityReadoutService;
        private ITaskRightService _taskRightService;

        #endregion

        #region Contructors

        /// <summary>
        /// Only the sub-models are created here, so Rights and the other sub-models are never null.
        /// The service fields stay null, and LoadServices can fill the five that LoadRights uses.
        /// </summary>
        public MetadataInstanceActionViewModel()
        {
            TagsModel = new TagsFromMetadataViewModel();
            SubscriptionActionViewModel = new SubscriptionActionViewModel();
            Rights = new MetadataInstanceRightsViewModel();
            WorkflowTransitionAction = new WorkflowTransitionActionModel();
        }

        /// <summary>
        /// The color service, workflow service and field value evaluator go to the base class; the
        /// evaluator is also kept locally.
        /// </summary>
        public MetadataInstanceActionViewModel(IMetadataTypeColorService metadataTypeColorService,
            IWorkflowService workflowService, IPortalMenuService portalMenuService,
            IFieldValueEvaluator fieldValueEvaluator, UriGenerator uriGenerator,
            IMetadataTypePictureService metadataTypePictureService,
            IMetadataTypeManagementService metadataTypeManagementService,
            IUserCommentsRightService userCommentsRightService, IDataQualityRightService dataQualityRightService,
            IDataQualityReadoutService dataQualityReadoutService, ITaskRightService taskRightService) : base(metadataTypeColorService, workflowService, fieldValueEvaluator)
        {
            _portalMenuService = portalMenuService;
            _fieldValueEvaluator = fieldValueEvaluator;
            _uriGenerator = uriGenerator;
            _metadataTypePictureService = metadataTypePictureService;
            _metadataTypeManagementService = metadataTypeManagementService;
            _userCommentsRightService = userCommentsRightService;
            _dataQualityRightService = dataQualityRightService;
            _dataQualityReadoutService = dataQualityReadoutService;
            _taskRightService = taskRightService;

            // Same sub-model setup as the parameterless constructor, so both construction paths
            // start with empty, non-null sub-models.
            TagsModel = new TagsFromMetadataViewModel();
            SubscriptionActionViewModel = new SubscriptionActionViewModel();
            Rights = new MetadataInstanceRightsViewModel();
            WorkflowTransitionAction = new WorkflowTransitionActionModel();
        }

        #endregion

        #region Properties
        /// <summary>
        /// Both LoadPropertiesFromContext and DefineUrlCloseAction switch on this value, so each
        /// InnerLoad overload sets it before calling them.
        /// </summary>
        public MetadataConsultationModes ConsultationMode { get; set; }
        public string MenuKey { get; set; }
        /// <summary>
        /// Read only by DefineUrlCloseAction in Portal mode; when it has no value, closing goes to
        /// the dashboard.
        /// </summary>
        public long? InitialMetadataId { get; set; }
        /// <summary>
        /// Set as a side effect of DefineUrlForPortal, on every call, whichever URL that method
        /// returns.
        /// </summary>
        public MetadataInstance InitialRelatedMetadataInstance { get; set; }
        public string DataQualityPicture { get; set; }
        public bool HaveMetadataTypeAncestry { get; set; }
        public string MetadataTypeAncestrySelected { get; set; }
        public string MetadataTypeIconPath { get; set; }
        /// <summary>
        /// Only changed when a redirect URL is built in Portal or AdvancedModuleDetails mode;
        /// otherwise it keeps whatever value it already had.
        /// </summary>
        public MetadataRedirectionModes RedirectionMode { get; set; }
        public string MetadataUrl { get; set; }
        public string MetadataRedirectUrl { get; set; }
        public string CloseRedirectUrl { get; set; }
        public bool ForceCreationIfDuplicate { get; set; }
        /// <summary>
        /// Reset to an empty list in Portal mode; LoadDomains fills it with items sorted by label.
        /// </summary>
        public List<SelectListItem> Domains { get; set; }
        /// <summary>
        /// When true, closing in Portal mode always goes to the dashboard.
        /// </summary>
        public bool IsParent { get; set; }
        public long? AssociationDefinitionId { get; set; }
        public bool CreateAssociation { get; set; }
        /// <summary>
        /// Passed through into the portal URLs; a null value also sends the Portal close action to
        /// the dashboard.
        /// </summary>
        public string InitialMetadataBreadcrumb { get; set; }
        /// <summary>
        /// Makes DefineUrlForPortal build the RelatedMetadata URL instead of the instance action
        /// URL.
        /// </summary>
        public bool ForRelatedContext { get; set; }
        public List<BreadCrumbElementViewModel> BreadCrumbElementViewModel { get; set; }
        public bool ToDuplicate { get; set; }
        public bool DisplayFromDuplication { get; set; }
        public bool AssociationsShouldBeDuplicate { get; set; }
        public AssociationInstanceActionViewModel AssociationInstanceViewModel { get; set; }
        public WorkflowTransitionActionModel WorkflowTransitionAction { get; set; }

		#region Sub Models

		public TagsFromMetadataViewModel TagsModel { get; set; }

		public SubscriptionActionViewModel SubscriptionActionViewModel { get; set; }

		public MetadataInstanceRightsViewModel Rights { get; set; }
		#endregion

		#endregion

		#region Inner Loader

		/// <summary>
		/// The instance must have a domain whenever domainId is not passed and rolesToApply is not
		/// empty, because its domain id is then read with .Value. The viewContext argument must be
		/// one of the four modes handled by LoadPropertiesFromContext, or loading throws.
		/// </summary>
		public virtual void InnerLoad(MetadataInstance metadataInstance, MetadataStructure metadataStructure,
            List<long> rolesToApply,
            ITranslationContext translationContext, IUserService userService,
            INavigationRightsCache navigationRightsCache, INavigationContextManager navigationContext,
            IDataQualityReadoutService dataQualityReadoutService,
            IDataQualityPictureService dataQualityPictureService, MetadataConsultationModes viewContext,
            IMetadataInstanceService metadataInstanceService, IMetadataUrlProvider metadataUrlProvider,
            IUpdateWorkflowService updateWorkflowService, IMetadataInstanceHierarchyService metadataInstanceHierarchyService,
            IWorkflowEngine workflowEngine, bool hideEmptyFieldValues = false,
            MetadataInstance initialMetadataInstance = null, long? domainId = null)
        {
			// Set first because the steps below read it.
			ConsultationMode = viewContext;
            LoadFieldValues(metadataStructure, metadataInstance, translationContext, userService, navigationRightsCache,
                navigationContext, dataQualityPictureService, metadataInstanceService, metadataUrlProvider, updateWorkflowService, metadataInstanceHierarchyService, workflowEngine, hideEmptyFieldValues);

            // With an empty role list no rights are computed, and Rights keeps the defaults of the
            // instance created in the constructor.
            if (rolesToApply.Any())
            {
                // The explicit domain wins. For example, domainId 7 gives 7 even if the instance
                // belongs to another domain; with no domainId the instance's own domain is used.
                var associatedDomainId = domainId.HasValue ? domainId.Value : metadataInstance.GetDomainId().Value;
                LoadRights(metadataStructure, navigationRightsCache, rolesToApply, associatedDomainId);
            }

            LoadPropertiesFromContext(navigationRightsCache, metadataUrlProvider, metadataInstance, initialMetadataInstance);

            // Runs last, after ConsultationMode and the context properties are in place.
            DefineUrlCloseAction();
        }

        /// <summary>
        /// The base load runs first, then tracking details, field values, the data quality picture
        /// and the type icon, which come from the instance's metadata type.
        /// </summary>
        private void LoadFieldValues(MetadataStructure metadataStructure, MetadataInstance metadataInstance,
            ITranslationContext translationContext, IUserService userService,
            INavigationRightsCache navigationRightsCache, INavigationContextManager navigationContext,
            IDataQualityPictureService dataQualityPictureService,
            IMetadataInstanceService metadataInstanceService, IMetadataUrlProvider metadataUrlProvider,
            IUpdateWorkflowService updateWorkflowService, IMetadataInstanceHierarchyService metadataInstanceHierarchyService, IWorkflowEngine workflowEngine, bool hideEmptyFieldValues)
        {
            base.InnerLoad(metadataInstance);
            this.TrackingDetails.Load(metadataInstance, userService);
            this.FieldValuesInfos.Load(metadataInstance, metadataStructure, translationContext, _fieldValueEvaluator,
                navigationRightsCache, navigationContext, metadataInstanceService, metadataUrlProvider, updateWorkflowService, metadataInstanceHierarchyService, workflowEngine, hideEmptyFieldValues);
            this.DataQualityPicture = dataQualityPictureService.GetDataQualityPicture(metadataInstance);
            this.MetadataTypeIconPath = _metadataTypePictureService.GetPictureFor(metadataInstance.MetadataType);

		}

		/// <summary>
		/// Each supported mode fills a different set of URLs. The two detail-style modes fall
		/// through to one shared branch.
		/// </summary>
		private void LoadPropertiesFromContext(INavigationRightsCache navigationRightsCache,
            IMetadataUrlProvider metadataUrlProvider,
            MetadataInstance metadataInstance, MetadataInstance initialMetadataInstance = null)
        {
            switch (ConsultationMode)
            {
                case MetadataConsultationModes.Portal:
                    // In Portal mode, Domains is cleared rather than left null.
                    Domains = new List<SelectListItem>();
                    MetadataUrl = DefineUrlForPortal(metadataInstance);
                    // A redirect to the advanced module is offered only when the user has access
                    // to it. Otherwise MetadataRedirectUrl and RedirectionMode are left untouched.
                    if (navigationRightsCache.HaveAdvancedModuleAccess)
                    {
                        MetadataRedirectUrl = _uriGenerator.GetUriByAction("MetadataInstanceAction", "Metadata",
                            new { Area = "AdvancedModule", metadataId = metadataInstance.Id });
                        this.RedirectionMode = MetadataRedirectionModes.AdvancedModule;
                    }

                    break;
                case MetadataConsultationModes.AdvancedModuleDetails:
                    // The breadcrumb list starts empty in this mode.
                    this.BreadCrumbElementViewModel = new List<BreadCrumbElementViewModel>();
                    MetadataUrl = _uriGenerator.GetUriByAction("MetadataInstanceAction", "Metadata",
                        new { Area = "AdvancedModule", metadataId = metadataInstance.Id });
                    // A redirect back to the portal needs portal access, and also either a
                    // metadata type shown in the portal menu or an initial instance passed in. For
                    // example, with portal access, ShowInPortalMenu false and no initial instance,
                    // no redirect is set.
                    if (navigationRightsCache.HavePortalAccess &&
                        (metadataInstance.MetadataType.ShowInPortalMenu || initialMetadataInstance != null))
                    {
                        MetadataRedirectUrl = DefineUrlForPortal(metadataInstance);
                        this.RedirectionMode = MetadataRedirectionModes.Portal;
                    }

                    break;
                case MetadataConsultationModes.AdvancedModuleRelated:
                case MetadataConsultationModes.PortalDetails:
                    // Only the related mode also loads the impact analysis data from the base
                    // class. Both modes then ask the URL provider for a portal redirect.
                    if (ConsultationMode == MetadataConsultationModes.AdvancedModuleRelated)
                    {
                        InnerLoadForImpactAnalysis(metadataInstance);
                    }

                    MetadataRedirectUrl = metadataUrlProvider.ComputeRedirectUrl(
                        metadataInstance,
                        navigationRightsCache,
                        MetadataRedirectionModes.Portal);

                    break;
                // Any other mode, including ones not listed here, throws before
                // DefineUrlCloseAction is reached.
                default:
                    throw new Exception("Undefined view context");
            }
        }

        /// <summary>
        /// Returns either the related-metadata URL or the instance action URL, depending on
        /// ForRelatedContext. Both URLs throw with the given message when the instance has no Id.
        /// The related instance is looked up first in both cases, although only the second URL uses
        /// it.
        /// </summary>
        private string DefineUrlForPortal(MetadataInstance metadataInstance)
        {
            InitialRelatedMetadataInstance = _portalMenuService.GetRelatedMetadataInPortal(metadataInstance);

            if (ForRelatedContext)
            {
                return _uriGenerator.GetUriByAction("RelatedMetadata", "PortalMetadata",
                    new
                    {
                        area = "Portal",
                        metadataId = metadataInstance.Id.GetValueOrThrow("metadata instance not found in database"),
                        metadataBreadcrumb = InitialMetadataBreadcrumb
                    });
            }

            // relatedMetadataId is null when the portal menu service returns no related instance.
            return _uriGenerator.GetUriByAction("PortalMetadataInstanceAction", "PortalMetadata",
                new
                {
                    area = "Portal",
                    metadataId = metadataInstance.Id.GetValueOrThrow("metadata instance not found in database"),
                    metadataBreadcrumb = InitialMetadataBreadcrumb,
                    relatedMetadataId = InitialRelatedMetadataInstance?.Id
                });
        }

        /// <summary>
        /// Only AdvancedModuleDetails and Portal modes set CloseRedirectUrl; the other modes leave
        /// it as it was.
        /// </summary>
        private void DefineUrlCloseAction()
        {
            if (ConsultationMode == MetadataConsultationModes.AdvancedModuleDetails)
            {
                // Needs MetadataTypeId to have a value, otherwise it throws with the given
                // message; the structure-based InnerLoad sets it just before calling this.
                CloseRedirectUrl = _uriGenerator.GetUriByAction("ShowTypeServer", "MetadataGrid",
                    new { metadataTypeId = MetadataTypeId.GetValueOrThrow("unable to resolve acting metadata type id") });
            }
            else if (ConsultationMode == MetadataConsultationModes.Portal)
            {
                // For example, IsParent false, InitialMetadataId 42 and a non-null breadcrumb go
                // back to RelatedMetadata for 42. If IsParent is true, or either value is missing,
                // closing goes to the dashboard.
                if (IsParent || !InitialMetadataId.HasValue || InitialMetadataBreadcrumb == null)
                {
                    CloseRedirectUrl = _uriGenerator.GetUriByAction("Index", "Dashboard",
                        new { Area = "Dashboard" });
                }
                else
                {
                    CloseRedirectUrl = _uriGenerator.GetUriByAction("RelatedMetadata", "PortalMetadata",
                        new
                        {
                            area = "Portal",
                            metadataId = InitialMetadataId,
                            metadataBreadcrumb = InitialMetadataBreadcrumb,
                        });
                }
            }
        }

        /// <summary>
        /// Replaces Domains with one item per domain, using the id as the value and the label as
        /// the text, then sorts by text. Equal labels keep their input order because OrderBy is
        /// stable. An empty input gives an empty list.
        /// </summary>
        public void LoadDomains(List<Domain> domains)
        {
            Domains = new List<SelectListItem>();
            foreach (var domain in domains)
            {
                Domains.Add(new SelectListItem()
                {
                    Value = domain.Id.ToString(),
                    Text = domain.GetLabel()
                });
            }

            Domains = Domains.OrderBy(d => d.Text).ToList();
        }

        /// <summary>
        /// Only visible, non-internal field categories count for the delete and read rights. Delete
        /// needs every such category to allow it, so no such categories gives true. Read needs at
        /// least one, so no such categories gives false. For example, one category allowing delete
        /// and one forbidding it gives HaveDeleteRight false.
        /// </summary>
        public virtual void LoadRights(MetadataStructure metadataStructure,
            INavigationRightsCache navigationRightsCache, List<long> rolesToApply, long domainId)
        {
            var metadataType = metadataStructure.MetadataType;
            Rights.HaveDeleteRight = metadataStructure.FieldCategories
                .Where(x => x.FieldCategory.IsVisible && !x.FieldCategory.IsInternalCategory)
                .All(c => c.MetadataRights.AllowDelete);

            Rights.HaveReadRight = metadataStructure.FieldCategories
                .Where(x => x.FieldCategory.IsVisible && !x.FieldCategory.IsInternalCategory)
                .Any(c => c.MetadataRights.AllowRead);

            // Edition rights are checked by the management service for the single given domain,
            // not from the field categories.
            Rights.HaveEditionRight = _metadataTypeManagementService
                .CheckEditionRightsForMetadataType(metadataType, navigationRightsCache, rolesToApply,
                new List<long>(1) { domainId });

            var commentsRight = _userCommentsRightService.GetRightForDomain(navigationRightsCache, domainId);
            // Comments are shown only when the metadata type allows them and the user can read
            // comments in this domain.
            Rights.AllowComments = metadataType.AllowComments && commentsRight.Read;
            // Task rights are checked per domain from a UserRights wrapper built from the
            // navigation rights cache.
            Rights.CreateAndAssignTasks = _taskRightService.UserHasCreateAndAssignRight(new UserRights(navigationRightsCache), domainId);
            Rights.ReadTasks = _taskRightService.UserHasReadTasksRight(new UserRights(navigationRightsCache), domainId);
            var dataQualityRight = _dataQualityRightService.UserHasReadRightForDomain(new UserRights(navigationRightsCache), domainId);
            // Data quality is shown only when a definition exists for the type and the user has
            // the read right for the domain.
            Rights.ShowDataQuality = _dataQualityReadoutService.DataQualityDefinitionExistForMetadataType(metadataType) && dataQualityRight;
        }

        /// <summary>
        /// Lets a model built with the parameterless constructor get the services LoadRights needs.
        /// The URI generator, portal menu service, picture service and field value evaluator are
        /// not set here.
        /// </summary>
        public void LoadServices(IMetadataTypeManagementService metadataTypeManagementService,
            IUserCommentsRightService userCommentsRightService, ITaskRightService taskRightService, IDataQualityRightService dataQualityRightService, IDataQualityReadoutService dataQualityReadoutService)
        {
            _metadataTypeManagementService = metadataTypeManagementService;
            _userCommentsRightService = userCommentsRightService;
            _taskRightService = taskRightService;
            _dataQualityRightService = dataQualityRightService;
            _dataQualityReadoutService = dataQualityReadoutService;
        }

        /// <summary>
        /// Loads from the structure alone, with no instance. It does not call
        /// LoadPropertiesFromContext, so the view and redirect URLs are not set, and no rights
        /// service is called.
        /// </summary>
        public virtual void InnerLoad(MetadataStructure metadataStructure,
            INavigationRightsCache navigationRightsCache,
            MetadataConsultationModes viewContext,
            IMetadataInstanceService metadataInstanceService, IMetadataUrlProvider metadataUrlProvider,
            IUpdateWorkflowService updateWorkflowService,
            ILanguage language, bool haveMetadataTypeAncestry = false)
        {

            ConsultationMode = viewContext;

            // Set here so DefineUrlCloseAction can build the grid URL in AdvancedModuleDetails
            // mode.
            MetadataTypeId = metadataStructure.MetadataType.Id;
            MetadataTypeLabel = metadataStructure.MetadataType.GetLabel();

            HaveMetadataTypeAncestry = haveMetadataTypeAncestry;

            // Same delete and read rules as LoadRights: all visible non-internal categories must
            // allow delete, and at least one must allow read.
            Rights.HaveDeleteRight = metadataStructure.FieldCategories
                .Where(x => x.FieldCategory.IsVisible && !x.FieldCategory.IsInternalCategory)
                .All(c => c.MetadataRights.AllowDelete);

            Rights.HaveReadRight = metadataStructure.FieldCategories
                .Where(x => x.FieldCategory.IsVisible && !x.FieldCategory.IsInternalCategory)
                .Any(c => c.MetadataRights.AllowRead);

            // Only visible, non-internal categories with at least one mandatory field count, and
            // each must allow edition. For example, if the only category with a mandatory field
            // forbids edition, the result is false. If no category has a mandatory field, the
            // result is true.
            Rights.HaveEditionRight = metadataStructure.FieldCategories
                .Where(x =>
                    x.FieldCategory.IsVisible &&
                    !x.FieldCategory.IsInternalCategory && x.Fields.Any(f => f.IsMandatory))
                .All(c => c.MetadataRights.AllowEdition);

            // This Load overload takes the language and no instance, unlike the one used in
            // LoadFieldValues.
            FieldValuesInfos.Load(metadataStructure, _fieldValueEvaluator,
                navigationRightsCache, metadataInstanceService, metadataUrlProvider, updateWorkflowService, language);

            DefineUrlCloseAction();

        }

        #endregion
    }
}
