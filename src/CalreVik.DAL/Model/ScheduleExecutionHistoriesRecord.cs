/*
 * Records one run of a schedule: who ran it, start and end times, status, and nullable counters of
 * metadata and association rows in error, warning, add, update and delete, with their totals. Its
 * child collections hold field values, detail log entries, per-item results and deletions, and the
 * constructor creates all of them empty. EntityId and IsNew treat ScheduleExecutionHistoryId 0 as
 * not stored.
 */
using CalreVik.Framework.DAL.Types;
using System;
using System.Diagnostics;
using System.Collections.Generic;

namespace CalreVik.DAL.Model;

[DebuggerDisplay("ScheduleExecutions Id={ScheduleExecutionHistoryId}")]
public class ScheduleExecutionHistoriesRecord : IKeyedEntity
{
    public ScheduleExecutionHistoriesRecord()
    {
        FieldValues = new HashSet<FieldValuesRecord>();
        ScheduleExecutionDetailHistories = new HashSet<ScheduleExecutionDetailHistoriesRecord>();
        ScheduleExecutionResults = new HashSet<ScheduleExecutionResultsRecord>();
        // Deletions is a List, unlike the other collections, which are HashSets, so the same
        // instance can be added twice and insertion order is kept.
        Deletions = new List<DeletionsRecord>();
    }

    public long ScheduleExecutionHistoryId { get; set; }

    public long? UserId { get; set; }

    /// <summary>
    /// UserId and ScheduleId are nullable, so a run may be recorded without a user or a schedule.
    /// </summary>
    public long? ScheduleId { get; set; }

    public DateTime? StartTime { get; set; }

    public DateTime? EndTime { get; set; }

    public long ScheduleExecutionStatusId { get; set; }

    public int? FinalStatus { get; set; }

    public Guid? ConnectivityFollowUpProcessingId { get; set; }

    public int? MetadataInError { get; set; }

    public int? MetadataInWarning { get; set; }

    public int? MetadataInAdd { get; set; }

    public int? MetadataInUpdate { get; set; }

    public int? MetadataInDelete { get; set; }

    /// <summary>
    /// The Total counters are stored values; this class does not sum the other counters into them.
    /// </summary>
    public int? MetadataInTotal { get; set; }

    public int? AssociationInError { get; set; }

    public int? AssociationInWarning { get; set; }

    public int? AssociationInAdd { get; set; }

    public int? AssociationInUpdate { get; set; }

    public int? AssociationInDelete { get; set; }

    public int? AssociationInTotal { get; set; }

    public int? GeneralError { get; set; }

    public int? GeneralWarning { get; set; }

    public virtual SchedulesRecord Schedules { get; set; }

    public virtual ScheduleExecutionStatusesRecord ScheduleExecutionStatuses { get; set; }

    public virtual UsersRecord Users { get; set; }

    public virtual ICollection<FieldValuesRecord> FieldValues { get; set; }

    public virtual ICollection<ScheduleExecutionDetailHistoriesRecord> ScheduleExecutionDetailHistories { get; set; }

    public virtual ICollection<ScheduleExecutionResultsRecord> ScheduleExecutionResults { get; set; }
    public virtual ICollection<DeletionsRecord> Deletions { get; set; }
    public bool IsNew
    {
        get
        {
            return !EntityId.HasValue;
        }
    }

    public long? EntityId
    {
        get
        {
            return this.ScheduleExecutionHistoryId == 0 ? (long?)null : this.ScheduleExecutionHistoryId;
        }
    }
}
