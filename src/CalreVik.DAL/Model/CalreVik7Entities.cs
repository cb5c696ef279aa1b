/*
 * Defines the Entity Framework Core context for the DAL: a virtual DbSet for each entity table or
 * view the rest of the code queries, and a model assembled when EF Core first needs it. The model
 * comes from every IEntityTypeConfiguration class in the assembly that holds
 * ActionsRecordConfiguration, followed by two keyless report types set up inline.
 * CalreVikContextProvider is the usual way to get an instance. It picks SQL Server or PostgreSQL,
 * sets the command timeout and passes the options to the options constructor. It then turns off
 * automatic change detection and turns on lazy loading on the new context.
 */
using CalreVik.DAL.EntitiesConfigurations;
using CalreVik.DAL.Types.SpecializedTypes;
using CalreVik.Framework.DAL.EF6;
using Microsoft.EntityFrameworkCore;

namespace CalreVik.DAL.Model
{
    /// <summary>
    /// The record classes in this namespace are the entity types, and each DbSet below is the entry
    /// point for querying, adding and removing one of them. Apart from the two keyless report
    /// types, mapping detail comes from the configuration classes loaded in OnModelCreating.
    /// </summary>
    public class CalreVik7Entities : DbContext
    {
        /// <summary>
        /// Passes no options, so unlike the options constructor this instance carries no provider,
        /// connection string or timeout. Contexts meant to reach the database come from
        /// CalreVikContextProvider.
        /// </summary>
        public CalreVik7Entities() : base()
        {

        }
        /// <summary>
        /// Constructor used by CalreVikContextProvider, which passes options holding the SQL
        /// Server connection string and the command timeout.
        /// </summary>
        public CalreVik7Entities(DbContextOptions<CalreVik7Entities> options) : base(options)
        {
        }

        /// <summary>
        /// Each DbSet is virtual, so a subclass or test double can replace it. By EF Core
        /// convention a set's property name is the default table name for its type, unless a
        /// configuration class names the table. Callers use the property name, as in
        /// context.Actions, not the record type name.
        /// </summary>
        public virtual DbSet<ActionsRecord> Actions { get; set; }
        public virtual DbSet<ActionCategoriesRecord> ActionCategories { get; set; }
        public virtual DbSet<ActionsHistoriesRecord> ActionsHistories { get; set; }
        public virtual DbSet<ActionTrackingRecord> ActionTracking { get; set; }
        public virtual DbSet<AnalysisReportResultsRecord> AnalysisReportResults { get; set; }
        public virtual DbSet<ApplicationFeaturesRecord> ApplicationFeatures { get; set; }
        public virtual DbSet<ApplicationFeatureCategoriesRecord> ApplicationFeatureCategories { get; set; }
        public virtual DbSet<ApplicationFeatureMenusRecord> ApplicationFeatureMenus { get; set; }
        public virtual DbSet<ApplicationSettingsRecord> ApplicationSettings { get; set; }
        public virtual DbSet<AssignmentRecord> Assignment { get; set; }
        public virtual DbSet<AssociationsRecord> Associations { get; set; }
        public virtual DbSet<AssociationDefinitionsRecord> AssociationDefinitions { get; set; }
        public virtual DbSet<AssociationElementsRecord> AssociationElements { get; set; }
        public virtual DbSet<AssociationElementDefinitionsRecord> AssociationElementDefinitions { get; set; }
        public virtual DbSet<AssociationLinkTerminationsRecord> AssociationLinkTerminations { get; set; }
        public virtual DbSet<AssociationLinkTypesRecord> AssociationLinkTypes { get; set; }
        public virtual DbSet<ContextsRecord> Contexts { get; set; }
        public virtual DbSet<DataTypesRecord> DataTypes { get; set; }
        public virtual DbSet<DomainsRecord> Domains { get; set; }
        public virtual DbSet<DomainGroupsRecord> DomainGroups { get; set; }
        public virtual DbSet<DomainInDomainGroupsRecord> DomainInDomainGroups { get; set; }
        public virtual DbSet<EventTriggersRecord> EventTriggers { get; set; }
        public virtual DbSet<ExportFilesRecord> ExportFiles { get; set; }
        public virtual DbSet<FieldsRecord> Fields { get; set; }
        public virtual DbSet<FieldCategoriesRecord> FieldCategories { get; set; }
        public virtual DbSet<FieldDomainPropertiesRecord> FieldDomainProperties { get; set; }
        public virtual DbSet<FieldTagsDefinitionsRecord> FieldTagsDefinitions { get; set; }
        public virtual DbSet<FieldTagsDefinitionDataTypesRecord> FieldTagsDefinitionDataTypes { get; set; }
        public virtual DbSet<FieldValuesRecord> FieldValues { get; set; }
        public virtual DbSet<HelpRecord> Help { get; set; }
        public virtual DbSet<HelpComplementRecord> HelpComplement { get; set; }
        public virtual DbSet<ImpactAnalysisRecord> ImpactAnalysis { get; set; }
        public virtual DbSet<ImpactAnalysisVisualizationHistoriesRecord> ImpactAnalysisVisualizationHistories { get; set; }
        /// <summary>
        /// The record type is LicenceKeysRecord but the set is exposed as Keys, so queries go
        /// through context.Keys. The convention table name is Keys unless configured otherwise.
        /// </summary>
        public virtual DbSet<LicenceKeysRecord> Keys { get; set; }
        public virtual DbSet<LanguagesRecord> Languages { get; set; }
        public virtual DbSet<MailTemplatesRecord> MailTemplates { get; set; }
        public virtual DbSet<MenusRecord> Menus { get; set; }
        public virtual DbSet<MenuTypesRecord> MenuTypes { get; set; }
        public virtual DbSet<MetadataCategoriesRecord> MetadataCategories { get; set; }
        public virtual DbSet<MetadataCommentsRecord> MetadataComments { get; set; }
        public virtual DbSet<MetadataCreationOriginsRecord> MetadataCreationOrigins { get; set; }
        public virtual DbSet<MetadataFamiliesRecord> MetadataFamilies { get; set; }
        public virtual DbSet<MetadataOperationsRecord> MetadataOperations { get; set; }
        public virtual DbSet<MetadataStatesHistoriesRecord> MetadataStatesHistories { get; set; }
        public virtual DbSet<FavoritesRecord> Favorites { get; set; }
        public virtual DbSet<MetadataTasksRecord> MetadataTasks { get; set; }
        public virtual DbSet<MetadataTypesRecord> MetadataTypes { get; set; }
        public virtual DbSet<MetadataTypeMenusRecord> MetadataTypeMenus { get; set; }
        public virtual DbSet<MetadataTypesWorkflowsRecord> MetadataTypesWorkflows { get; set; }
        public virtual DbSet<MetadataVisibilityOptionsRecord> MetadataVisibilityOptions { get; set; }
        public virtual DbSet<MetadataRecord> Metadata { get; set; }
        /// <summary>
        /// Like Keys, this set is named Modules while its type is LicenceModulesRecord.
        /// </summary>
        public virtual DbSet<LicenceModulesRecord> Modules { get; set; }
        public virtual DbSet<RolesRecord> Roles { get; set; }
        public virtual DbSet<RoleRightFeaturesRecord> RoleRightFeatures { get; set; }
        public virtual DbSet<RoleRightMetadataRecord> RoleRightMetadata { get; set; }
        public virtual DbSet<RoleRightWorkflowTransitionsRecord> RoleRightWorkflowTransitions { get; set; }
        public virtual DbSet<SchedulesRecord> Schedules { get; set; }
        public virtual DbSet<ScheduleAgentsRecord> ScheduleAgents { get; set; }
        public virtual DbSet<ScheduleExecutionDetailHistoriesRecord> ScheduleExecutionDetailHistories { get; set; }
        public virtual DbSet<ScheduleExecutionHistoriesRecord> ScheduleExecutionHistories { get; set; }
        public virtual DbSet<ScheduleExecutionResultsRecord> ScheduleExecutionResults { get; set; }
        public virtual DbSet<ScheduleExecutionResultMessagesRecord> ScheduleExecutionResultMessages { get; set; }
        public virtual DbSet<ScheduleExecutionResultStatusesRecord> ScheduleExecutionResultStatuses { get; set; }
        public virtual DbSet<ScheduleExecutionStatusesRecord> ScheduleExecutionStatuses { get; set; }
        public virtual DbSet<ScheduleFrequenciesRecord> ScheduleFrequencies { get; set; }
        public virtual DbSet<ScheduleSettingsRecord> ScheduleSettings { get; set; }
        public virtual DbSet<ScheduleTechnologiesRecord> ScheduleTechnologies { get; set; }
        public virtual DbSet<ScheduleTechnologyMenusRecord> ScheduleTechnologyMenus { get; set; }
        public virtual DbSet<ScheduleTriggersRecord> ScheduleTriggers { get; set; }
        public virtual DbSet<SessionsRecord> Sessions { get; set; }
        public virtual DbSet<SettingCategoriesRecord> SettingCategories { get; set; }
        public virtual DbSet<SettingDefinitionsRecord> SettingDefinitions { get; set; }
        public virtual DbSet<SettingUsagesRecord> SettingUsages { get; set; }
        public virtual DbSet<StatesRecord> States { get; set; }
        public virtual DbSet<StatesHistoriesRecord> StatesHistories { get; set; }
        public virtual DbSet<StatesMetadataVisibilityOptionsRecord> StatesMetadataVisibilityOptions { get; set; }
        public virtual DbSet<TagsRecord> Tags { get; set; }
        public virtual DbSet<TagAssignmentsRecord> TagAssignments { get; set; }
        public virtual DbSet<TagCategoriesRecord> TagCategories { get; set; }
        public virtual DbSet<TasksRecord> Tasks { get; set; }
        public virtual DbSet<TaskStatesRecord> TaskStates { get; set; }
        public virtual DbSet<TransitionsRecord> Transitions { get; set; }
        public virtual DbSet<TransitionActionsRecord> TransitionActions { get; set; }
        public virtual DbSet<TransitionsStartStatesRecord> TransitionsStartStates { get; set; }
        public virtual DbSet<TranslationGroupsRecord> TranslationGroups { get; set; }
        public virtual DbSet<TranslationItemsRecord> TranslationItems { get; set; }
        public virtual DbSet<TranslationLabelsRecord> TranslationLabels { get; set; }
        public virtual DbSet<TranslationTypesRecord> TranslationTypes { get; set; }
        public virtual DbSet<UpdateWorkflowFieldValuesRecord> UpdateWorkflowFieldValues { get; set; }
        public virtual DbSet<UsersRecord> Users { get; set; }
        public virtual DbSet<UserActionsRecord> UserActions { get; set; }
        public virtual DbSet<UserGridOptionsRecord> UserGridOptions { get; set; }
        public virtual DbSet<UserGroupsRecord> UserGroups { get; set; }
        public virtual DbSet<UserGroupInUserGroupsRecord> UserGroupInUserGroups { get; set; }
        public virtual DbSet<UserGroupRolesRecord> UserGroupRoles { get; set; }
        public virtual DbSet<UserInUserGroupsRecord> UserInUserGroups { get; set; }
        public virtual DbSet<UserRolesRecord> UserRoles { get; set; }
        public virtual DbSet<UserSettingsRecord> UserSettings { get; set; }
        public virtual DbSet<UserTokensRecord> UserTokens { get; set; }
        public virtual DbSet<ValueListsRecord> ValueLists { get; set; }
        public virtual DbSet<ValueListChoicesRecord> ValueListChoices { get; set; }
        /// <summary>
        /// These two sets use type names without the Record suffix, but they are queried through
        /// the context the same way as the other sets.
        /// </summary>
        public virtual DbSet<View_TranslationsEntities> View_TranslationsEntities { get; set; }
        public virtual DbSet<View_TranslationsUI> View_TranslationsUI { get; set; }
        public virtual DbSet<WorkflowsRecord> Workflows { get; set; }
        /// <summary>
        /// EF Core calls this once per context type, when the model is first needed, and caches the
        /// result. A change here therefore affects every context instance and only takes effect in
        /// a new process.
        /// </summary>
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {

            // Registers every class in that assembly that implements IEntityTypeConfiguration<T>;
            // ActionsRecordConfiguration only serves to locate the assembly. A new record's
            // mapping is picked up by adding such a class there. This call runs first, so the
            // inline Fluent calls below override anything a configuration class sets for the same
            // types.
            modelBuilder.ApplyConfigurationsFromAssembly(typeof(ActionsRecordConfiguration).Assembly);


            // Marks this type keyless: EF Core can read it in queries, but it does not track the
            // instances, and SaveChanges cannot insert, update or delete them. It has no DbSet
            // above, so it is reached through Set<BuisnessReportAssociationRecord>().
            modelBuilder.Entity<BuisnessReportAssociationRecord>()
               .HasNoKey();
                      // MetadataReport is keyless and read-only in the same way, also without a
                      // DbSet. The builder lambda groups its key setting and its ignored
                      // properties.
                      modelBuilder.Entity<MetadataReport>(
               eb =>
               {
                   eb.HasNoKey();
                   // Each Ignore removes a CLR property from the model, so EF Core neither expects
                   // a column for it nor fills it from query results. These seven properties keep
                   // whatever value the type itself gives them.
                   eb.Ignore(e => e.Analysed);
                   eb.Ignore(e => e.AnalysedAsc);
                   eb.Ignore(e => e.AnalysedDesc);
                   eb.Ignore(e => e.NeedAnalyseAsc);
                   eb.Ignore(e => e.NeedAnalyseDesc);
                   eb.Ignore(e => e.NeedSpecialAnalyseAsc);
                   eb.Ignore(e => e.NeedSpecialAnalyseDesc);

               });

            base.OnModelCreating(modelBuilder);

        }



    }
}
