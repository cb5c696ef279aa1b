/*
 * One outcome of a schedule run for a single item, which may be an association or a metadata
 * record through two nullable ids. It carries a status, an optional message with extra text, and
 * an approval stamp, plus navigation properties to each related record.
 */
using CalreVik.Framework.DAL.Types;
using System;
using System.Diagnostics;

namespace CalreVik.DAL.Model;

[DebuggerDisplay("ScheduleExecutionResultsRecord Id={ScheduleExecutionResultId}")]
public class ScheduleExecutionResultsRecord : IKeyedEntity
{
    public long ScheduleExecutionResultId { get; set; }

    public long? AssociationId { get; set; }

    public long? MetadataId { get; set; }

    public long ScheduleExecutionId { get; set; }

    public long ScheduleExecutionResultStatusId { get; set; }

    /// <summary>
    /// The status id is a plain long while the message id is nullable, so a result can carry no
    /// message reference.
    /// </summary>
    public long? ScheduleExecutionResultMessageId { get; set; }

    public string MessageComplement { get; set; }

    /// <summary>
    /// ApproveTime and ApproveUserId are nullable, so both stay null on a result until set.
    /// </summary>
    public DateTime? ApproveTime { get; set; }

    public long? ApproveUserId { get; set; }

    public virtual UsersRecord Users { get; set; }
    public virtual AssociationsRecord Associations { get; set; }

    public virtual MetadataRecord Metadata { get; set; }

    public virtual ScheduleExecutionHistoriesRecord ScheduleExecutionHistories { get; set; }

    public virtual ScheduleExecutionResultMessagesRecord ScheduleExecutionResultMessages { get; set; }

    public virtual ScheduleExecutionResultStatusesRecord ScheduleExecutionResultStatuses { get; set; }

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
            return this.ScheduleExecutionResultId == 0 ? (long?)null : this.ScheduleExecutionResultId;
        }
    }
}
