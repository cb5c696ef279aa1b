/*
 * Builds the business-layer dependency injection setup by registering dozens of Autofac modules
 * into one ContainerBuilder, so a host only needs to register this one module. Autofac runs Load
 * when it processes this module's registration. Each nested RegisterModule call makes Autofac
 * create that module and run its own Load against the same builder, so every registration ends up
 * in one container. The modules share nothing but that builder. Order matters only where two
 * modules register the same service: a single resolve then gets the last registration, while
 * resolving a collection returns all of them.
 */
using Autofac;
using CalreVik.BLL.Services.DependencyInjection.AISearch;
using CalreVik.BLL.Services.DependencyInjection.APIToken;
using CalreVik.BLL.Services.DependencyInjection.Associations;
using CalreVik.BLL.Services.DependencyInjection.Connectivity;
using CalreVik.BLL.Services.DependencyInjection.Domains;
using CalreVik.BLL.Services.DependencyInjection.Emailing;
using CalreVik.BLL.Services.DependencyInjection.Export;
using CalreVik.BLL.Services.DependencyInjection.Fields;
using CalreVik.BLL.Services.DependencyInjection.Help;
using CalreVik.BLL.Services.DependencyInjection.Languages;
using CalreVik.BLL.Services.DependencyInjection.Marketplace;
using CalreVik.BLL.Services.DependencyInjection.Meta;
using CalreVik.BLL.Services.DependencyInjection.MetadataFilter;
using CalreVik.BLL.Services.DependencyInjection.Portal;
using CalreVik.BLL.Services.DependencyInjection.RecycleBin;
using CalreVik.BLL.Services.DependencyInjection.ReferenceData;
using CalreVik.BLL.Services.DependencyInjection.ReferenceFieldTransformationManager;
using CalreVik.BLL.Services.DependencyInjection.Security;
using CalreVik.BLL.Services.DependencyInjection.Statistics;
using CalreVik.BLL.Services.DependencyInjection.StoredProcedure;
using CalreVik.BLL.Services.DependencyInjection.Synonyms;
using CalreVik.BLL.Services.DependencyInjection.TagTransformationManager;
using CalreVik.BLL.Services.DependencyInjection.Tasks;
using CalreVik.BLL.Services.DependencyInjection.UserComments;
using CalreVik.BLL.Services.DependencyInjection.UserGridOptions;
using CalreVik.BLL.Services.DependencyInjection.UserSettings;
using CalreVik.BLL.Services.DependencyInjection.ValueLists;
using CalreVik.BLL.Services.DependencyInjection.Workflows;
using CalreVik.Framework.FileSystem.DependencyInjection;
using CalreVik.Framework.Logging.DependencyInjection;
using CalreVik.Framework.Net.DependencyInjection;
using NLog;

namespace CalreVik.BLL.Services.DependencyInjection
{
    /// <summary>
    /// Root module for the business services; a host adds it with
    /// RegisterModule&lt;GlobalBLLServicesModule&gt;() and gets every feature module listed in
    /// Load.
    /// </summary>
    public class GlobalBLLServicesModule : Module
    {
        /// <summary>
        /// Static NLog logger named after this class and shared by all instances; its only use here
        /// is the load trace in Load.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            // Debug trace so startup logs show when this composite module loads, which helps when
            // a registration looks missing or overridden.
            Logger.Debug($"Loading DI module {nameof(GlobalBLLServicesModule)}");

            base.Load(builder);

            // Autofac resolves constructor dependencies when a service is requested, not while
            // modules load, so these modules need not follow dependency order; a module may rely
            // on services that a later module registers.
            builder.RegisterModule<LoggingConfigurationModule>();

            builder.RegisterModule<FileSystemOperationsModule>();

            builder.RegisterModule<FileSystemOperationsModule>();

            // Framework-level services are registered before the feature modules, so a feature
            // module further down can replace one of them by registering the same service again.
            builder.RegisterModule<GlobalDotNetFrameworkModule>();

            builder.RegisterModule<TranslationModule>();

            builder.RegisterModule<UserHistoryModule>();
            builder.RegisterModule<UserSearchModule>();

            builder.RegisterModule<UserRightsModule>();

            builder.RegisterModule<EmailingModule>();

            builder.RegisterModule<DomainManagementModule>();
            builder.RegisterModule<DomainGroupManagementModule>();

            // Security modules cover roles, user groups, user roles, group roles and group
            // nesting; they sit next to each other so that any service they register twice
            // resolves to the later module's version.
            builder.RegisterModule<RoleManagementModule>();
            builder.RegisterModule<UserGroupManagementModule>();
            builder.RegisterModule<UserRoleManagementModule>();
            builder.RegisterModule<UserGroupRoleManagementModule>();

            builder.RegisterModule<UserInUserGroupManagementModule>();
            builder.RegisterModule<UserGroupInUserGroupManagementModule>();

            builder.RegisterModule<FieldManagementModule>();
            builder.RegisterModule<FieldCategoryManagementModule>();

            builder.RegisterModule<ImportCoreModule>();

            builder.RegisterModule<CsvImportEmailingModule>();

            builder.RegisterModule<LogsModule>();

            // Metadata modules cover type management, structure, search, instances, import,
            // export, type hierarchy, cascade deletion and translation CSV import; their order
            // matters only for services registered more than once.
            builder.RegisterModule<MetadataTypeManagementModule>();
            builder.RegisterModule<MetadataStructureModule>();
            builder.RegisterModule<MetadataSearchModule>();
            builder.RegisterModule<MetadataInstanceManagementModule>();
            builder.RegisterModule<MetadataImportModule>();
            builder.RegisterModule<MetadataExportModule>();
            builder.RegisterModule<MetadataTypeHierarchyModule>();
            builder.RegisterModule<MetadataInstanceCascadeDeletionModule>();
            builder.RegisterModule<MetadataTranslationCsvImportModule>();

            // Association modules, with data quality in the same block, followed by association
            // import and export.
            builder.RegisterModule<AssociationStructureModule>();
            builder.RegisterModule<AssociationDefinitionManagementModule>();
            builder.RegisterModule<AssociationDefinitionSearchModule>();
            builder.RegisterModule<AssociationInstanceSearchModule>();
            builder.RegisterModule<AssociationInstanceManagementModule>();
            builder.RegisterModule<AssociationSecurityModule>();
            builder.RegisterModule<DataQualityModule>();

            builder.RegisterModule<AssociationImportModule>();
            builder.RegisterModule<AssociationExportModule>();

            builder.RegisterModule<ReferenceDataModule>();

            builder.RegisterModule<MenuModule>();

            builder.RegisterModule<UserCommentsManagementModule>();

            builder.RegisterModule<ValueListsModule>();

            builder.RegisterModule<WorkflowManagementModule>();

            builder.RegisterModule<PortalModule>();

            builder.RegisterModule<HistoryModule>();

            builder.RegisterModule<StatisticsModule>();

            builder.RegisterModule<TagTransformationManagerModule>();

            builder.RegisterModule<UrlProviderModule>();

            // The scheduler modules are written with fully qualified names because this file has
            // no using directive for the Scheduler namespace.
            builder.RegisterModule<CalreVik.BLL.Services.DependencyInjection.Scheduler.SchedulesManagementModule>();

            builder.RegisterModule<CalreVik.BLL.Services.DependencyInjection.Scheduler.SchedulesExecutionModule>();

            builder.RegisterModule<CalreVik.BLL.Services.DependencyInjection.Scheduler.SchedulesStatisticsModule>();

            builder.RegisterModule<MappingEngineModule>();
            builder.RegisterModule<ConnectivityModule>();
            builder.RegisterModule<SqlParserModule>();

            // Also fully qualified, because the ScheduleAgent namespace is not imported either.
            builder.RegisterModule<CalreVik.BLL.Services.DependencyInjection.ScheduleAgent.ScheduleAgentModule>();

            builder.RegisterModule<LicenceModule>();

            builder.RegisterModule<LanguageManagementModule>();

            builder.RegisterModule<UserSettingsModule>();

            builder.RegisterModule<UserGridOptionsModule>();

            builder.RegisterModule<ReferenceFieldTransformationManagerModule>();

            builder.RegisterModule<AnalysisReportEmailingModule>();

            builder.RegisterModule<HelpWithComplementModule>();

            builder.RegisterModule<ImpactAnalysisManagementModule>();

            // Task management and task emailing come from two separate modules, so a host can
            // leave out emailing only by building its own list instead of this one.
            builder.RegisterModule<MetadataTasksModule>();
            builder.RegisterModule<MetadataTaskEmailModule>();

            builder.RegisterModule<TagModule>();

            builder.RegisterModule<MetadataFilterModule>();

            builder.RegisterModule<UserStatisticsModule>();

            builder.RegisterModule<ExportMetadataAssociationModule>();

            builder.RegisterModule<ApiTokenModule>();

            builder.RegisterModule<SynonymManagementModule>();
            // Synonym management is registered just before AI search, so if both register one
            // service, AI search's version is the one resolved.
            builder.RegisterModule<AiSearchModule>();

            builder.RegisterModule<StoredProcedureModule>();

            builder.RegisterModule<RecycleBinModule>();

            builder.RegisterModule<MarketplaceModule>();

            // Last registration in the list; a module added after it would override any earlier
            // module for a service both of them register.
            builder.RegisterModule<RealTimeNotificationModule>();
        }
    }
}
