/*
 * Registers the database seeding services in an Autofac container. When the module is added to a
 * ContainerBuilder, Autofac calls Load, which first scans this assembly for IDataSeeding
 * implementations and then maps the settings helper, the initializer, the schema initializer and
 * each seeding operation to the service it is resolved by. The final registration adds
 * SeedingAutofacStartable as a single IStartable. Autofac creates and starts that component once
 * when the container is built, so the seeding run begins at build time and resolves its
 * collaborators from the registrations made here.
 */
using Autofac;
using CalreVik.DAL.Migrations.Seeding;
using CalreVik.DAL.Migrations.Seeding.Base;
using CalreVik.DAL.Migrations.Seeding.Settings;
using CalreVik.DAL.Migrations.Seeding.Shared;
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using NLog;
using System.Reflection;

namespace CalreVik.DAL.DependencyInjection;

/// <summary>
/// Gathers every seeding registration and the starter that runs them when the container is built.
/// </summary>
public class SeedingModule : Autofac.Module
{
    /// <summary>
    /// Static, so one NLog logger named after this class is shared by every instance of the module.
    /// </summary>
    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

    /// <summary>
    /// Runs each time this module is registered on a builder, so registering the module twice would
    /// add every registration below twice.
    /// </summary>
    protected override void Load(ContainerBuilder builder)
    {
        // Logged at Debug level, so it only appears when NLog is configured to write Debug
        // messages for this class's logger.
        Logger.Debug($"Loading DI module {nameof(SeedingModule)}");
        base.Load(builder);

        // Only types in the assembly containing this module are scanned, so seeding classes must
        // live here to be found.
        Assembly assembly = Assembly.GetExecutingAssembly();

        // Each IDataSeeding implementation is exposed under all its interfaces and shared within
        // one lifetime scope. The explicit registrations below keep Autofac's default of a new
        // instance per dependency.
        builder.RegisterAssemblyTypes(assembly)
               .Where(t => typeof(IDataSeeding).IsAssignableFrom(t))
               .AsImplementedInterfaces()
               .InstancePerLifetimeScope();

        // For the same service, Autofac uses the most recent registration as the default. A later
        // registration here therefore replaces an earlier one for single resolves.
        builder.RegisterType<SeedingSettingsHelper>().As<ISeedingSettingsHelper>();
        // No lifetime is set, so each resolve of ISeedingInitializer builds a new
        // SeedingInitializer with fresh dependencies.
        builder.RegisterType<SeedingInitializer>().As<ISeedingInitializer>();
        // Without an As call the schema initializer is exposed only under its own concrete type,
        // so consumers must ask for DatabaseSchemaInitializer itself rather than an interface.
        builder.RegisterType<CalreVik.DAL.Migrations.DatabaseSchemaInitializer>();

        // Application independent seeding:
        builder.RegisterType<TranslationSeedingOperations>().As<ITranslationSeedingOperations>();
        // Each As call exposes the class only under that one interface. Any other interface the
        // class implements is not registered by these lines, unless the assembly scan above
        // already covered it.
        builder.RegisterType<ScheduleExecutionStatusSeedingOperation>().As<IScheduleExecutionStatusSeedingOperation>();
        builder.RegisterType<ScheduleExecutionResultStatusSeedingOperation>().As<IScheduleExecutionResultStatusSeedingOperation>();
        builder.RegisterType<ScheduleExecutionResultMessageSeedingOperation>().As<IScheduleExecutionResultMessageSeedingOperation>();
        builder.RegisterType<MenuSeedingOperations>().As<IMenuSeedingOperations>();
        builder.RegisterType<MenuRightsAssociationsSeedingOperations>().As<IMenuRightsAssociationsSeedingOperations>();
        builder.RegisterType<ApplicationFeatureSeedingOperations>().As<IApplicationFeatureSeedingOperations>();
        builder.RegisterType<DataTypeSeedingOperations>().As<IDataTypeSeedingOperations>();
        builder.RegisterType<RightsSeedingOperations>().As<IRightsSeedingOperations>();
        builder.RegisterType<SecurityElementSeedingOperations>().As<ISecurityElementSeedingOperations>();
        builder.RegisterType<ValueListSeedingOperations>().As<IValueListSeedingOperations>();
        builder.RegisterType<MetadataCategorizationSeedingOperations>().As<IMetadataCategorizationSeedingOperations>();
        builder.RegisterType<FieldCategorizationSeedingOperations>().As<IFieldCategorizationSeedingOperations>();
        builder.RegisterType<FieldSeedingOperations>().As<IFieldSeedingOperations>();
        builder.RegisterType<SettingsSeedingOperations>().As<ISettingsSeedingOperations>();
        builder.RegisterType<SettingsValuesSeedingOperations>().As<ISettingValuesSeedingOperations>();
        builder.RegisterType<UserSeedingOperations>().As<IUserSeedingOperations>();
        builder.RegisterType<MetadataInstanceSeedingOperations>().As<IMetadataInstanceSeedingOperations>();
        builder.RegisterType<FieldValueSeedingOperation>().As<IFieldValuesSeedingOperations>();
        builder.RegisterType<AssociationParametersSeedingOperations>().As<IAssociationParametersSeedingOperations>();
        builder.RegisterType<AssociationDefinitionsSeedingOperations>().As<IAssociationDefinitionsSeedingOperations>();
        builder.RegisterType<AssociationInstanceSeedingOperations>().As<IAssociationInstanceSeedingOperations>();
        builder.RegisterType<MetadataCreationOriginSeedingOperations>().As<IMetadataCreationOriginSeedingOperations>();
        builder.RegisterType<WorkflowActionCategoriesSeedingOperations>().As<IWorkflowActionCategoriesSeedingOperations>();
        builder.RegisterType<WorkflowActionsSeedingOperations>().As<IWorkflowActionsSeedingOperations>();
        builder.RegisterType<WorkflowEventTriggersSeedingOperations>().As<IWorkflowEventTriggersSeedingOperations>();
        builder.RegisterType<WorkflowMetadataVisibilityOptionsSeedingOperations>().As<IWorkflowMetadataVisibilityOptionsSeedingOperations>();
        builder.RegisterType<WorkflowMetadataOperationsSeedingOperations>().As<IWorkflowMetadataOperationsSeedingOperations>();
        builder.RegisterType<UserCommentsSeedingOperations>().As<IUserCommentsSeedingOperations>();
        builder.RegisterType<FieldTagsDefinitionsOperations>().As<IFieldTagsDefinitionsOperations>();
        builder.RegisterType<FieldDomainPropertiesSeedingOperations>().As<IFieldDomainPropertiesSeedingOperations>();
        builder.RegisterType<ScheduleTechnologiesSeedingOperation>().As<IScheduleTechnologiesSeedingOperation>();
        builder.RegisterType<ScheduleFrequenciesSeedingOperation>().As<IScheduleFrequenciesSeedingOperation>();
        builder.RegisterType<ScheduleTechnologyMenusSeedingOperation>().As<IScheduleTechnologyMenusSeedingOperation>();
        builder.RegisterType<LicenceModuleSeedingOperations>().As<ILicenceModuleSeedingOperations>();
        builder.RegisterType<ImpactAnalysisSeedingOperations>().As<IImpactAnalysisSeedingOperations>();
        builder.RegisterType<TagCategorizationSeedingOperations>().As<ITagCategorizationSeedingOperations>();
        builder.RegisterType<TaskStatesSeedingOperations>().As<ITaskStatesSeedingOperations>();
        builder.RegisterType<SessionSeedingOperations>().As<ISessionSeedingOperations>();
        builder.RegisterType<ContextSeedingOperations>().As<IContextSeedingOperations>();
        builder.RegisterType<StartPageSeedingOperation>().As<IStartPageSeedingOperation>();
        builder.RegisterType<ScheduleSeedingOperations>().As<IScheduleSeedingOperations>();
        builder.RegisterType<ScheduleTriggerSeedingOperations>().As<IScheduleTriggerSeedingOperations>();
        builder.RegisterType<WeightsSeedingOperations>().As<IWeightsSeedingOperations>();
        builder.RegisterType<DeleteTypeSeedingOperations>().As<IDeleteTypeSeedingOperations>();
        // None of these registrations supply parameters, so Autofac builds each class with the
        // constructor that has the most parameters it can resolve from the container, and
        // resolving fails when no constructor can be satisfied.
        builder.RegisterType<ScheduleAgentSeedingOperations>().As<IScheduleAgentSeedingOperations>();
        builder.RegisterType<DeleteTypeSeedingOperations>().As<IDeleteTypeSeedingOperations>();


        // Mail seeding
        builder.RegisterType<MailTemplatesSeeding>().As<IMailTemplatesSeeding>();



        //Seeding Starter
        builder.RegisterType<SeedingAutofacStartable>().As<IStartable>().SingleInstance();
    }
}
