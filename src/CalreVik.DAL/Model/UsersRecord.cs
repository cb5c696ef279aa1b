/*
 * Holds one user row as a mutable object: its numeric key, name, login and e-mail fields, account
 * and visibility flags, optional directory identifiers, audit times with their author ids, and the
 * logical-delete pair. Three single-user references and one language reference point to related
 * rows, and a long run of collections gathers rows of other record types that refer to this user,
 * several types appearing under more than one collection name. The key drives the new-or-existing
 * test: EntityId turns a UserId of 0 into null, and IsNew reads that result. The constructor gives
 * most collections a fresh empty HashSet per instance, and ApiTokens a List.
 */
using CalreVik.Framework.DAL.Types;
using System;
using System.Collections.Generic;

namespace CalreVik.DAL.Model
{
    /// <summary>
    /// The debugger shows the text with UserId filled in, for example "UsersRecord Id=42", and an
    /// unsaved record shows "UsersRecord Id=0".
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("UsersRecord Id={UserId}")]
	public class UsersRecord : IKeyedEntity, ILogicalDeleteEntity, ITrackUpdateEntity
    {
		// Primary Key
		public long UserId{ get; set; }
		// Functional Fields
		public long DefaultLanguageId{ get; set; }
		public string LastName{ get; set; }
		public string FirstName{ get; set; }
		public string Login{ get; set; }
		/// <summary>
		/// The class only stores this string and applies no hashing or check of its own; whatever
		/// form a caller assigns is the form it holds.
		/// </summary>
		public string Password{ get; set; }
		public string Email{ get; set; }
		/// <summary>
		/// Null means the user has never connected.
		/// </summary>
		public DateTime? LastConnection{ get; set; }
		/// <summary>
		/// This flag is independent of DeleteTime and DeleteUserId; nothing in the class links
		/// them, so a disabled account is not deleted and a deleted row can still hold true here.
		/// </summary>
		public bool AccountEnabled{ get; set; }
		// Technical Fields
		public string PictureKey{ get; set; }
		public bool VisibleForCustomer{ get; set; }
		/// <summary>
		/// Both LDAP guids and LDAPId are optional, so a user may exist with no directory link at
		/// all.
		/// </summary>
		public Guid? LDAPGuid1{ get; set; }
		public Guid? LDAPGuid2{ get; set; }
		public string LDAPId{ get; set; }
		/// <summary>
		/// CreationTime is required, while every creating, updating and deleting user id is
		/// nullable, so a user row can exist with no recorded author.
		/// </summary>
		public DateTime CreationTime { get; set; }
		public long? CreationUserId { get; set; }
		/// <summary>
		/// UpdateTime and UpdateUserId are separate nullable values, and nothing here keeps them
		/// set or cleared together.
		/// </summary>
		public DateTime? UpdateTime { get; set; }
		public long? UpdateUserId { get; set; }
		/// <summary>
		/// DeleteTime and DeleteUserId carry the logical delete; the row stays in the table, so
		/// queries must filter on these to hide deleted users.
		/// </summary>
		public DateTime? DeleteTime { get; set; }
		public long? DeleteUserId { get; set; }
		
		// Navigation Properties
		public virtual UsersRecord Users2 { get; set; }
		/// <summary>
		/// Languages is a single reference, not a collection, despite its plural name.
		/// </summary>
		public virtual LanguagesRecord Languages { get; set; }
		public virtual UsersRecord Users3 { get; set; }
		public virtual UsersRecord Users4 { get; set; }
		/// <summary>
		/// Each collection is typed as ICollection, so the concrete type chosen in the constructor
		/// decides duplicate handling and ordering.
		/// </summary>
		public virtual ICollection<ActionsHistoriesRecord> ActionsHistories { get; set; }
		public virtual ICollection<AnalysisReportResultsRecord> AnalysisReportResults { get; set; }
		/// <summary>
		/// Assignment, Assignment1 and Assignment2 are separate collections of the same record
		/// type, and one assignment instance may appear in more than one of them.
		/// </summary>
		public virtual ICollection<AssignmentRecord> Assignment1 { get; set; }
		public virtual ICollection<AssignmentRecord> Assignment2 { get; set; }
		public virtual ICollection<AssignmentRecord> Assignment { get; set; }
		public virtual ICollection<AssociationsRecord> Associations2 { get; set; }
		public virtual ICollection<AssociationDefinitionsRecord> AssociationDefinitions { get; set; }
		public virtual ICollection<AssociationDefinitionsRecord> AssociationDefinitions1 { get; set; }
		public virtual ICollection<AssociationsRecord> Associations { get; set; }
		public virtual ICollection<AssociationsRecord> Associations1 { get; set; }
		public virtual ICollection<DomainsRecord> Domains { get; set; }
		public virtual ICollection<DomainsRecord> Domains1 { get; set; }
		public virtual ICollection<FieldCategoriesRecord> FieldCategories { get; set; }
		public virtual ICollection<FieldCategoriesRecord> FieldCategories1 { get; set; }
		public virtual ICollection<FieldsRecord> Fields { get; set; }
		/// <summary>
		/// FieldsUpdated sits beside Fields and Fields1 as a third, independent collection of
		/// FieldsRecord.
		/// </summary>
		public virtual ICollection<FieldsRecord> FieldsUpdated { get; set; }
		public virtual ICollection<FieldsRecord> Fields1 { get; set; }
		public virtual ICollection<FieldValuesRecord> FieldValues { get; set; }
		public virtual ICollection<FieldValuesRecord> FieldValues1 { get; set; }
		public virtual ICollection<HelpComplementRecord> HelpComplement { get; set; }
		public virtual ICollection<HelpRecord> Help { get; set; }
		public virtual ICollection<SessionsRecord> Session { get; set; }
		public virtual ICollection<ImpactAnalysisRecord> ImpactAnalysis { get; set; }
		public virtual ICollection<ImpactAnalysisRecord> ImpactAnalysis1 { get; set; }
		public virtual ICollection<ImpactAnalysisRecord> ImpactAnalysis2 { get; set; }
		public virtual ICollection<ImpactAnalysisVisualizationHistoriesRecord> ImpactAnalysisVisualizationHistories { get; set; }
		/// <summary>
		/// Users1, Users11 and Users12 hold other UsersRecord instances, so the object graph can
		/// contain cycles and a recursive walk over users must track the records it has already
		/// visited.
		/// </summary>
		public virtual ICollection<UsersRecord> Users1 { get; set; }
		public virtual ICollection<UsersRecord> Users11 { get; set; }
		public virtual ICollection<UsersRecord> Users12 { get; set; }
		public virtual ICollection<MetadataCommentsRecord> MetadataComments { get; set; }
		public virtual ICollection<MetadataCommentsRecord> MetadataComments1 { get; set; }
		public virtual ICollection<MetadataCommentsRecord> MetadataComments3 { get; set; }
		public virtual ICollection<MetadataStatesHistoriesRecord> MetadataStatesHistories { get; set; }
		public virtual ICollection<FavoritesRecord> Favorites { get; set; }
		public virtual ICollection<MetadataSubscriptionsRecord> MetadataSubscriptions { get; set; }
		public virtual ICollection<MetadataRecord> Metadata { get; set; }
		public virtual ICollection<MetadataRecord> Metadata1 { get; set; }
		public virtual ICollection<MetadataRecord> Metadata2 { get; set; }
		public virtual ICollection<ScheduleExecutionHistoriesRecord> ScheduleExecutionHistories { get; set; }
		public virtual ICollection<ScheduleExecutionResultsRecord> ScheduleExecutionResults { get; set; }
		public virtual ICollection<SchedulesRecord> Schedules { get; set; }
		/// <summary>
		/// DeletedSchedules and Schedules are distinct collections of SchedulesRecord, filled
		/// independently.
		/// </summary>
		public virtual ICollection<SchedulesRecord> DeletedSchedules { get; set; }
		public virtual ICollection<StatesRecord> States { get; set; }
		public virtual ICollection<StatesRecord> States1 { get; set; }
		public virtual ICollection<StatesHistoriesRecord> StatesHistories { get; set; }
		public virtual ICollection<StatesHistoriesRecord> StatesHistories1 { get; set; }
		public virtual ICollection<TagAssignmentsRecord> TagAssignments { get; set; }
		public virtual ICollection<TagAssignmentsRecord> TagAssignments1 { get; set; }
		public virtual ICollection<TagsRecord> Tags { get; set; }
		public virtual ICollection<TagsRecord> Tags1 { get; set; }
		public virtual ICollection<TagsRecord> Tags2 { get; set; }
		public virtual ICollection<TasksRecord> Tasks { get; set; }
		public virtual ICollection<TasksRecord> Tasks1 { get; set; }
		public virtual ICollection<TasksRecord> Tasks2 { get; set; }
		public virtual ICollection<TransitionsRecord> Transitions { get; set; }
		public virtual ICollection<TransitionsRecord> Transitions1 { get; set; }
		public virtual ICollection<TranslationLabelsRecord> TranslationLabels { get; set; }
		public virtual ICollection<UserActionsRecord> UserActions { get; set; }
		public virtual ICollection<UserGridOptionsRecord> UserGridOptions { get; set; }
		public virtual ICollection<UserInUserGroupsRecord> UserInUserGroups { get; set; }
		public virtual ICollection<UserRolesRecord> UserRoles { get; set; }
		public virtual ICollection<UserSettingsRecord> UserSettings { get; set; }
		public virtual ICollection<UserTokensRecord> UserTokens { get; set; }
		public virtual ICollection<ApiTokensRecord> ApiTokens { get; set; }
		public virtual ICollection<WorkflowsRecord> Workflows { get; set; }
		public virtual ICollection<WorkflowsRecord> Workflows1 { get; set; }
		public virtual ICollection<ExportFilesRecord> ExportFiles { get; set; }
		public virtual ICollection<SynonymsRecord> SynonymsCreated { get; set; }
		public virtual ICollection<SynonymsRecord> SynonymsUpdated { get; set; }
		public virtual ICollection<SynonymsRecord> SynonymsDeleted { get; set; }
		public virtual ICollection<StoredProcedureExecutionsFailedRecord> StoredProcedureExecutionsFailedReExecuted { get; set; }
		public virtual ICollection<RolesRecord> DeletedRoles { get; set; }
		public virtual ICollection<ScheduleConnectorRecord> CreatedScheduleConnectorRecords { get; set; }
		public virtual ICollection<ScheduleConnectorRecord> UpdatedScheduleConnectorRecords { get; set; }
		
        /// <summary>
        /// A record counts as new while its key is still 0, meaning the database has not assigned
        /// one yet.
        /// </summary>
        public bool IsNew => EntityId == null;

        /// <summary>
        /// Worked example: with UserId 0 the getter returns null and IsNew is true; after UserId
        /// becomes 57 it returns 57 and IsNew is false.
        /// </summary>
        public long? EntityId
        {
            get
            {
                // Zero is treated as "no key", so a record must never be saved with an explicit
                // key of 0 and later be expected to read as existing.
                if (UserId == 0)
                    return null;
                // The long converts implicitly to long?, so any nonzero key, negative ones
                // included, comes back as a value.
                return UserId;
            }
        }

        /// <summary>
        /// Every collection navigation starts empty rather than null, so callers can add to or
        /// enumerate it on a fresh record without a null check.
        /// </summary>
        public UsersRecord()
		{
			// Each assignment creates a new set per instance, so two records never share a
			// collection, and the order of these assignments has no effect.
			ActionsHistories = new HashSet<ActionsHistoriesRecord>();
			AnalysisReportResults = new HashSet<AnalysisReportResultsRecord>();
			Assignment1 = new HashSet<AssignmentRecord>();
			Assignment2 = new HashSet<AssignmentRecord>();
			Assignment = new HashSet<AssignmentRecord>();
			Associations2 = new HashSet<AssociationsRecord>();
			AssociationDefinitions = new HashSet<AssociationDefinitionsRecord>();
			AssociationDefinitions1 = new HashSet<AssociationDefinitionsRecord>();
			Associations = new HashSet<AssociationsRecord>();
			Associations1 = new HashSet<AssociationsRecord>();
			Domains = new HashSet<DomainsRecord>();
			Domains1 = new HashSet<DomainsRecord>();
			FieldCategories = new HashSet<FieldCategoriesRecord>();
			FieldCategories1 = new HashSet<FieldCategoriesRecord>();
			Fields = new HashSet<FieldsRecord>();
			FieldsUpdated = new HashSet<FieldsRecord>();
			Fields1 = new HashSet<FieldsRecord>();
			FieldValues = new HashSet<FieldValuesRecord>();
			FieldValues1 = new HashSet<FieldValuesRecord>();
			HelpComplement = new HashSet<HelpComplementRecord>();
			Help = new HashSet<HelpRecord>();
			ImpactAnalysis = new HashSet<ImpactAnalysisRecord>();
			ImpactAnalysis1 = new HashSet<ImpactAnalysisRecord>();
			ImpactAnalysis2 = new HashSet<ImpactAnalysisRecord>();
			ImpactAnalysisVisualizationHistories = new HashSet<ImpactAnalysisVisualizationHistoriesRecord>();
			// UsersRecord derives only from object and declares no Equals or GetHashCode, so these
			// sets compare by reference: adding the same instance twice keeps one entry, while two
			// separate instances with the same UserId both stay.
			Users1 = new HashSet<UsersRecord>();
			Users11 = new HashSet<UsersRecord>();
			Users12 = new HashSet<UsersRecord>();
			MetadataComments = new HashSet<MetadataCommentsRecord>();
			MetadataComments1 = new HashSet<MetadataCommentsRecord>();
			MetadataComments3 = new HashSet<MetadataCommentsRecord>();
			MetadataStatesHistories = new HashSet<MetadataStatesHistoriesRecord>();
			Favorites = new HashSet<FavoritesRecord>();
			MetadataSubscriptions = new HashSet<MetadataSubscriptionsRecord>();
			Metadata = new HashSet<MetadataRecord>();
			Metadata1 = new HashSet<MetadataRecord>();
			Metadata2 = new HashSet<MetadataRecord>();
			ScheduleExecutionHistories = new HashSet<ScheduleExecutionHistoriesRecord>();
			ScheduleExecutionResults = new HashSet<ScheduleExecutionResultsRecord>();
			Schedules = new HashSet<SchedulesRecord>();
			DeletedSchedules = new HashSet<SchedulesRecord>();
			// Session is assigned here rather than beside its declaration; position in this list
			// changes nothing, since each line only sets its own property.
			Session = new HashSet<SessionsRecord>();
			States = new HashSet<StatesRecord>();
			States1 = new HashSet<StatesRecord>();
			StatesHistories = new HashSet<StatesHistoriesRecord>();
			StatesHistories1 = new HashSet<StatesHistoriesRecord>();
			TagAssignments = new HashSet<TagAssignmentsRecord>();
			TagAssignments1 = new HashSet<TagAssignmentsRecord>();
			Tags = new HashSet<TagsRecord>();
			Tags1 = new HashSet<TagsRecord>();
			Tags2 = new HashSet<TagsRecord>();
			Tasks = new HashSet<TasksRecord>();
			Tasks1 = new HashSet<TasksRecord>();
			Tasks2 = new HashSet<TasksRecord>();
			Transitions = new HashSet<TransitionsRecord>();
			Transitions1 = new HashSet<TransitionsRecord>();
			TranslationLabels = new HashSet<TranslationLabelsRecord>();
			UserActions = new HashSet<UserActionsRecord>();
			UserGridOptions = new HashSet<UserGridOptionsRecord>();
			UserInUserGroups = new HashSet<UserInUserGroupsRecord>();
			UserRoles = new HashSet<UserRolesRecord>();
			UserSettings = new HashSet<UserSettingsRecord>();
			// UserTokens stays a HashSet, unlike the ApiTokens List that follows, so adding the
			// same token instance twice keeps a single entry.
			UserTokens = new HashSet<UserTokensRecord>();
			// ApiTokens is the only collection here built as a List, so unlike the HashSet
			// collections it keeps insertion order and allows the same instance twice.
			ApiTokens = new List<ApiTokensRecord>();
			Workflows = new HashSet<WorkflowsRecord>();
			Workflows1 = new HashSet<WorkflowsRecord>();
			ExportFiles = new HashSet<ExportFilesRecord>();
			SynonymsCreated = new HashSet<SynonymsRecord>();
			SynonymsUpdated = new HashSet<SynonymsRecord>();
			SynonymsDeleted = new HashSet<SynonymsRecord>();
			// This is the last collection assigned here; a collection declared above with no line
			// in this constructor keeps the default null until something sets it.
			StoredProcedureExecutionsFailedReExecuted = new HashSet<StoredProcedureExecutionsFailedRecord>();

		}

	}

}
