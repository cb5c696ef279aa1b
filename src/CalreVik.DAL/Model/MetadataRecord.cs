/*
 * Entity for one metadata item, the record many others hang from. It has a required type, an
 * optional state and event trigger, and creation, update and delete audit fields. It also has
 * thirteen collections of dependent rows, such as field values, comments, state histories, tags
 * and tasks. The constructor fills every collection with an empty HashSet, so a new item can be
 * given children before it is saved. IsNew and EntityId follow the shared rule that an id of 0
 * means unsaved.
 */
using CalreVik.Framework.DAL.Types;
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace CalreVik.DAL.Model
{
    [DebuggerDisplay("MetadataRecord Id={MetadataId}")]
    public class MetadataRecord : IKeyedEntity, ILogicalDeleteEntity
    {
        public MetadataRecord()
        {
            // On a record that is already tracked, SaveChanges does not notice additions to these
            // sets until ChangeTracker.DetectChanges runs. CalreVikContextProvider turns automatic
            // detection off.
            this.ActionsHistories = new HashSet<ActionsHistoriesRecord>();
            this.AnalysisReportResults = new HashSet<AnalysisReportResultsRecord>();
            this.AssociationElements = new HashSet<AssociationElementsRecord>();
            this.FieldValues = new HashSet<FieldValuesRecord>();
            this.ImpactAnalysis = new HashSet<ImpactAnalysisRecord>();
            this.MetadataComments = new HashSet<MetadataCommentsRecord>();
            this.MetadataStatesHistories = new HashSet<MetadataStatesHistoriesRecord>();
            this.Favorites = new HashSet<FavoritesRecord>();
            this.MetadataSubscriptions = new HashSet<MetadataSubscriptionsRecord>();
            this.MetadataTasks = new HashSet<MetadataTasksRecord>();
            this.ScheduleExecutionResults = new HashSet<ScheduleExecutionResultsRecord>();
            this.TagAssignments = new HashSet<TagAssignmentsRecord>();
            this.ActionTracking = new HashSet<ActionTrackingRecord>();
        }
    
        public long MetadataId { get;  set; }
        public string Uid { get;  set; }
        /// <summary>
        /// MetadataTypeId is a non-nullable long, so every item carries a type id, while
        /// EventTriggerId and StateId may be null.
        /// </summary>
        public long MetadataTypeId { get;  set; }
        public Nullable<long> EventTriggerId { get;  set; }
        public Nullable<long> StateId { get;  set; }
        public string CompositeKey { get;  set; }
        /// <summary>
        /// Non-nullable, so an unset CreationTime is DateTime.MinValue rather than null, unlike the
        /// nullable update and delete times.
        /// </summary>
        public System.DateTime CreationTime { get;  set; }
        public long CreationUserId { get;  set; }
        public Nullable<System.DateTime> UpdateTime { get;  set; }
        public Nullable<long> UpdateUserId { get;  set; }
        public Nullable<System.DateTime> DeleteTime { get;  set; }
        public Nullable<long> DeleteUserId { get;  set; }
        public Nullable<long> DeletionId { get;  set; }
    
        /// <summary>
        /// Users, Users1 and Users2 share the UsersRecord type. Which of the three user id fields
        /// each one follows is set in the mapping, not by the numbering.
        /// </summary>
        public virtual UsersRecord Users { get;  set; }
        public virtual UsersRecord Users1 { get;  set; }
        public virtual EventTriggersRecord EventTriggers { get;  set; }
        public virtual MetadataTypesRecord MetadataTypes { get;  set; }
        public virtual StatesRecord States { get;  set; }
        public virtual UsersRecord Users2 { get;  set; }
        public virtual DeletionsRecord Deletion { get;  set; }
        public virtual ICollection<ActionsHistoriesRecord> ActionsHistories { get;  set; }
        public virtual ICollection<AnalysisReportResultsRecord> AnalysisReportResults { get;  set; }
        public virtual ICollection<AssociationElementsRecord> AssociationElements { get;  set; }
        public virtual ICollection<FieldValuesRecord> FieldValues { get;  set; }
        public virtual ICollection<ImpactAnalysisRecord> ImpactAnalysis { get;  set; }
        public virtual ICollection<MetadataCommentsRecord> MetadataComments { get;  set; }
        public virtual ICollection<MetadataStatesHistoriesRecord> MetadataStatesHistories { get;  set; }
        public virtual ICollection<FavoritesRecord> Favorites { get;  set; }
        public virtual ICollection<MetadataSubscriptionsRecord> MetadataSubscriptions { get;  set; }
        public virtual ICollection<MetadataTasksRecord> MetadataTasks { get;  set; }
        public virtual ICollection<ScheduleExecutionResultsRecord> ScheduleExecutionResults { get;  set; }
        public virtual ICollection<TagAssignmentsRecord> TagAssignments { get;  set; }
        public virtual ICollection<ActionTrackingRecord> ActionTracking { get;  set; }
        #region Interface implementations
        public bool IsNew
        {
            get { return !EntityId.HasValue; }
        }
        /// <summary>
        /// This entity have a singular id key
        /// </summary>
        public long? EntityId
        {
            get { return MetadataId == default(long) ? null : (long?)MetadataId; }
        }
    #endregion
    }
}
