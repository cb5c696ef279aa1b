/*
 * Gives the application's MVC controllers a shared base. Dozens of protected properties each
 * resolve a service from the current request's service provider the first time they are read, then
 * keep it in a private field for as long as this controller instance lives. Helper methods built
 * on those services check a user's application-feature grants, choose the default menu path and
 * work out the start-page URL. That URL falls back to the application default and, when asked,
 * deletes a user setting that no longer leads anywhere usable. After a rights failure,
 * RedirectAfterErrorRight sets a session flag and sends the user back to the referring page, and
 * the View override clears that flag, so a repeated refusal lands on /Home/Index instead of
 * looping. The service properties read HttpContext, so they work only after the framework has set
 * the controller context; InitializeImportServiceBeforeTask fills some of their fields up front.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Features;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Core.Services.Abstractions.DynamicGrid;
using CalreVik.BLL.Core.Services.Abstractions.Export;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Core.Services.Abstractions.StartPages;
using CalreVik.BLL.Core.Services.Abstractions.Statistic;
using CalreVik.BLL.Core.Services.Abstractions.Tags;
using CalreVik.BLL.Core.Services.Abstractions.Task;
using CalreVik.BLL.Core.Services.Abstractions.ValueList;
using CalreVik.BLL.Core.Services.Abstractions.Workflows;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Core.Services.Meta;
using CalreVik.BLL.Core.Services.Scheduler;
using CalreVik.BLL.Services.Abstractions.TagTransformationManager;
using CalreVik.BLL.Services.APITokens;
using CalreVik.BLL.Services.Associations.AssociationInstanceManagement;
using CalreVik.BLL.Services.Associations.AutoComplete;
using CalreVik.BLL.Services.Associations.DefinitionSearch;
using CalreVik.BLL.Services.Associations.Import;
using CalreVik.BLL.Services.Associations.InstanceSearch;
using CalreVik.BLL.Services.Associations.Security;
using CalreVik.BLL.Services.Associations.Structure;
using CalreVik.BLL.Services.Connectivity.ApiClient;
using CalreVik.BLL.Services.Connectivity.EngineMapping.Common;
using CalreVik.BLL.Services.Connectivity.EngineMapping.Csv;
using CalreVik.BLL.Services.DataQuality;
using CalreVik.BLL.Services.Export;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.ImpactAnalysis;
using CalreVik.BLL.Services.Licence;
using CalreVik.BLL.Services.Marketplace;
using CalreVik.BLL.Services.Meta.CompositeKey;
using CalreVik.BLL.Services.Meta.Favorite;
using CalreVik.BLL.Services.Meta.Fields;
using CalreVik.BLL.Services.Meta.Import;
using CalreVik.BLL.Services.Meta.InstanceSearch;
using CalreVik.BLL.Services.Meta.InstanceSearch.AISearch;
using CalreVik.BLL.Services.Meta.InstanceSearch.FullText;
using CalreVik.BLL.Services.Meta.InstanceSearch.Hierarchy;
using CalreVik.BLL.Services.Meta.MetadataCategories;
using CalreVik.BLL.Services.Meta.MetadataInstances;
using CalreVik.BLL.Services.Meta.MetadataInstances.RightAccess;
using CalreVik.BLL.Services.Meta.MetadataTypes;
using CalreVik.BLL.Services.Meta.MetadataTypes.Hierarchy;
using CalreVik.BLL.Services.Meta.Structure;
using CalreVik.BLL.Services.MetadataFilter;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.BLL.Services.Portal;
using CalreVik.BLL.Services.RecycleBin;
using CalreVik.BLL.Services.Scheduling.Execution.Executor;
using CalreVik.BLL.Services.Scheduling.Management.ScheduleExecutionHistories;
using CalreVik.BLL.Services.Scheduling.Management.Schedules;
using CalreVik.BLL.Services.Scheduling.Management.ScheduleSettings;
using CalreVik.BLL.Services.Security;
using CalreVik.BLL.Services.Security.UserGroupManagement;
using CalreVik.BLL.Services.Statistic;
using CalreVik.BLL.Services.Tags;
using CalreVik.BLL.Services.Tasks;
using CalreVik.BLL.Services.Tasks.TaskRight;
using CalreVik.BLL.Services.UserComments;
using CalreVik.BLL.Services.UserGridOptions;
using CalreVik.BLL.Services.UserSettings;
using CalreVik.BLL.Services.ValueLists;
using CalreVik.BLL.Services.ValueLists.Choices;
using CalreVik.BLL.Services.Workflows.UpdateWorkflow;
using CalreVik.BLL.Services.Workflows.WorkflowsEngine;
using CalreVik.Contracts.Constants.Meta;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.FileSystem;
using CalreVik.Front.BLL.Authentication;
using CalreVik.Front.BLL.Authentication.ExternalAuthentications;
using CalreVik.Front.BLL.Authentication.NavigationContext;
using CalreVik.Front.BLL.Colors.MetadataTypeColor;
using CalreVik.Front.BLL.DependencyInjection.DataQualityPictures;
using CalreVik.Front.BLL.Export;
using CalreVik.Front.BLL.FileAttachment;
using CalreVik.Front.BLL.Graph.Mapping.ImpactAnalysis;
using CalreVik.Front.BLL.Graph.Services;
using CalreVik.Front.BLL.ImportCsvModelService;
using CalreVik.Front.BLL.MVC.Navigation;
using CalreVik.Front.BLL.Notification;
using CalreVik.Front.BLL.Password;
using CalreVik.Front.BLL.Pictures.HomePicture;
using CalreVik.Front.BLL.Pictures.MetadataPicture;
using CalreVik.Front.BLL.ScheduleTriggerModelService;
using CalreVik.Front.BLL.Security.ForgotPassword;
using CalreVik.Front.BLL.Security.UserManagement;
using CalreVik.Front.BLL.Security.UserManagement.UserPicture;
using CalreVik.Front.BLL.Session;
using CalreVik.Front.BLL.Welcome;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using NLog;

namespace CalreVik.Front.BLL.MVC.Controllers
{
    public class CalreVikControllerBase : Controller
    {
        /// <summary>
        /// Set only by the constructors; RedirectAfterErrorRight writes its warnings here.
        /// </summary>
        private ILogger _logger;
        private IHttpContextAccessor _httpContextAccessor;

        /// <summary>
        /// Each private service field below backs the protected property of the same type and stays
        /// null until that property, or InitializeImportServiceBeforeTask for some of them, assigns
        /// it.
        /// </summary>
        private IUITranslationProvider _translationProvider;
        private ITranslationContext _translationContext;

        private INavigationContextManager _navigationContextManager;

        private IActiveUserRightsProvider _activeUserRightsProvider;
        private ILicenceManagementService _licenceManagementService;

        private ILanguageService _languageService;

        private IAssociationInstanceService _associationInstanceService;

        private IAssociationDefinitionService _associationDefinitionService;

        private IAssociationDefinitionSearchService _associationDefinitionSearchService;

        private IRoleService _roleService;
        private IDomainService _domainService;
        private IFieldService _fieldService;
        private IUrlHelper _urlHelper;
        private IApplicationFeatureService _applicationFeatureService;
        private IAssociationDefinitionStructureService _associationDefinitionStructureService;
        private IDataTypeService _dataTypeService;
        private IAssociationLinkTypeService _associationLinkTypeService;
        private IMenuService _menuService;
        private IMetadataTypeMenuService _metadataTypeMenuService;
        private IAssociationLinkTerminationService _associationLinkTerminationService;
        private IAssociationInstanceSearchService _associationInstanceSearchService;

        private IUserNotificationManager _userNotificationManager;
        /// <summary>
        /// Held and looked up as the concrete UriGenerator class, so the request services are asked
        /// for that class itself rather than an interface.
        /// </summary>
        private UriGenerator _uriGenerator;
        private IPortalMenuService _portalMenuService;

        private IPortalMenuCalculationService _portalMenuCalculationService;

        private ITagTransformationManager _tagTransformationManager;
        private IDeletionManagementService _deletionManagementService;

        private IAssociationInstanceElementService _associationInstanceElementService;

        private IValueListChoicesManagementService _valueListChoicesManagementService;

        private IValueListsReadoutService valueListsReadoutService;

        private IAssociationInstanceManagementService _associationInstanceManagementService;

        private IUncrossedTableUpdateService _uncrossedTableUpdateService;

        private IAssociationVisibilityService _associationVisibilityService;

        private IFieldRightsService _fieldRightsService;

        private IFieldCategoryService _fieldCategoryService;

        private IAssociationUrlProvider _associationUrlProvider;

        private IDomainInDomainGroupService _domainInDomainGroupService;

        private IAutoCompleteAssociationManager _autoCompleteAssociationManager;

        private ICompositeKeyComputationService _compositeKeyComputationService;

        private IWelcomeService _welcomeService;

        private IUserPictureService _userPictureService;

        private IFavoriteService _favoriteService;

        private IUserCommentService _userCommentService;

        private IUserCommentsRightService _userCommentsRightService;

        private IFavoriteManager _favoriteManager;
        private IStartPageService _startPageService;
        private IHomePictureService _homePictureService;
        private ILanguageCookieHelper _languageCookieHelper;
        private IConfiguration _configuration;

        private IFieldValueTransformation _fieldValueTransformation;
        private IFieldValueSearchService _fieldValueSearchService;

        private IUserGroupManagementService _userGroupManagementService;

        private IUserInUserGroupService _userInUserGroupService;

        private IUserGroupService _userGroupService;

        private IApiTokenManagementService _apiTokenManagementService;

        private IUserPasswordResetService _userPasswordResetService;

        private IUserAuthenticationService _userAuthenticationService;

        private IAuthenticationManager _authenticationManager;

        private IRequestForgotPasswordService _requestForgotPassword;

        private IInitPasswordChangeService _initPasswordChangeService;

        private ISsoAuthenticationManagementService _ssoAuthenticationManagementService;

        private IUserService _userService;

        private IUserManagementService _userManagementService;

        private IUserGridOptionManagementService _userGridOptionManagementService;

        private IUserGridOptionService _userGridOptionService;

        private IDataQualityReadoutService _dataQualityService;

        private IDataQualityPictureService _dataQualityPictureService;

        private IDataQualityRightService _dataQualityRightService;

        private IRoleRightFeatureService _roleRightFeatureService;

        private IUserSecurityService _userSecurityService;

        private IExportFileService _exportFileService;

        private IExportFilePathService _exportFilePathService;

        /// <summary>
        /// Like UriGenerator, resolved by its concrete type ExportServiceBase rather than by an
        /// interface.
        /// </summary>
        private ExportServiceBase _exportServiceBase;

        private IExportMetadataService _exportMetadataService;

        private IExportAssociationService _exportAssociationService;

        private IScheduleTriggerModelService _scheduleTriggerModelService;

        private IScheduleService _scheduleService;

        private IScheduleTechnologyService _scheduleTechnologyService;

        private IScheduleTriggerService _scheduleTriggerService;

        private ISchedulesManagementService _schedulesManagementService;

        private ISchedulingExecutorService _schedulingExecutorService;
        private IScheduleExecutionResultMessageService _scheduleExecutionResultMessageService;
        private IScheduleAgentService _scheduleAgentService;
        private IScheduleTechnologyMenuService _scheduleTechnologyMenuService;
        private IScheduleConnectorService _scheduleConnectorService;
        private IScheduleFrequencyService _scheduleFrequencyService;
        private IScheduleSettingService _scheduleSettingService;
        private IScheduleSettingsManagementService _scheduleSettingsManagementService;
        private IScheduleExecutionService _scheduleExecutionService;
        private IScheduleExecutionHistoriesManagementService _scheduleExecutionHistoriesManagementService;

        private IConnectivityApiClient _connectivityApiClient;
        private IApiClientFactory _apiClientFactory;

        private IImportCsvModelService _importCsvModelService;

        private IMetadataCsvImportService _metadataCsvImportService;

        private IAssociationCsvImportService _associationCsvImportService;

        private IWebsiteHostingHelper _hostingHelper;

        /// <summary>
        /// Not resolved through the request services; both the CsvMappingEngineService property and
        /// InitializeImportServiceBeforeTask fetch it from the Autofac container under the key
        /// "Csv".
        /// </summary>
        private CsvMappingEngineService _csvMappingEngineService;

        private ISettingDefinitionService _settingDefinitionService;

        private ISettingCategoryService _settingCategoryService;

        private ISettingUsageService _settingUsageService;

        private IUserSettingService _userSettingService;

        private IApplicationSettingService _applicationSettingService;

        private IApplicationSettingHelperService _applicationSettingHelperService;

        private IUserSettingsServiceManagement _userSettingsServiceManagement;

        private IMetadataInstanceService _metadataInstanceService;

        private IMetadataInstanceSearchService _metadataInstanceSearchService;

        private IMetadataUrlProvider _metadataUrlProvider;

        private IMetadataDomainTransferManagementService _metadataDomainTransferManagementService;

        private IMetadataFileAttachmentUpdateService _metadataFileAttachmentUpdateService;

        private IMetadataInstanceCascadeDeletionService _metadataInstanceCascadeDeletionService;

        private IMetadataInstanceManagementService _metadataInstanceManagementService;

        private IMetadataInstanceHierarchyService _metadataInstanceHierarchyService;

        private IMetadataFilterService _metadataFilterService;

        private IMetadataInstancePictureService _metadataInstancePictureService;

        private IMetadataInstanceRightAccessService _metadataInstanceRightAccessService;

        private IMetadataTypeService _metadataTypeService;

        private IMetadataTypePictureService _metadataTypePictureService;

        private IMetadataStructureWithRightsService _metadataStructureWithRightsService;

        private IMetadataTypeColorService _metadataTypeColorService;

        private IMetadataTypeManagementService _metadataTypeManagementService;

        private IMetadataStructureService _metadataStructureService;

        private IMetadataTypeHierarchyService _metadataTypeHierarchyService;

        private IMetadataCategoryService _metadataCategoryService;

        private IMetadataCategoryManagementService _metadataCategoryManagementService;

        private IUpdateWorkflowService _updateWorkflowService;
        private IWorkflowService _workflowService;
        private IWorkflowEngine _workflowEngine;
        private IStateService _stateService;
        private IStatesHistoryService _statesHistoryService;
        private IMetadataTypesWorkflowService _metadataTypesWorkflowService;

        private ITaskService _taskService;
        private IMetadataTaskService _metadataTaskService;
        private IMetadataTasksManagementService _metadataTasksManagementService;
        private ITaskRightService _taskRightService;

        private IAssignmentService _assignmentService;

        private ITaskStateService _taskStateService;
        private ITagService _tagService;
        private ITagAssignmentService _tagAssignmentService;
        private ITagAssignmentManagementService _tagAssignmentManagementService;
        private IImpactAnalysisService _impactAnalysisService;
        private IImpactAnalysisVisualizationHistoryManagementService _impactAnalysisVisualizationHistoryManagementService;
        private IImpactAnalysisManagementService _impactAnalysisManagementService;
        private IImpactAnalysisGraphLoadingService _impactAnalysisGraphLoadingService;
        private IImpactAnalysisLinksMapping _impactAnalysisLinksMapping;

        private IContextManagementService _contextManagementService;
        private IActionTrackingManagementService _actionTrackingManagementService;
        private IContextService _contextService;

        private ISessionService _sessionService;
        private ISessionManagementService _sessionManagementService;

        private IFileManager _fileManager;
        private IValueListChoiceService _valueListChoiceService;
        private IValueListService _valueListService;

        private IMetadataInstanceFullTextSearchService _metadataInstanceFullTextSearchService;
        private IMetadataInstanceAiSearchService _metadataInstanceAiSearchService;

        private IMarketplaceSearchManagementService _marketplaceSearchManagementService;

        #region construct

        /// <summary>
        /// Takes an NLog logger from LogManager and does no service lookup, since HttpContext is
        /// not yet available while the controller is being constructed.
        /// </summary>
        public CalreVikControllerBase()
        {
            _logger = LogManager.GetCurrentClassLogger();
        }

        /// <summary>
        /// Lets a derived controller or a test supply the logger; it is stored as given, so passing
        /// null leaves _logger null and the Warn calls in RedirectAfterErrorRight would then throw.
        /// </summary>
        public CalreVikControllerBase(ILogger logger)
        {
            _logger = logger;
        }

        #endregion

        #region Properties

        /// <summary>
        /// This lazy pattern is shared by every service property here except
        /// CsvMappingEngineService. The first read calls GetService and stores the result in the
        /// backing field, and later reads return the stored instance. If the provider returns null,
        /// nothing is cached, so the next read looks the service up again.
        /// </summary>
        protected IUserCommentsRightService UserCommentsRightService => _userCommentsRightService ?? (_userCommentsRightService = GetService<IUserCommentsRightService>());

        protected IUserCommentService UserCommentService => _userCommentService ?? (_userCommentService = GetService<IUserCommentService>());

        protected IFavoriteManager FavoriteManager => _favoriteManager ?? (_favoriteManager = GetService<IFavoriteManager>());

        protected IFavoriteService FavoriteService => _favoriteService ?? (_favoriteService = GetService<IFavoriteService>());

        protected IUserPictureService UserPictureService => _userPictureService ?? (_userPictureService = GetService<IUserPictureService>());

        protected IWelcomeService WelcomeService => _welcomeService ?? (_welcomeService = GetService<IWelcomeService>());

        /// <summary>
        /// Supplies the session helpers used by View and RedirectAfterErrorRight:
        /// RemoveFromSession, KeyExistsInSession and SetElementInSession.
        /// </summary>
        protected IHttpContextAccessor ContextAccessor => _httpContextAccessor ?? (_httpContextAccessor = GetService<IHttpContextAccessor>());

        /// <summary>
        /// Provides the translated warning text that RedirectAfterErrorRight shows the user.
        /// </summary>
        protected IUITranslationProvider UITranslationProvider => _translationProvider ?? (_translationProvider = GetService<IUITranslationProvider>());

        /// <summary>
        /// Source of the user, start page id and parameter, selected roles, active domain and
        /// active roles that MetaUser, GetUserDefautStartPageUrl and UserHasAccesToOnlyOneDomain
        /// read.
        /// </summary>
        protected INavigationContextManager NavigationContextManager => _navigationContextManager ?? (_navigationContextManager = GetService<INavigationContextManager>());

        /// <summary>
        /// GetNavigationRights on this provider supplies the default grant set in
        /// UserHasAccessToApplicationFeature and the rights lists scanned by
        /// GetUserDefautStartPageUrl and UserHasAccesToOnlyOneDomain; each of those calls asks for
        /// the rights again instead of keeping them.
        /// </summary>
        protected IActiveUserRightsProvider ActiveUserRightsProvider => _activeUserRightsProvider ?? (_activeUserRightsProvider = GetService<IActiveUserRightsProvider>());

        protected ITranslationContext TranslationContext => _translationContext ?? (_translationContext = GetService<ITranslationContext>());
        protected ILicenceManagementService LicenceManagementService => _licenceManagementService ?? (_licenceManagementService = GetService<ILicenceManagementService>());

        protected ILanguageService LanguageService => _languageService ?? (_languageService = GetService<ILanguageService>());

        protected IAssociationDefinitionService AssociationDefinitionService => _associationDefinitionService ?? (_associationDefinitionService = GetService<IAssociationDefinitionService>());

        protected IAssociationDefinitionSearchService AssociationDefinitionSearchService => _associationDefinitionSearchService ??
                                                                                            (_associationDefinitionSearchService = GetService<IAssociationDefinitionSearchService>());

        protected IRoleService RoleService => _roleService ?? (_roleService = GetService<IRoleService>());

        protected IDomainService DomainService => _domainService ?? (_domainService = GetService<IDomainService>());

        protected IFieldService FieldService => _fieldService ?? (_fieldService = GetService<IFieldService>());
        /// <summary>
        /// Resolved from the request services like the other properties, separately from the
        /// framework's own Url property on the controller.
        /// </summary>
        protected IUrlHelper UrlHelper => _urlHelper ?? (_urlHelper = GetService<IUrlHelper>());

        /// <summary>
        /// UserHasAccessToApplicationFeature does not read this property; it calls GetService for
        /// the same type on each call.
        /// </summary>
        protected IApplicationFeatureService ApplicationFeatureService => _applicationFeatureService ?? (_applicationFeatureService = GetService<IApplicationFeatureService>());

        protected IAssociationDefinitionStructureService AssociationDefinitionStructureService => _associationDefinitionStructureService ??
                                                                                                  (_associationDefinitionStructureService = GetService<IAssociationDefinitionStructureService>());

        protected IDataTypeService DataTypeService => _dataTypeService ?? (_dataTypeService = GetService<IDataTypeService>());

        protected IAssociationInstanceService AssociationInstanceService => _associationInstanceService ?? (_associationInstanceService = GetService<IAssociationInstanceService>());

        protected IAssociationLinkTypeService AssociationLinkTypeService => _associationLinkTypeService ?? (_associationLinkTypeService = GetService<IAssociationLinkTypeService>());

        protected IAssociationLinkTerminationService AssociationLinkTerminationService => _associationLinkTerminationService ??
                                                                                         (_associationLinkTerminationService = GetService<IAssociationLinkTerminationService>());

        protected IAssociationInstanceSearchService AssociationInstanceSearchService => _associationInstanceSearchService ??
                                                                                        (_associationInstanceSearchService = GetService<IAssociationInstanceSearchService>());

        protected IMenuService MenuService => _menuService ?? (_menuService = GetService<IMenuService>());

        protected IMetadataTypeMenuService MetadataTypeMenuService => _metadataTypeMenuService ?? (_metadataTypeMenuService = GetService<IMetadataTypeMenuService>());


        /// <summary>
        /// RedirectAfterErrorRight registers its insufficient-rights warning through this manager.
        /// </summary>
        protected IUserNotificationManager UserNotificationManager => _userNotificationManager ?? (_userNotificationManager = GetService<IUserNotificationManager>());

        /// <summary>
        /// Builds every URL returned by GetUserDefautStartPageUrl and
        /// GetApplicationDefaultStartPageUrl from an action, a controller and route values.
        /// </summary>
        protected UriGenerator UriGenerator => _uriGenerator ?? (_uriGenerator = GetService<UriGenerator>());

        protected IPortalMenuService PortalMenuService => _portalMenuService ?? (_portalMenuService = GetService<IPortalMenuService>());

        protected IPortalMenuCalculationService PortalMenuCalculationService => _portalMenuCalculationService ?? (_portalMenuCalculationService = GetService<IPortalMenuCalculationService>());

        protected ITagTransformationManager TagTransformationManager => _tagTransformationManager ?? (_tagTransformationManager = GetService<ITagTransformationManager>());

        protected IDeletionManagementService DeletionManagementService => _deletionManagementService ?? (_deletionManagementService = GetService<IDeletionManagementService>());

        protected ICompositeKeyComputationService CompositeKeyComputationService => _compositeKeyComputationService ?? (_compositeKeyComputationService = GetService<ICompositeKeyComputationService>());

        protected IAssociationInstanceElementService AssociationInstanceElementService => _associationInstanceElementService ??
                                                                                          (_associationInstanceElementService = GetService<IAssociationInstanceElementService>());

        protected IValueListChoicesManagementService ValueListChoicesManagementService =>
            _valueListChoicesManagementService ?? (_valueListChoicesManagementService = GetService<IValueListChoicesManagementService>());

        protected IValueListsReadoutService ValueListsReadoutService => valueListsReadoutService ?? (valueListsReadoutService = GetService<IValueListsReadoutService>());

        protected IAssociationInstanceManagementService AssociationInstanceManagementService => _associationInstanceManagementService ??
                                                                                               (_associationInstanceManagementService = GetService<IAssociationInstanceManagementService>());

        protected IUncrossedTableUpdateService UncrossedTableUpdateService => _uncrossedTableUpdateService ?? (_uncrossedTableUpdateService = GetService<IUncrossedTableUpdateService>());


        protected IAssociationVisibilityService AssociationVisibilityService => _associationVisibilityService ?? (_associationVisibilityService = GetService<IAssociationVisibilityService>());

        protected IFieldRightsService FieldRightsService => _fieldRightsService ?? (_fieldRightsService = GetService<IFieldRightsService>());

        protected IFieldCategoryService FieldCategoryService => _fieldCategoryService ?? (_fieldCategoryService = GetService<IFieldCategoryService>());

        protected IAssociationUrlProvider AssociationUrlProvider => _associationUrlProvider ?? (_associationUrlProvider = GetService<IAssociationUrlProvider>());

        protected IDomainInDomainGroupService DomainInDomainGroupService => _domainInDomainGroupService ?? (_domainInDomainGroupService = GetService<IDomainInDomainGroupService>());

        protected IAutoCompleteAssociationManager AutoCompleteAssociationManager => _autoCompleteAssociationManager ?? (_autoCompleteAssociationManager = GetService<IAutoCompleteAssociationManager>());

        /// <summary>
        /// Both start-page methods look pages up here: by the stored id for the user and through
        /// GetDefaultStartPage for the application.
        /// </summary>
        protected IStartPageService StartPageService => _startPageService ?? (_startPageService = GetService<IStartPageService>());

        protected IHomePictureService HomePictureService => _homePictureService ?? (_homePictureService = GetService<IHomePictureService>());

        protected ILanguageCookieHelper LanguageCookieHelper => _languageCookieHelper ?? (_languageCookieHelper = GetService<ILanguageCookieHelper>());

        /// <summary>
        /// The IConfiguration seen through this base, taken from the request services.
        /// </summary>
        protected IConfiguration Configuration => _configuration ?? (_configuration = GetService<IConfiguration>());

        protected IExportFileService ExportFileService => _exportFileService ?? (_exportFileService = GetService<IExportFileService>());

        protected IExportFilePathService ExportFilePathService => _exportFilePathService ?? (_exportFilePathService = GetService<IExportFilePathService>());

        protected ExportServiceBase ExportServiceBase => _exportServiceBase ?? (_exportServiceBase = GetService<ExportServiceBase>());

        protected IExportMetadataService ExportMetadataService => _exportMetadataService ?? (_exportMetadataService = GetService<IExportMetadataService>());

        protected IExportAssociationService ExportAssociationService => _exportAssociationService ?? (_exportAssociationService = GetService<IExportAssociationService>());

        protected IFieldValueTransformation FieldValueTransformation => _fieldValueTransformation ?? (_fieldValueTransformation = GetService<IFieldValueTransformation>());

        protected IFieldValueSearchService FieldValueSearchService => _fieldValueSearchService ?? (_fieldValueSearchService = GetService<IFieldValueSearchService>()); 
        protected IUserGroupManagementService UserGroupManagementService => _userGroupManagementService ?? (_userGroupManagementService = GetService<IUserGroupManagementService>());

        protected IUserInUserGroupService UserInUserGroupService => _userInUserGroupService ?? (_userInUserGroupService = GetService<IUserInUserGroupService>());

        protected IUserGroupService UserGroupService => _userGroupService ?? (_userGroupService = GetService<IUserGroupService>());

        protected IApiTokenManagementService ApiTokenManagementService => _apiTokenManagementService ?? (_apiTokenManagementService = GetService<IApiTokenManagementService>());

        protected IUserPasswordResetService UserPasswordResetService => _userPasswordResetService ?? (_userPasswordResetService = GetService<IUserPasswordResetService>());

        protected IUserAuthenticationService UserAuthenticationService => _userAuthenticationService ?? (_userAuthenticationService = GetService<IUserAuthenticationService>());

        protected IAuthenticationManager AuthenticationManager => _authenticationManager ?? (_authenticationManager = GetService<IAuthenticationManager>());

        protected IRequestForgotPasswordService RequestForgotPasswordService => _requestForgotPassword ?? (_requestForgotPassword = GetService<IRequestForgotPasswordService>());

        protected IInitPasswordChangeService InitPasswordChangeService => _initPasswordChangeService ?? (_initPasswordChangeService = GetService<IInitPasswordChangeService>());

        protected ISsoAuthenticationManagementService SsoAuthenticationManagementService => _ssoAuthenticationManagementService ?? (_ssoAuthenticationManagementService = GetService<ISsoAuthenticationManagementService>());

        protected IUserService UserService => _userService ?? (_userService = GetService<IUserService>());

        protected IUserManagementService UserManagementService => _userManagementService ?? (_userManagementService = GetService<IUserManagementService>());

        protected IUserGridOptionManagementService UserGridOptionManagementService => _userGridOptionManagementService ?? (_userGridOptionManagementService = GetService<IUserGridOptionManagementService>());

        protected IUserGridOptionService UserGridOptionService => _userGridOptionService ?? (_userGridOptionService = GetService<IUserGridOptionService>());

        protected IDataQualityReadoutService DataQualityService => _dataQualityService ?? (_dataQualityService = GetService<IDataQualityReadoutService>());

        protected IDataQualityPictureService DataQualityPictureService => _dataQualityPictureService ?? (_dataQualityPictureService = GetService<IDataQualityPictureService>());

        protected IDataQualityRightService DataQualityRightService => _dataQualityRightService ?? (_dataQualityRightService = GetService<IDataQualityRightService>());

        protected IRoleRightFeatureService RoleRightFeatureService => _roleRightFeatureService ?? (_roleRightFeatureService = GetService<IRoleRightFeatureService>());

        /// <summary>
        /// GetUserDefautStartPageUrl checks feature access through this service with the selected
        /// role ids, whereas UserHasAccessToApplicationFeature reads the navigation rights instead.
        /// </summary>
        protected IUserSecurityService UserSecurityService => _userSecurityService ?? (_userSecurityService = GetService<IUserSecurityService>());
        
        /// <summary>
        /// Several scheduling and setting properties from here on can also be filled in advance by
        /// InitializeImportServiceBeforeTask, after which they return those instances without a
        /// lookup.
        /// </summary>
        protected IScheduleTriggerModelService ScheduleTriggerModelService => _scheduleTriggerModelService ?? (_scheduleTriggerModelService = GetService<IScheduleTriggerModelService>());

        protected IScheduleService ScheduleService => _scheduleService ?? (_scheduleService = GetService<IScheduleService>());

        protected IScheduleTechnologyService ScheduleTechnologyService => _scheduleTechnologyService ?? (_scheduleTechnologyService = GetService<IScheduleTechnologyService>());

        protected IScheduleTriggerService ScheduleTriggerService => _scheduleTriggerService ?? (_scheduleTriggerService = GetService<IScheduleTriggerService>());

        protected ISchedulesManagementService SchedulesManagementService => _schedulesManagementService ?? (_schedulesManagementService = GetService<ISchedulesManagementService>());

        protected ISchedulingExecutorService SchedulingExecutorService => _schedulingExecutorService ?? (_schedulingExecutorService = GetService<ISchedulingExecutorService>());
        protected IScheduleExecutionResultMessageService ScheduleExecutionResultMessageService => _scheduleExecutionResultMessageService ?? (_scheduleExecutionResultMessageService = GetService<IScheduleExecutionResultMessageService>());

        protected IScheduleSettingService ScheduleSettingService => _scheduleSettingService ?? (_scheduleSettingService = GetService<IScheduleSettingService>());

        protected IScheduleSettingsManagementService ScheduleSettingsManagementService => _scheduleSettingsManagementService ?? (_scheduleSettingsManagementService = GetService<IScheduleSettingsManagementService>());

        protected IScheduleAgentService ScheduleAgentService => _scheduleAgentService ?? (_scheduleAgentService = GetService<IScheduleAgentService>());

        protected IScheduleTechnologyMenuService ScheduleTechnologyMenuService => _scheduleTechnologyMenuService ?? (_scheduleTechnologyMenuService = GetService<IScheduleTechnologyMenuService>());

        protected IScheduleConnectorService ScheduleConnectorService => _scheduleConnectorService ?? (_scheduleConnectorService = GetService<IScheduleConnectorService>());

        protected IScheduleFrequencyService ScheduleFrequencyService => _scheduleFrequencyService ?? (_scheduleFrequencyService = GetService<IScheduleFrequencyService>());

        protected IScheduleExecutionService ScheduleExecutionService => _scheduleExecutionService ?? (_scheduleExecutionService = GetService<IScheduleExecutionService>());

        protected IScheduleExecutionHistoriesManagementService ScheduleExecutionHistoriesManagementService => _scheduleExecutionHistoriesManagementService ??
                                                                                                              (_scheduleExecutionHistoriesManagementService = GetService<IScheduleExecutionHistoriesManagementService>());


        protected IConnectivityApiClient ConnectivityApiClient => _connectivityApiClient ?? (_connectivityApiClient = GetService<IConnectivityApiClient>());

        protected IApiClientFactory ApiClientFactory => _apiClientFactory ?? (_apiClientFactory = GetService<IApiClientFactory>());

        protected IImportCsvModelService ImportCsvModelService => _importCsvModelService ?? (_importCsvModelService = GetService<IImportCsvModelService>());

        protected IMetadataCsvImportService MetadataCsvImportService => _metadataCsvImportService ?? (_metadataCsvImportService = GetService<IMetadataCsvImportService>());

        protected IAssociationCsvImportService AssociationCsvImportService => _associationCsvImportService ?? (_associationCsvImportService = GetService<IAssociationCsvImportService>());

        protected IWebsiteHostingHelper HostingHelper => _hostingHelper ?? (_hostingHelper = GetService<IWebsiteHostingHelper>());

        /// <summary>
        /// Unlike the other properties, this one resolves from the Autofac container held by
        /// DependencyLocator under the key "Csv" and casts the result to the concrete
        /// CsvMappingEngineService. Autofac throws if nothing is registered under that key, and the
        /// cast throws InvalidCastException if the keyed component is another IMappingEngineService
        /// type.
        /// </summary>
        protected CsvMappingEngineService CsvMappingEngineService => _csvMappingEngineService ?? (_csvMappingEngineService = (CsvMappingEngineService)DependencyLocator.Container
                                                                                                                               .ResolveKeyed<IMappingEngineService>("Csv"));

        protected ISettingDefinitionService SettingDefinitionService => _settingDefinitionService ?? (_settingDefinitionService = GetService<ISettingDefinitionService>());

        protected ISettingCategoryService SettingCategoryService => _settingCategoryService ?? (_settingCategoryService = GetService<ISettingCategoryService>());

        protected IUserSettingService UserSettingService => _userSettingService ?? (_userSettingService = GetService<IUserSettingService>());

        protected ISettingUsageService SettingUsageService => _settingUsageService ?? (_settingUsageService = GetService<ISettingUsageService>());

        protected IApplicationSettingService ApplicationSettingService => _applicationSettingService ?? (_applicationSettingService = GetService<IApplicationSettingService>());

        protected IApplicationSettingHelperService ApplicationSettingHelperService =>
            _applicationSettingHelperService ?? (_applicationSettingHelperService = GetService<IApplicationSettingHelperService>());

        /// <summary>
        /// GetUserDefautStartPageUrl uses it to delete a user's default start-page setting once
        /// that page has failed its access checks.
        /// </summary>
        protected IUserSettingsServiceManagement UserSettingsServiceManagement => _userSettingsServiceManagement ?? (_userSettingsServiceManagement = GetService<IUserSettingsServiceManagement>());

        protected IMetadataInstanceService MetadataInstanceService => _metadataInstanceService ?? (_metadataInstanceService = GetService<IMetadataInstanceService>());

        protected IMetadataInstanceSearchService MetadataInstanceSearchService => _metadataInstanceSearchService ?? (_metadataInstanceSearchService = GetService<IMetadataInstanceSearchService>());

        protected IMetadataUrlProvider MetadataUrlProvider => _metadataUrlProvider ?? (_metadataUrlProvider = GetService<IMetadataUrlProvider>());

        protected IMetadataDomainTransferManagementService MetadataDomainTransferManagementService => _metadataDomainTransferManagementService ??
                                                                                                      (_metadataDomainTransferManagementService = GetService<IMetadataDomainTransferManagementService>());

        protected IMetadataFileAttachmentUpdateService MetadataFileAttachmentUpdateService => _metadataFileAttachmentUpdateService ??
                                                                                              (_metadataFileAttachmentUpdateService = GetService<IMetadataFileAttachmentUpdateService>());

        protected IMetadataInstanceCascadeDeletionService MetadataInstanceCascadeDeletionService => _metadataInstanceCascadeDeletionService ??
                                                                                                    (_metadataInstanceCascadeDeletionService = GetService<IMetadataInstanceCascadeDeletionService>());

        protected IMetadataInstanceManagementService MetadataInstanceManagementService => _metadataInstanceManagementService ??
                                                                                          (_metadataInstanceManagementService = GetService<IMetadataInstanceManagementService>());

        protected IMetadataInstanceHierarchyService MetadataInstanceHierarchyService => _metadataInstanceHierarchyService ?? (_metadataInstanceHierarchyService = GetService<IMetadataInstanceHierarchyService>());

        protected IMetadataFilterService MetadataFilterService => _metadataFilterService ?? (_metadataFilterService = GetService<IMetadataFilterService>());

        protected IMetadataTypeService MetadataTypeService => _metadataTypeService ?? (_metadataTypeService = GetService<IMetadataTypeService>());

        protected IMetadataTypePictureService MetadataTypePictureService => _metadataTypePictureService ?? (_metadataTypePictureService = GetService<IMetadataTypePictureService>());

        protected IMetadataInstancePictureService MetadataInstancePictureService => _metadataInstancePictureService ?? (_metadataInstancePictureService = GetService<IMetadataInstancePictureService>());

        protected IMetadataStructureWithRightsService MetadataStructureWithRightsService => _metadataStructureWithRightsService ?? (_metadataStructureWithRightsService = GetService<IMetadataStructureWithRightsService>());

        protected IMetadataTypeColorService MetadataTypeColorService => _metadataTypeColorService ?? (_metadataTypeColorService = GetService<IMetadataTypeColorService>());

        protected IMetadataTypeManagementService MetadataTypeManagementService => _metadataTypeManagementService ?? (_metadataTypeManagementService = GetService<IMetadataTypeManagementService>());

        protected IMetadataStructureService MetadataStructureService => _metadataStructureService ?? (_metadataStructureService = GetService<IMetadataStructureService>());

        protected IMetadataTypeHierarchyService MetadataTypeHierarchyService => _metadataTypeHierarchyService ?? (_metadataTypeHierarchyService = GetService<IMetadataTypeHierarchyService>());

        protected IMetadataInstanceRightAccessService MetadataInstanceRightAccessService => _metadataInstanceRightAccessService ?? (_metadataInstanceRightAccessService = GetService<IMetadataInstanceRightAccessService>());

        protected IMetadataCategoryService MetadataCategoryService => _metadataCategoryService ?? (_metadataCategoryService = GetService<IMetadataCategoryService>());

        protected IMetadataCategoryManagementService MetadataCategoryManagementService => _metadataCategoryManagementService ?? (_metadataCategoryManagementService = GetService<IMetadataCategoryManagementService>());
        protected IUpdateWorkflowService UpdateWorkflowService => _updateWorkflowService ?? (_updateWorkflowService = GetService<IUpdateWorkflowService>());

        protected IWorkflowService WorkflowService => _workflowService ?? (_workflowService = GetService<IWorkflowService>());

        protected IWorkflowEngine WorkflowEngine => _workflowEngine ?? (_workflowEngine = GetService<IWorkflowEngine>());

        protected IStateService StateService => _stateService ?? (_stateService = GetService<IStateService>());

        protected IStatesHistoryService StatesHistoryService => _statesHistoryService ?? (_statesHistoryService = GetService<IStatesHistoryService>());

        protected IMetadataTypesWorkflowService MetadataTypesWorkflowService => _metadataTypesWorkflowService ?? (_metadataTypesWorkflowService = GetService<IMetadataTypesWorkflowService>());


        protected ITaskService TaskService => _taskService ?? (_taskService = GetService<ITaskService>());


        protected IAssignmentService AssignmentService => _assignmentService ?? (_assignmentService = GetService<IAssignmentService>());

        protected IMetadataTaskService MetadataTaskService => _metadataTaskService ?? (_metadataTaskService = GetService<IMetadataTaskService>());

        protected IMetadataTasksManagementService MetadataTasksManagementService => _metadataTasksManagementService ?? (_metadataTasksManagementService = GetService<IMetadataTasksManagementService>());

        protected ITaskRightService TaskRightService => _taskRightService ?? (_taskRightService = GetService<ITaskRightService>());

        protected ITaskStateService TaskStateService => _taskStateService ?? (_taskStateService = GetService<ITaskStateService>());

        protected ITagService TagService => _tagService ?? (_tagService = GetService<ITagService>());

        protected ITagAssignmentService TagAssignmentService => _tagAssignmentService ?? (_tagAssignmentService = GetService<ITagAssignmentService>());

        protected ITagAssignmentManagementService TagAssignmentManagementService => _tagAssignmentManagementService ?? (_tagAssignmentManagementService = GetService<ITagAssignmentManagementService>());

        protected IImpactAnalysisService ImpactAnalysisService => _impactAnalysisService ?? (_impactAnalysisService = GetService<IImpactAnalysisService>());

        protected IImpactAnalysisGraphLoadingService ImpactAnalysisGraphLoadingService => _impactAnalysisGraphLoadingService ?? (_impactAnalysisGraphLoadingService = GetService<IImpactAnalysisGraphLoadingService>());

        protected IImpactAnalysisLinksMapping ImpactAnalysisLinksMapping => _impactAnalysisLinksMapping ?? (_impactAnalysisLinksMapping = GetService<IImpactAnalysisLinksMapping>());

        protected IImpactAnalysisManagementService ImpactAnalysisManagementService => _impactAnalysisManagementService ?? (_impactAnalysisManagementService = GetService<IImpactAnalysisManagementService>());

        protected IImpactAnalysisVisualizationHistoryManagementService ImpactAnalysisVisualizationHistoryManagementService =>
            _impactAnalysisVisualizationHistoryManagementService ?? (_impactAnalysisVisualizationHistoryManagementService = GetService<IImpactAnalysisVisualizationHistoryManagementService>());

        protected ISessionService SessionService => _sessionService ?? (_sessionService = GetService<ISessionService>());

        protected IContextService ContextService => _contextService ?? (_contextService = GetService<IContextService>());

        protected ISessionManagementService SessionManagementService => _sessionManagementService ?? (_sessionManagementService = GetService<ISessionManagementService>());


        protected IActionTrackingManagementService ActionTrackingManagementService => _actionTrackingManagementService ?? (_actionTrackingManagementService = GetService<IActionTrackingManagementService>());

        protected IContextManagementService ContextManagementService => _contextManagementService ?? (_contextManagementService = GetService<IContextManagementService>());

        protected IFileManager FileManager => _fileManager ?? (_fileManager = GetService<IFileManager>());

        protected IValueListChoiceService ValueListChoiceService => _valueListChoiceService ?? (_valueListChoiceService = GetService<IValueListChoiceService>());

        protected IValueListService ValueListService => _valueListService ?? (_valueListService = GetService<IValueListService>());

        protected IMetadataInstanceFullTextSearchService MetadataInstanceFullTextSearchService => _metadataInstanceFullTextSearchService ??
                                                                                                  (_metadataInstanceFullTextSearchService = GetService<IMetadataInstanceFullTextSearchService>());

        protected IMetadataInstanceAiSearchService MetadataInstanceAiSearchService => _metadataInstanceAiSearchService ?? (_metadataInstanceAiSearchService = GetService<IMetadataInstanceAiSearchService>());

        protected IMarketplaceSearchManagementService MarketplaceSearchManagementService => _marketplaceSearchManagementService ?? (_marketplaceSearchManagementService = GetService<IMarketplaceSearchManagementService>());


        /// <summary>
        /// Gets current calrevik user.
        /// </summary>
        /// <returns>
        /// The <see cref="IUserExtendedInfos"/>.
        /// </returns>
        protected IUserExtendedInfos MetaUser() => NavigationContextManager.User;

        /// <summary>
        /// Gets service instance.
        /// </summary>
        /// <typeparam name="TService">
        /// The <nameparamref name="TService"/> parameter of type <see cref="System.Type"/>
        /// </typeparam>
        /// <returns>
        /// The <see cref="TService"/>.
        /// </returns>
        protected TService GetService<TService>()
        {
            // Asks HttpContext.RequestServices, the request-scoped provider, so scoped services
            // are shared with other code in the same request. For the interface and class types
            // used here, an unregistered type gives null. Reading this before the framework sets
            // the controller context fails, because HttpContext is then null.
            return (TService) HttpContext.RequestServices.GetService(typeof(TService));
        }

        /// <summary>
        /// Retourne le menu par défaut sur la page actuelle
        /// </summary>
        /// <param name="navigationRightsCache"> The <paramref name="navigationRightsCache"/> parameter of type <see cref="INavigationRightsCache"/>. </param>
        /// <returns>Retourne le menu par défaut sur la page actuelle</returns>
        protected string GetDefaultActiveMenuPath(INavigationRightsCache navigationRightsCache)
        {
            string defaultMenuPathName;

            // The features are checked in priority order with no domain filter. A Portal grant in
            // any domain wins even when the advanced module is also granted; only the
            // advanced-module grant gives "Advanced module", and neither grant gives
            // "PersonalSpace". Passing the caller's cache lets both checks use one rights object,
            // and an unknown feature name throws MissingElementException from the helper.
            if (UserHasAccessToApplicationFeature("FunctionalityAccess_Portal", null, navigationRightsCache))
            {
                defaultMenuPathName = "Portal";
            }
            else if (UserHasAccessToApplicationFeature("FunctionalityAccess_AdvancedModule", null, navigationRightsCache))
            {
                defaultMenuPathName = "Advanced module";
            }
            else
            {
                defaultMenuPathName = "PersonalSpace";
            }

            return defaultMenuPathName;
        }

        /// <summary>
        /// Checks if the user has access to the application feature
        /// </summary>
        /// <param name="featureName">internal name of the feature to check</param>
        /// <param name="domainIds">uses all the user domains if null</param>
        /// <param name="navigationRightsCache"> The <paramref name="navigationRightsCache"/> parameter of type <see cref="INavigationRightsCache"/>. </param>
        /// <returns></returns>
        protected bool UserHasAccessToApplicationFeature(string featureName, List<long> domainIds = null, INavigationRightsCache navigationRightsCache = null)
        {
            // Resolved fresh on each call instead of through the cached ApplicationFeatureService
            // property.
            var service = GetService<IApplicationFeatureService>();
            // A supplied cache is used as is; otherwise the current rights come from
            // ActiveUserRightsProvider. Callers that test several features can therefore fetch the
            // rights once and pass them in.
            var userNavigationRights = navigationRightsCache ?? ActiveUserRightsProvider.GetNavigationRights();

            var feature = service.GetByInternalName(featureName);

            // An unknown internal name is treated as an error rather than a denial: it throws
            // MissingElementException naming the feature and the ApplicationFeature type.
            if (feature == null)
                throw new MissingElementException(featureName, typeof(ApplicationFeature));

            // Each entry ties a domain to an application feature; the method answers true when at
            // least one entry left after filtering carries the feature's Id.
            var draf = userNavigationRights.UserDomainRoleApplicationFeature;

            // An empty, non-null list removes every grant, so the answer is then false. For
            // example, with domainIds {3}, a grant for domain 3 is kept, while grants for domain 5
            // are dropped.
            if (domainIds != null)
            {
                // With a filter, a grant whose DomainId is null does not pass it. Without a filter
                // such grants still count.
                draf = draf.Where(draf => draf.DomainId.HasValue && domainIds.Contains(draf.DomainId.Value)).ToList();
            }

            // Any stops at the first match, so duplicate grants for the same feature do not change
            // the result.
            return draf.Any(draf => draf.ApplicationFeatureId == feature.Id);
        }


        /// <summary>
        /// Gets url base from request
        /// </summary>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        protected string GetUrlBaseFromRequest()
        {
            // Only the scheme and Request.Host are used, with the port when the request carried
            // one. Path base, path and query string are left out, so under a virtual directory the
            // result points at the host root.
            return $"{Request.Scheme}://{Request.Host}";
        }

        /// <summary>
        /// Returns the URL of the user's chosen start page while it is still usable, otherwise the
        /// application default. Pages other than the advanced module and the data marketplace are
        /// returned as soon as they are found. Those two need a feature grant under the selected
        /// roles, and the advanced module also needs read right on the metadata type whose id is
        /// the start-page parameter. When a found page fails these checks and
        /// updateDefaultStartPage is true, the user's default start-page setting is deleted so
        /// later calls go straight to the default.
        /// </summary>
        protected string GetUserDefautStartPageUrl(bool updateDefaultStartPage = true)
        {
            // HasValue guards the Value read just below; without a chosen page the method goes
            // straight to the application default.
            if (NavigationContextManager.StartPageId.HasValue)
            {
                var startPage = StartPageService.GetById(NavigationContextManager.StartPageId.Value);
                if (startPage != null)
                {
                    // Internal names are compared exactly and case-sensitively with the string ==
                    // operator.
                    if (startPage.InternalName == "AdvancedModulePage")
                    {
                        var roleIdList = NavigationContextManager.SelectedRoleIds.ToList();
                        if (UserSecurityService.UserHasApplicationFeatureAccess(NavigationContextManager.User, "FunctionalityAccess_AdvancedModule", roleIdList))
                        {
                            // For this page the parameter carries a metadata type id as text.
                            var startPageParameter = NavigationContextManager.StartPageParameter;

                            // Keeps readable rights in the active domain for roles active in that
                            // domain, then asks whether the parsed parameter is among their
                            // metadata type ids. Example: read rights on types 12 and 40 and a
                            // parameter "40" give a URL with id 40, while "7" falls through.
                            // long.Parse throws on a null or non-numeric parameter, ActiveDomain
                            // must be set, and RoleId.Value throws for a readable right in that
                            // domain whose RoleId is null.
                            if (ActiveUserRightsProvider.GetNavigationRights().AllUserDomainRoleMetadataRights.Where(drmr =>
                                    drmr.AllowRead && drmr.DomainId == NavigationContextManager.ActiveDomain.Id &&
                                    NavigationContextManager.ActiveRoleIdsForCurrentDomain.Contains(drmr.RoleId.Value))
                                .Select(drmr => drmr.MetadataTypeId)
                                .Contains(long.Parse(startPageParameter)))
                            {
                                // The route id is passed as the original parameter string, not the
                                // parsed number.
                                return UriGenerator.GetUriByAction(startPage.Action, startPage.Controller, new {area = startPage.Area, id = startPageParameter});
                            }
                        }
                    }
                    else if (startPage.InternalName == "DataMarketplacePage")
                    {
                        var roleIdList = NavigationContextManager.SelectedRoleIds.ToList();
                        // Same grant check as the advanced module with another feature name; this
                        // page carries no parameter, so nothing more is tested.
                        if (UserSecurityService.UserHasApplicationFeatureAccess(NavigationContextManager.User, "FunctionalityAccess_DataMarketplace",
                                roleIdList))
                        {
                            return UriGenerator.GetUriByAction(startPage.Action, startPage.Controller, new {area = startPage.Area});
                        }
                    }
                    else
                    {
                        // Any other page needs no rights check here and carries no parameter.
                        return UriGenerator.GetUriByAction(startPage.Action, startPage.Controller, new {area = startPage.Area});
                    }

                    // Reached only when one of the two checked pages was refused; the caller can
                    // pass false to fall back without changing the stored setting.
                    if (updateDefaultStartPage)
                    {
                        UserSettingsServiceManagement.DeleteDefaultStartPageSettingsForUser(NavigationContextManager.User);
                    }

                    return GetApplicationDefaultStartPageUrl();
                }

                // A stored id with no matching page falls back without deleting the user's
                // setting; deletion happens only when a found page fails its checks.
                return GetApplicationDefaultStartPageUrl();
            }

            // No start page chosen in the navigation context.
            return GetApplicationDefaultStartPageUrl();
        }

        /// <summary>
        /// Builds the fallback URL. The application-wide default is used unless it is missing or is
        /// one of the two pages that GetUserDefautStartPageUrl checks per user, because no feature
        /// check or id parameter is applied here. In those cases the Index action of SimpleSearch
        /// is used.
        /// </summary>
        private string GetApplicationDefaultStartPageUrl()
        {
            var defaultStartPage = StartPageService.GetDefaultStartPage();
            if (defaultStartPage != null && defaultStartPage.InternalName != "AdvancedModulePage" &&
                defaultStartPage.InternalName != "DataMarketplacePage")
            {
                return UriGenerator.GetUriByAction(defaultStartPage.Action,
                    defaultStartPage.Controller,
                    new
                    {
                        area = defaultStartPage.Area
                    });
            }
            else
            {
                // An empty area routes to the action outside any area.
                return UriGenerator.GetUriByAction("Index",
                    "SimpleSearch",
                    new
                    {
                        area = ""
                    });
            }
        }

        /// <summary>
        /// Fills the backing fields of seven scheduling and setting services from the request
        /// services, and the CSV mapping engine from the Autofac container, replacing anything
        /// already cached. The matching properties then return these stored instances without
        /// reading HttpContext. It must therefore run while the request context is still available
        /// and before the work that uses them.
        /// </summary>
        protected void InitializeImportServiceBeforeTask()
        {
            _scheduleSettingsManagementService = GetService<IScheduleSettingsManagementService>();
            _scheduleExecutionHistoriesManagementService = GetService<IScheduleExecutionHistoriesManagementService>();
            _scheduleTechnologyService = GetService<IScheduleTechnologyService>();
            _scheduleFrequencyService = GetService<IScheduleFrequencyService>();
            _schedulesManagementService = GetService<ISchedulesManagementService>();
            _settingCategoryService = GetService<ISettingCategoryService>();
            _settingDefinitionService = GetService<ISettingDefinitionService>();
            // Same keyed lookup and cast as the CsvMappingEngineService property, with the same
            // exceptions when the key is missing or the type differs.
            _csvMappingEngineService = (CsvMappingEngineService)DependencyLocator.Container
                .ResolveKeyed<IMappingEngineService>("Csv");
        }

        /// <summary>
        /// Clears the flag set by RedirectAfterErrorRight on each view rendered through this
        /// overload, so the next refusal after a normally rendered page can again return the user
        /// to the referring page.
        /// </summary>
        public override ViewResult View(string viewName, object model)
        {
            ContextAccessor.RemoveFromSession(SessionKeys.RedirectAfterErrorRight);
            return base.View(viewName, model);
        }
    /// <summary>
    /// Redirects the current user to the home page or to a previously visited page.
    /// Warns the user that he do not have sufficient rights for the metadata he wanted to access.
    /// </summary>
    /// <param name="id">The id of the metadata the user wanted to access.</param>
    /// <param name="entititesType">
    /// The entitites Type.
    /// </param>
    /// <returns>A redirection either to the referring page or to the home page.</returns>
        protected IActionResult RedirectAfterErrorRight(
            long id,
            CalreVikEntitiesEnum entititesType)
        {
            // The flag is present only between a first redirect back to the referrer and the next
            // rendered view; it decides both whether to notify and where to send the user.
            var keyExists = ContextAccessor.KeyExistsInSession(SessionKeys.RedirectAfterErrorRight);
            if (!keyExists)
            {
                // Only the first refusal shows the warning, so a second refusal in the same bounce
                // does not add a duplicate notification.
                var notificationType = "warn";
                var message = UITranslationProvider.GetLabelFormat("Generic.Errors",
                    "unsufficientRights");
                var notification = new UserNotification(notificationType, message);
                UserNotificationManager.RegisterNotification(notification);
            }

            // Built for the log only; the user sees the translated notification instead.
            var errorMessage = GetErrorMessageForInsufficientRights(id, entititesType);

            // A missing header yields an empty string, which sends the user to /Home/Index.
            var refererHeader = Request.Headers["Referer"].ToString();
            // Trace: a first refusal with a referrer sets the flag and returns there. If that page
            // refuses too, the flag is present, so the user goes to /Home/Index with no second
            // warning, which stops a loop between the two pages.
            if (!string.IsNullOrEmpty(refererHeader) && !keyExists)
            {
                // A header the Uri constructor cannot parse throws UriFormatException. Only
                // PathAndQuery is kept, so the redirect stays on this site, LocalRedirect accepts
                // the path, and any fragment is dropped.
                var uri = new Uri(refererHeader);
                // The log line is the message followed directly by the target path.
                _logger.Warn(errorMessage + uri.PathAndQuery);

                ContextAccessor.SetElementInSession(SessionKeys.RedirectAfterErrorRight, true);
                return LocalRedirect(uri.PathAndQuery);
            }
            else
            {
                _logger.Warn(errorMessage + "/Home/Index");
                return LocalRedirect("/Home/Index");
            }
        }

        /// <summary>
        /// The get error message for insufficient rights.
        /// </summary>
        /// <param name="id">
        /// The id.
        /// </param>
        /// <param name="entititesType">
        /// The entitites Type.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        private string GetErrorMessageForInsufficientRights(long id, CalreVikEntitiesEnum entititesType = CalreVikEntitiesEnum.None)
        {
            // None gives a generic text with no id. Any other value names the enum member through
            // ToString and adds the id; for example, a member X with id 42 gives "User tried to
            // access X with id 42 without sufficient rights."
            if (entititesType == CalreVikEntitiesEnum.None)
            {
                return "User tried to access an element without sufficient rights.";
            }
            else
            {
                return $"User tried to access {entititesType.ToString()} with id {id} without sufficient rights.";
            }
        }

        /// <summary>
        /// True only when the readable rights for the selected roles span exactly one distinct
        /// DomainId. No such rights give 0 and false; rights in domains 2 and 2 give true, while 2
        /// and 5 give false. A null DomainId counts as its own value, and any right whose RoleId is
        /// null throws, because RoleId.Value is read before AllowRead.
        /// </summary>
        protected bool UserHasAccesToOnlyOneDomain()
        {
            return ActiveUserRightsProvider.GetNavigationRights().AllUserDomainRoleMetadataRights
                .Where(drmr => NavigationContextManager.SelectedRoleIds.Contains(drmr.RoleId.Value) && drmr.AllowRead)
                .Select(drmr => drmr.DomainId).Distinct().Count() == 1;
        }
        #endregion
    }
}
