/*
 * Gathers the business-layer container setup into one Autofac module. Load first pulls in two
 * data-layer modules and a few shared helpers, then registers the feature modules in grouped
 * blocks. Autofac runs each nested module's Load while this one is being configured, in call
 * order. If a later registration covers the same service as an earlier one, it becomes that
 * service's default and silently shadows the earlier one. Registering GlobalBLLCoreModule alone on
 * a ContainerBuilder is therefore enough to wire the data and business layers together.
 */
using Autofac;
using CalreVik.BLL.Core.CacheManagement;
using CalreVik.BLL.Core.Events;
using CalreVik.BLL.Core.Utilities.Predicates;
using CalreVik.BLL.DependencyInjection;
using CalreVik.BLL.Core.DependencyInjection.AISearch;
using CalreVik.BLL.Core.DependencyInjection.Associations;
using CalreVik.BLL.Core.DependencyInjection.BusinessReport;
using CalreVik.BLL.Core.DependencyInjection.DynamicGrid;
using CalreVik.BLL.Core.DependencyInjection.Export;
using CalreVik.BLL.Core.DependencyInjection.FullText;
using CalreVik.BLL.Core.DependencyInjection.Help;
using CalreVik.BLL.Core.DependencyInjection.Meta;
using CalreVik.BLL.Core.DependencyInjection.RecycleBin;
using CalreVik.BLL.Core.DependencyInjection.Scheduler;
using CalreVik.BLL.Core.DependencyInjection.Settings;
using CalreVik.BLL.Core.DependencyInjection.StartPages;
using CalreVik.BLL.Core.DependencyInjection.Statistic;
using CalreVik.BLL.Core.DependencyInjection.Task;
using CalreVik.BLL.Core.DependencyInjection.Technical;
using CalreVik.BLL.Core.DependencyInjection.Users;
using CalreVik.BLL.Core.DependencyInjection.ValueList;
using CalreVik.BLL.Core.DependencyInjection.Workflows;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.DAL.DependencyInjection;
using CalreVik.Framework.Cache;
using CalreVik.Framework.DAL.DependencyInjection;
using ApiTokenModule = CalreVik.BLL.Core.DependencyInjection.Users.ApiTokenModule;

namespace CalreVik.BLL.Core.DependencyInjection
{
    public class GlobalBLLCoreModule: Module
    {
        /// <summary>
        /// NLog names this logger after the class; it is used only for the debug line written when
        /// the module loads, which shows module load order in the logs.
        /// </summary>
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module GlobalBLLCoreModule");

            base.Load(builder);

            
            // Data-layer registrations come first. Autofac resolves dependencies at build or
            // resolve time, so this order matters only when two modules register the same service,
            // and then the later one wins.
            builder.RegisterModule<DALCoreDependenciesModule>();

            
            // No lifetime is given, so Autofac builds a new cache lifetime manager on every
            // resolve; a singleton that takes one keeps the copy it got when it was constructed.
            builder.RegisterType<CacheLifetimeManager>()
                .As<ICacheLifetimeManager>();

            builder.RegisterModule<GlobalDALModule>();

            // Registered as its concrete type only, with one instance for the container, so every
            // component that asks for EntityEventsHub receives the same object and sees any state
            // held in it.
            builder.RegisterType<EntityEventsHub>()
                .SingleInstance();


            // Per-dependency and concrete-typed, so each consumer gets its own PredicateRunner.
            builder.RegisterType<PredicateRunner>();


            // RegisterModule<T> builds each module through its parameterless constructor, so a
            // module registered here cannot take constructor arguments.
            builder.RegisterModule<DataTypeModule>();
            builder.RegisterModule<UserModule>();
            builder.RegisterModule<UserInUserGroupModule>();
            builder.RegisterModule<ChangeTrackingModule>();
            builder.RegisterModule<UserActionModule>();
            builder.RegisterModule<UserTokenModule>();
            builder.RegisterModule<ApiTokenModule>();

            builder.RegisterModule<SettingCategoryModule>();
            builder.RegisterModule<SettingUsageModule>();
            builder.RegisterModule<SettingDefinitionModule>();
            builder.RegisterModule<ApplicationSettingModule>();
            builder.RegisterModule<UserSettingModule>();
            builder.RegisterModule<SettingsToolsModule>();

            // LanguageModule registers the language repository and ILanguageService ahead of the
            // translation modules in this block.
            builder.RegisterModule<LanguageModule>();
            builder.RegisterModule<TranslationTypeModule>();
            builder.RegisterModule<TranslationGroupModule>();
            builder.RegisterModule<TranslationItemModule>();
            builder.RegisterModule<TranslationLabelModule>();

            builder.RegisterModule<ViewTranslationUIModule>();
            builder.RegisterModule<ViewTranslationEntitiesModule>();

            builder.RegisterModule<ScheduleExecutionDetailModule>();
            builder.RegisterModule<ScheduleExecutionModule>();
            builder.RegisterModule<ScheduleExecutionStatusModule>();
            builder.RegisterModule<ScheduleExecutionResultModule>();
            builder.RegisterModule<ScheduleExecutionResultStatusModule>();
            builder.RegisterModule<ScheduleExecutionResultMessageModule>();
            builder.RegisterModule<ScheduleModule>();
            builder.RegisterModule<ScheduleSettingModule>();
            builder.RegisterModule<ScheduleTechnologyModule>();
            builder.RegisterModule<ScheduleTriggerModule>();
            builder.RegisterModule<ScheduleFrequencyModule>();
            builder.RegisterModule<ScheduleAgentModule>();
            builder.RegisterModule<ScheduleTechnologyMenuModule>();
            builder.RegisterModule<ScheduleConnectorModule>();
            
            builder.RegisterModule<UserGroupModule>();
            builder.RegisterModule<RoleModule>();
            builder.RegisterModule<UserRoleModule>();
            builder.RegisterModule<UserGroupRoleModule>();
            builder.RegisterModule<UserGroupInUserGroupModule>();
            builder.RegisterModule<RoleRightFeatureModule>();
            builder.RegisterModule<RoleRightMetadataModule>();
            // DomainModule adds the domain repository, its two mappers and IDomainService, all
            // singletons, among the role and user-group modules.
            builder.RegisterModule<DomainModule>();
            builder.RegisterModule<DomainGroupModule>();
            builder.RegisterModule<DomainInDomainGroupModule>();

            builder.RegisterModule<FieldModule>();
            builder.RegisterModule<MetadataFamilyModule>();
            builder.RegisterModule<MetadataCategoryModule>();
            builder.RegisterModule<MetadataTypeModule>();
            builder.RegisterModule<FieldCategoryModule>();
            builder.RegisterModule<MetadataTypeMenuModule>();

            builder.RegisterModule<MetadataInstanceModule>();
            builder.RegisterModule<FieldValueModule>();
            builder.RegisterModule<MetadataCreationOriginModule>();
            builder.RegisterModule<MetadataSubscriptionModule>();
            builder.RegisterModule<FieldTagsDefinitionModule>();
            builder.RegisterModule<FieldTagsDefinitionDataTypeModule>();

            builder.RegisterModule<FavoriteModule>();

            builder.RegisterModule<AssociationLinkTypeModule>();
            builder.RegisterModule<AssociationLinkTerminationModule>();
            builder.RegisterModule<AssociationDefinitionModule>();
            builder.RegisterModule<AssociationElementDefinitionModule>();
            builder.RegisterModule<AssociationInstanceElementModule>();
            builder.RegisterModule<AssociationInstanceModule>();

            
            // MenuTypeModule comes before MenuModule. MenuModule's hierarchy builder is
            // IStartable, so Autofac creates and starts it when the container is built, once every
            // registration here is in place, not at this point.
            builder.RegisterModule<ApplicationFeatureCategoryModule>();
            builder.RegisterModule<ApplicationFeatureModule>();
            builder.RegisterModule<ApplicationFeatureMenuModule>();
            builder.RegisterModule<MenuTypeModule>();
            builder.RegisterModule<MenuModule>();

            // Registered directly rather than through a module, with the default per-dependency
            // lifetime, so each consumer gets a fresh factory behind IEntityModelErrorFactory.
            builder.RegisterType<SimpleEntityModelErrorFactory>()
                .As<IEntityModelErrorFactory>();

            // Also per-dependency: each resolve of ITranslationContext yields a new
            // TranslationContext, so any state it holds is not shared between consumers, though a
            // singleton consumer keeps its one copy for the container's lifetime.
            builder.RegisterType<Authentication.TranslationContext>()
                .As<Authentication.ITranslationContext>();

            // MailSendingModule nests a framework e-mail module, so registering it also brings in
            // those components.
            builder.RegisterModule<MailTemplateModule>();
            builder.RegisterModule<MailSendingModule>();
            builder.RegisterModule<UserCommentModule>();

            builder.RegisterModule<ActionCategoryModule>();
            builder.RegisterModule<ActionModule>();
            builder.RegisterModule<EventTriggerModule>();
            builder.RegisterModule<MetadataVisibilityOptionModule>();
            builder.RegisterModule<WorkflowModule>();
            builder.RegisterModule<MetadataTypesWorkflowModule>();
            builder.RegisterModule<StateModule>();
            builder.RegisterModule<StatesMetadataVisibilityOptionModule>();
            builder.RegisterModule<TransitionModule>();
            builder.RegisterModule<TransitionsStartStateModule>();
            builder.RegisterModule<TransitionActionModule>();
            builder.RegisterModule<MetadataOperationModule>();
            builder.RegisterModule<RoleRightWorkflowTransitionModule>();
            builder.RegisterModule<MetadataStatesHistoryModule>();
            builder.RegisterModule<ActionsHistoryModule>();
            builder.RegisterModule<UpdateWorkflowFieldValueModule>();


            builder.RegisterModule<ValueListModule>();
            builder.RegisterModule<ValueListChoiceModule>();
            builder.RegisterModule<FieldDomainPropertyModule>();

            
            // LicenceModuleModule and LicenceKeyModule each register a repository, two mappers and
            // a licence service as singletons.
            builder.RegisterModule<LicenceModuleModule>();
            builder.RegisterModule<LicenceKeyModule>();

            builder.RegisterModule<UserGridOptionModule>();

            builder.RegisterModule<UncrossedTableUpdateModule>();

            builder.RegisterModule<FullTextModule>();

            builder.RegisterModule<BusinessReportModule>();
            builder.RegisterModule<AnalysisReportResultModule>();

            builder.RegisterModule<HelpModule>();
            builder.RegisterModule<HelpComplementModule>();

            builder.RegisterModule<TaskModule>();
            builder.RegisterModule<TaskStateModule>();

            builder.RegisterModule<AssignmentModule>();
            builder.RegisterModule<MetadataTaskModule>();
            builder.RegisterModule<StatesHistoryModule>();

            // ImpactAnalysisModule adds two repositories, four mappers and two services, all
            // singletons.
            builder.RegisterModule<ImpactAnalysisModule>();

            builder.RegisterModule<TagModule>();

            builder.RegisterModule<SessionModule>();
            builder.RegisterModule<ContextModule>();
            builder.RegisterModule<ActionTrackingModule>();

            builder.RegisterModule<ExportFileModule>();

            builder.RegisterModule<StartPageModule>();

            builder.RegisterModule<WeightModule>();
            builder.RegisterModule<SynonymModule>();

            builder.RegisterModule<AiSearchModule>();

            builder.RegisterModule<StoredProcedureExecutionFailedModule>();

            // The deletion modules are registered last, so any service they register takes
            // precedence over an earlier registration of the same service.
            builder.RegisterModule<DeleteTypeModule>();
            builder.RegisterModule<DeletionModule>();
        }
    }
}
