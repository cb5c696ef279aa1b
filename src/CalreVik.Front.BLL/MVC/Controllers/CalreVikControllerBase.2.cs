/*
 * Gives every controller derived from it a shared set of lazily resolved application services and
 * one authorization check. Each protected property reads its private backing field and, only when
 * that field is null, resolves the service from the current request's container through GetService
 * and stores it. A service is therefore looked up at most once per controller instance once it has
 * resolved to a non-null value. Because GetService goes through HttpContext.RequestServices, every
 * property and the authorization check need an active request context.
 * UserHasAccessToApplicationFeature combines the feature service, a navigation rights cache and an
 * optional domain filter to decide whether the user's rights include a named feature.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.BLL.Services.Workflows.WorkflowsEngine;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Entities.Features;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Core.Services.Abstractions.DynamicGrid;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Core.Services.Abstractions.Workflows;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Core.Services.Scheduler;
using CalreVik.BLL.Services.Associations.AssociationInstanceManagement;
using CalreVik.BLL.Services.Associations.AutoComplete;
using CalreVik.BLL.Services.Associations.DefinitionSearch;
using CalreVik.BLL.Services.Associations.InstanceSearch;
using CalreVik.BLL.Services.Associations.Security;
using CalreVik.BLL.Services.Associations.Structure;
using CalreVik.BLL.Services.DataQuality;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.Licence;
using CalreVik.BLL.Services.Meta.CompositeKey;
using CalreVik.BLL.Services.Meta.Fields;
using CalreVik.BLL.Services.Meta.InstanceSearch;
using CalreVik.BLL.Services.Meta.InstanceSearch.Hierarchy;
using CalreVik.BLL.Services.Meta.Structure;
using CalreVik.BLL.Services.Meta.MetadataInstances;
using CalreVik.BLL.Services.Meta.MetadataTypes;
using CalreVik.BLL.Services.Meta.MetadataTypes.Hierarchy;
using CalreVik.BLL.Services.Portal;
using CalreVik.BLL.Services.Scheduling.Execution.Executor;
using CalreVik.BLL.Services.Security;
using CalreVik.Front.BLL.Authentication.NavigationContext;
using CalreVik.BLL.Services.Tags;
using CalreVik.BLL.Services.Tasks.TaskRight;
using CalreVik.BLL.Services.UserComments;
using CalreVik.BLL.Services.ValueLists.Choices;
using CalreVik.BLL.Services.Workflows.UpdateWorkflow;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Front.BLL.Colors.MetadataTypeColor;
using CalreVik.Front.BLL.DependencyInjection.DataQualityPictures;
using CalreVik.Front.BLL.FileAttachment;
using CalreVik.Front.BLL.MVC.Navigation;
using CalreVik.Front.BLL.Notification;
using CalreVik.Front.BLL.Pictures.MetadataPicture;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using ITagTransformationManager = CalreVik.BLL.Services.Abstractions.TagTransformationManager.ITagTransformationManager;

namespace CalreVik.Front.BLL.MVC.Controllers
{
    /// <summary>
    /// Has no constructor-injected dependencies, so derived controllers can reach dozens of
    /// services without declaring them, and only the services a request actually touches get
    /// resolved. A new service is added as a private backing field plus a protected property that
    /// repeats the same null-coalescing assignment, along with the using directive for its
    /// namespace.
    /// </summary>
    public class CalreVikControllerBase : Microsoft.AspNetCore.Mvc.Controller
    {
        #region utilities
        /// <summary>
        /// Starts null and is filled on the first read of ContextAccessor; the stored accessor
        /// lives only as long as this controller instance.
        /// </summary>
        private Microsoft.AspNetCore.Http.IHttpContextAccessor _httpContextAccessor;
        /// <summary>
        /// The ?? (field = ...) form resolves once and returns the stored value afterwards. If the
        /// container returns null, the field stays null and the next read asks the container again,
        /// so a missing registration surfaces as a null result at each use rather than an exception
        /// here.
        /// </summary>
        protected Microsoft.AspNetCore.Http.IHttpContextAccessor ContextAccessor =>
            _httpContextAccessor ?? (_httpContextAccessor = GetService<Microsoft.AspNetCore.Http.IHttpContextAccessor>());

        #endregion

        #region services and context

        /// <summary>
        /// None of these fields is set in a constructor or initializer, so their declaration order
        /// has no effect. A service is resolved only when its property is first read during a
        /// request.
        /// </summary>
        private IUITranslationProvider _translationProvider;
        protected IUITranslationProvider UITranslationProvider =>
            _translationProvider ?? (_translationProvider = GetService<IUITranslationProvider>());


        private INavigationContextManager _navigationContextManager;
        /// <summary>
        /// MetaUser below reads its user through this property, so the first call to MetaUser also
        /// resolves this service.
        /// </summary>
        protected INavigationContextManager NavigationContextManager =>
            _navigationContextManager ?? (_navigationContextManager = GetService<INavigationContextManager>());


        /// <summary>
        /// Cached provider that UserHasAccessToApplicationFeature falls back on whenever the caller
        /// passes no rights cache of its own.
        /// </summary>
        private CalreVik.Front.BLL.Authentication.NavigationContext.IActiveUserRightsProvider _activeUserRightsProvider;
        /// <summary>
        /// Fully qualified because the Front navigation-context namespace also has this name in
        /// scope. The navigation rights cache used below comes from a different namespace,
        /// CalreVik.BLL.Services.NavigationContext.
        /// </summary>
        protected CalreVik.Front.BLL.Authentication.NavigationContext.IActiveUserRightsProvider ActiveUserRightsProvider =>
            _activeUserRightsProvider ?? (_activeUserRightsProvider = GetService<CalreVik.Front.BLL.Authentication.NavigationContext.IActiveUserRightsProvider>());




        private ITranslationContext _translationContext;

        /// <summary>
        /// Resolved and cached independently of UITranslationProvider above; the two properties do
        /// not share a field or an instance.
        /// </summary>
        protected ITranslationContext TranslationContext =>
            _translationContext ?? (_translationContext = GetService<ITranslationContext>());


        private ILicenceManagementService _licenceManagementService;
        /// <summary>
        /// Written on a single line, but it follows the same resolve-once-then-reuse rule as the
        /// multi-line properties.
        /// </summary>
        protected ILicenceManagementService LicenceManagementService => _licenceManagementService ?? (_licenceManagementService = GetService<ILicenceManagementService>());

        private ISettingDefinitionService _settingDefinitionService;
        protected ISettingDefinitionService SettingDefinitionService => 
            _settingDefinitionService ?? (_settingDefinitionService = GetService<ISettingDefinitionService>());

        private ISchedulingExecutorService _schedulingExecutorService;
        protected ISchedulingExecutorService SchedulingExecutorService => 
            _schedulingExecutorService ?? (_schedulingExecutorService = GetService<ISchedulingExecutorService>());

        private ISettingUsageService _settingUsageService;
        protected ISettingUsageService SettingUsageService => 
            _settingUsageService ?? (_settingUsageService = GetService<ISettingUsageService>());

        private IScheduleExecutionResultMessageService _scheduleExecutionResultMessageService;
        protected IScheduleExecutionResultMessageService ScheduleExecutionResultMessageService => 
            _scheduleExecutionResultMessageService ?? (_scheduleExecutionResultMessageService = GetService<IScheduleExecutionResultMessageService>());

        private ILanguageService _languageService;
        protected ILanguageService LanguageService => 
            _languageService ?? (_languageService = GetService<ILanguageService>());

        private IMetadataTypeService _metadataTypeService;
        protected IMetadataTypeService MetadataTypeService => 
            _metadataTypeService ?? (_metadataTypeService = GetService<IMetadataTypeService>());

        private IMetadataInstanceSearchService _metadataInstanceSearchService;
        protected IMetadataInstanceSearchService MetadataInstanceSearchService =>
            _metadataInstanceSearchService ?? (_metadataInstanceSearchService = GetService<IMetadataInstanceSearchService>());

        private IAssociationDefinitionService _associationDefinitionService;
        protected IAssociationDefinitionService AssociationDefinitionService =>
            _associationDefinitionService ?? (_associationDefinitionService = GetService<IAssociationDefinitionService>());

        private IAssociationDefinitionSearchService _associationDefinitionSearchService;
        protected IAssociationDefinitionSearchService AssociationDefinitionSearchService =>
            _associationDefinitionSearchService ?? (_associationDefinitionSearchService = GetService<IAssociationDefinitionSearchService>());

        private IRoleService _roleService;
        protected IRoleService RoleService =>
            _roleService ?? (_roleService = GetService<IRoleService>());

        private IDomainService _domainService;
        protected IDomainService DomainService =>
            _domainService ?? (_domainService = GetService<IDomainService>());

        private IFieldService _fieldService;
        protected IFieldService FieldService =>
            _fieldService ?? (_fieldService = GetService<IFieldService>());

        private IUserSecurityService _userSecurityService;
        protected IUserSecurityService UserSecurityService =>
            _userSecurityService ?? (_userSecurityService = GetService<IUserSecurityService>());

        /// <summary>
        /// Declared with the fully qualified MVC interface name, while the property below uses the
        /// short name imported by the using directive; both denote the same type.
        /// </summary>
        private Microsoft.AspNetCore.Mvc.IUrlHelper _urlHelper;

        /// <summary>
        /// Resolved from the request container as a registered IUrlHelper rather than read from the
        /// base Controller's own Url property.
        /// </summary>
        protected IUrlHelper UrlHelper =>
            _urlHelper ?? (_urlHelper = GetService<IUrlHelper>());


        /// <summary>
        /// Not cached: each call goes through NavigationContextManager and returns whatever User
        /// that manager holds at the moment of the call.
        /// </summary>
        protected IUserExtendedInfos MetaUser() => NavigationContextManager.User;

        private IApplicationFeatureService _applicationFeatureService;
        protected IApplicationFeatureService ApplicationFeatureService =>
            _applicationFeatureService ?? (_applicationFeatureService = GetService<IApplicationFeatureService>());


        private IMetadataUrlProvider _metadataUrlProvider;
        protected IMetadataUrlProvider MetadataUrlProvider =>
            _metadataUrlProvider ?? (_metadataUrlProvider = GetService<IMetadataUrlProvider>());

        private IAssociationDefinitionStructureService _associationDefinitionStructureService;
        protected IAssociationDefinitionStructureService AssociationDefinitionStructureService =>
            _associationDefinitionStructureService ?? (_associationDefinitionStructureService = GetService<IAssociationDefinitionStructureService>());

        private IDataTypeService _dataTypeService;
        protected IDataTypeService DataTypeService =>
            _dataTypeService ?? (_dataTypeService = GetService<IDataTypeService>());

        private IUserService _userService;
        protected IUserService UserService =>
            _userService ?? (_userService = GetService<IUserService>());

        private IMetadataInstanceService _metadataInstanceService;
        protected IMetadataInstanceService MetadataInstanceService =>
            _metadataInstanceService ?? (_metadataInstanceService = GetService<IMetadataInstanceService>());


        private IMetadataTypePictureService _metadataTypePictureService;

        protected IMetadataTypePictureService MetadataTypePictureService =>
            _metadataTypePictureService ?? (_metadataTypePictureService = GetService<IMetadataTypePictureService>());

        private IMetadataStructureWithRightsService _metadataStructureWithRightsService;

        protected IMetadataStructureWithRightsService MetadataStructureWithRightsService =>
            _metadataStructureWithRightsService ?? (_metadataStructureWithRightsService = GetService<IMetadataStructureWithRightsService>());


        private IAssociationLinkTypeService _associationLinkTypeService;
        protected IAssociationLinkTypeService AssociationLinkTypeService =>
            _associationLinkTypeService ?? (_associationLinkTypeService = GetService<IAssociationLinkTypeService>());


        private IAssociationInstanceService _associationInstanceService;
        protected IAssociationInstanceService AssociationInstanceService =>
            _associationInstanceService ?? (_associationInstanceService = GetService<IAssociationInstanceService>());


        private IAssociationLinkTerminationService _associationLinkTerminationService;
        protected IAssociationLinkTerminationService AssociationLinkTerminationService =>
            _associationLinkTerminationService ?? (_associationLinkTerminationService = GetService<IAssociationLinkTerminationService>());

        private IAssociationInstanceSearchService _associationInstanceSearchService;
        protected IAssociationInstanceSearchService AssociationInstanceSearchService =>
            _associationInstanceSearchService ?? (_associationInstanceSearchService = GetService<IAssociationInstanceSearchService>());

        private IApplicationSettingService _applicationSettingService;
        protected IApplicationSettingService ApplicationSettingService =>
            _applicationSettingService ?? (_applicationSettingService = GetService<IApplicationSettingService>());


        private IMenuService _menuService;
        protected IMenuService MenuService =>
            _menuService ?? (_menuService = GetService<IMenuService>());


        private IMetadataTypeMenuService _metadataTypeMenuService;
        protected IMetadataTypeMenuService MetadataTypeMenuService =>
            _metadataTypeMenuService ?? (_metadataTypeMenuService = GetService<IMetadataTypeMenuService>());

        private IMetadataFileAttachmentUpdateService _metadataFileAttachmentUpdateService;

        protected IMetadataFileAttachmentUpdateService MetadataFileAttachmentUpdateService =>
            _metadataFileAttachmentUpdateService 
            ?? (_metadataFileAttachmentUpdateService = GetService<IMetadataFileAttachmentUpdateService>());

        private IMetadataInstanceCascadeDeletionService _metadataInstanceCascadeDeletionService;

        protected IMetadataInstanceCascadeDeletionService MetadataInstanceCascadeDeletionService =>
            _metadataInstanceCascadeDeletionService 
            ?? (_metadataInstanceCascadeDeletionService = GetService<IMetadataInstanceCascadeDeletionService>());


        private IMetadataInstanceManagementService _metadataInstanceManagementService;
        protected IMetadataInstanceManagementService MetadataInstanceManagementService =>
            _metadataInstanceManagementService
            ?? (_metadataInstanceManagementService = GetService<IMetadataInstanceManagementService>());

        private IMetadataInstanceHierarchyService _metadataInstanceHierarchyService;
        protected IMetadataInstanceHierarchyService MetadataInstanceHierarchyService =>
            _metadataInstanceHierarchyService ?? 
            (_metadataInstanceHierarchyService = GetService<IMetadataInstanceHierarchyService>());

        private IUserNotificationManager _userNotificationManager;
        protected IUserNotificationManager UserNotificationManager =>
            _userNotificationManager ?? (_userNotificationManager = GetService<IUserNotificationManager>());


        /// <summary>
        /// UriGenerator is a concrete class, so the lookup key is the class itself. The container
        /// must have UriGenerator registered under that exact type for the property to return an
        /// instance.
        /// </summary>
        private UriGenerator _uriGenerator;
        protected UriGenerator UriGenerator =>
            _uriGenerator ?? (_uriGenerator = GetService<UriGenerator>());

        /// <summary>
        /// The field and property are named DataQualityService, but the type they hold and resolve
        /// is IDataQualityReadoutService.
        /// </summary>
        private IDataQualityReadoutService _dataQualityService;
        protected IDataQualityReadoutService DataQualityService =>
            _dataQualityService ?? (_dataQualityService = GetService<IDataQualityReadoutService>());

        private IDataQualityPictureService _dataQualityPictureService;
        protected IDataQualityPictureService DataQualityPictureService =>
            _dataQualityPictureService ?? (_dataQualityPictureService = GetService<IDataQualityPictureService>());


        private IUpdateWorkflowService _updateWorkflowService;
        protected IUpdateWorkflowService UpdateWorkflowService =>
            _updateWorkflowService ?? (_updateWorkflowService = GetService<IUpdateWorkflowService>());


        private IMetadataTypeColorService _metadataTypeColorService;

        protected IMetadataTypeColorService MetadataTypeColorService =>
            _metadataTypeColorService ?? (_metadataTypeColorService = GetService<IMetadataTypeColorService>());


        private IWorkflowService _workflowService;
        protected IWorkflowService WorkflowService =>
            _workflowService ?? (_workflowService = GetService<IWorkflowService>());

        private IPortalMenuService _portalMenuService;
        protected IPortalMenuService PortalMenuService =>
            _portalMenuService ?? (_portalMenuService = GetService<IPortalMenuService>());


        private IMetadataTypeManagementService _metadataTypeManagementService;

        protected IMetadataTypeManagementService MetadataTypeManagementService =>
            _metadataTypeManagementService ?? (_metadataTypeManagementService = GetService<IMetadataTypeManagementService>());

        private IUserCommentsRightService _userCommentsRightService;

        protected IUserCommentsRightService UserCommentsRightService =>
            _userCommentsRightService ?? (_userCommentsRightService = GetService<IUserCommentsRightService>());


        /// <summary>
        /// This right service and TaskRightService below are exposed for derived controllers only.
        /// The feature check at the end of the class does not use them and relies solely on the
        /// feature service and the navigation rights cache.
        /// </summary>
        private IDataQualityRightService _dataQualityRightService;
        protected IDataQualityRightService DataQualityRightService =>
            _dataQualityRightService ?? (_dataQualityRightService = GetService<IDataQualityRightService>());

        private ITaskRightService _taskRightService;
        protected ITaskRightService TaskRightService =>
            _taskRightService ?? (_taskRightService = GetService<ITaskRightService>());


        private IWorkflowEngine _workflowEngine;

        protected IWorkflowEngine WorkflowEngine =>
            _workflowEngine ?? (_workflowEngine = GetService<IWorkflowEngine>());

        private IFieldValueTransformation _fieldValueTransformation;

        protected IFieldValueTransformation FieldValueTransformation =>
            _fieldValueTransformation ?? (_fieldValueTransformation = GetService<IFieldValueTransformation>());

        private ITagTransformationManager _tagTransformationManager;

        /// <summary>
        /// The alias at the top of the file fixes this to the interface in the
        /// Abstractions.TagTransformationManager namespace. That interface is therefore the
        /// container lookup key, even though other namespaces are imported.
        /// </summary>
        protected ITagTransformationManager TagTransformationManager =>
            _tagTransformationManager ?? (_tagTransformationManager = GetService<ITagTransformationManager>());

        private IMetadataStructureService _metadataStructureService;

        protected IMetadataStructureService MetadataStructureService =>
            _metadataStructureService ?? (_metadataStructureService = GetService<IMetadataStructureService>());

        private ICompositeKeyComputationService _compositeKeyComputationService;

        protected ICompositeKeyComputationService CompositeKeyComputationService =>
            _compositeKeyComputationService ?? (_compositeKeyComputationService = GetService<ICompositeKeyComputationService>());


        private IMetadataTypesWorkflowService _metadataTypesWorkflowService;

        protected IMetadataTypesWorkflowService MetadataTypesWorkflowService =>
            _metadataTypesWorkflowService ?? (_metadataTypesWorkflowService = GetService<IMetadataTypesWorkflowService>());

        private IAssociationInstanceElementService _associationInstanceElementService;

        protected IAssociationInstanceElementService AssociationInstanceElementService =>
            _associationInstanceElementService ?? (_associationInstanceElementService = GetService<IAssociationInstanceElementService>());

        private IMetadataDomainTransferManagementService _metadataDomainTransferManagementService;

        protected IMetadataDomainTransferManagementService MetadataDomainTransferManagementService =>
            _metadataDomainTransferManagementService ?? (_metadataDomainTransferManagementService = GetService<IMetadataDomainTransferManagementService>());

        private IValueListChoicesManagementService _valueListChoicesManagementService;

        protected IValueListChoicesManagementService ValueListChoicesManagementService =>
            _valueListChoicesManagementService ?? (_valueListChoicesManagementService = GetService<IValueListChoicesManagementService>());

        private IAssociationInstanceManagementService _associationInstanceManagementService;

        protected IAssociationInstanceManagementService AssociationInstanceManagementService =>
            _associationInstanceManagementService ?? (_associationInstanceManagementService = GetService<IAssociationInstanceManagementService>());


        private IMetadataTypeHierarchyService _metadataTypeHierarchyService;
        protected IMetadataTypeHierarchyService MetadataTypeHierarchyService =>
            _metadataTypeHierarchyService ?? (_metadataTypeHierarchyService = GetService<IMetadataTypeHierarchyService>());

        private IUncrossedTableUpdateService _uncrossedTableUpdateService;

        protected IUncrossedTableUpdateService UncrossedTableUpdateService =>
            _uncrossedTableUpdateService ?? (_uncrossedTableUpdateService = GetService<IUncrossedTableUpdateService>());

        private IAssociationVisibilityService _associationVisibilityService;

        protected IAssociationVisibilityService AssociationVisibilityService =>
            _associationVisibilityService ?? (_associationVisibilityService = GetService<IAssociationVisibilityService>());

        private IFieldRightsService _fieldRightsService;

        protected IFieldRightsService FieldRightsService =>
            _fieldRightsService ?? (_fieldRightsService = GetService<IFieldRightsService>());

        private IFieldCategoryService _fieldCategoryService;

        protected IFieldCategoryService FieldCategoryService =>
            _fieldCategoryService ?? (_fieldCategoryService = GetService<IFieldCategoryService>());

        private IAssociationUrlProvider _associationUrlProvider;

        protected IAssociationUrlProvider AssociationUrlProvider =>
            _associationUrlProvider ?? (_associationUrlProvider = GetService<IAssociationUrlProvider>());

        private IDomainInDomainGroupService _domainInDomainGroupService;

        protected IDomainInDomainGroupService DomainInDomainGroupService =>
            _domainInDomainGroupService ?? (_domainInDomainGroupService = GetService<IDomainInDomainGroupService>());

        private IAutoCompleteAssociationManager _autoCompleteAssociationManager;

        protected IAutoCompleteAssociationManager AutoCompleteAssociationManager =>
            _autoCompleteAssociationManager ?? (_autoCompleteAssociationManager = GetService<IAutoCompleteAssociationManager>());


        private ITagAssignmentManagementService _tagAssignmentManagementService;

        protected ITagAssignmentManagementService TagAssignmentManagementService =>
            _tagAssignmentManagementService ?? (_tagAssignmentManagementService = GetService<ITagAssignmentManagementService>());

        /// <summary>
        /// Services outside this list can still be fetched with GetService below, but such calls
        /// are not cached and hit the container every time.
        /// </summary>
        private IStateService _stateService;

        protected IStateService StateService =>
            _stateService ?? (_stateService = GetService<IStateService>());

        /// <summary>
        /// Resolves from HttpContext.RequestServices, the scoped provider of the current request,
        /// and casts the result. HttpContext is null until MVC has set the controller context, so
        /// calling this or any property above from a constructor throws NullReferenceException.
        /// Instances come from the request scope, so disposable scoped or transient ones are
        /// disposed when the request ends, and the cached fields must not be used after that.
        /// </summary>
        protected TService GetService<TService>() =>
            (TService)(this.HttpContext.RequestServices.GetService(typeof(TService)));
        #endregion

        #region user authorization

        /// <summary>
        /// Returns true when at least one rights row of the current user names the feature whose
        /// internal name is featureName, optionally limited to rows in the given domains. Passing
        /// navigationRightsCache lets a caller reuse a cache it has already loaded. Leaving it null
        /// makes the method fetch one from ActiveUserRightsProvider.
        /// </summary>
        protected bool UserHasAccessToApplicationFeature(string featureName, List<long> domainIds,
                CalreVik.BLL.Services.NavigationContext.INavigationRightsCache navigationRightsCache = null) 
        {
            // Fetched with GetService directly, so this call neither reads nor fills the cached
            // ApplicationFeatureService field and performs its own container lookup each time.
            IApplicationFeatureService applicationFeatureService = GetService<IApplicationFeatureService>();
            // When a cache is supplied, ActiveUserRightsProvider is never read, so no provider
            // lookup and no GetNavigationRights call happen on that path.
            CalreVik.BLL.Services.NavigationContext.INavigationRightsCache navRightsCache = 
                navigationRightsCache ?? ActiveUserRightsProvider.GetNavigationRights(false);



            // The feature is looked up before any rights are examined.
            ApplicationFeature feature = applicationFeatureService.GetByInternalName(featureName);
            // An unknown internal name throws MissingElementException carrying the name and the
            // ApplicationFeature type, even for a user whose rights list is empty.
            if (feature == null) {
                throw new MissingElementException(featureName, typeof(ApplicationFeature));
            }
            // rafs starts as the cache's full list of rights rows. The filter below replaces this
            // local reference with a new list and never modifies the cache's own collection.
            var rafs = navRightsCache.UserDomainRoleApplicationFeature;

            // A null domainIds means no domain restriction, while an empty list is a real filter
            // that lets no row through, so the method then returns false for every feature.
            if (domainIds != null) { 
                // DomainId is nullable, so a rights row without a domain does not pass a domain
                // filter whenever one is given. With a
                // null filter such rows are still considered. Contains on a List is a linear scan
                // per row, so a long domainIds list costs rows times ids.
                rafs = rafs.Where(draf => draf.DomainId.HasValue && domainIds.Contains(draf.DomainId.Value)).ToList();
            }

            // Any single row with the feature's id is enough, and the role on the row is not
            // checked here. For example, with feature id 12 and rows (domain 3, feature 10), (no
            // domain, feature 12) and (domain 5, feature 12), domainIds [3, 7] keeps only the
            // first row and returns false. With domainIds null, all three rows are kept and the
            // method returns true through the second and third.
            return 
                rafs.Any(draf => draf.ApplicationFeatureId == feature.Id);
        }

        #endregion
    }
}
