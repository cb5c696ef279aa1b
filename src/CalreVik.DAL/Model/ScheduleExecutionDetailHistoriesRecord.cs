/*
 * One log entry of a schedule execution: a message, exception text and the time it happened, tied
 * to its execution history row through ScheduleExecutionHistoryId.
 */
using CalreVik.Framework.DAL.Types;
using System;
using System.Diagnostics;

namespace CalreVik.DAL.Model;

[DebuggerDisplay("ScheduleExecutionDetails Id={ScheduleExecutionDetailHistoryId}")]
public class ScheduleExecutionDetailHistoriesRecord : IKeyedEntity
{
    public long ScheduleExecutionDetailHistoryId { get; set; }

    public long ScheduleExecutionHistoryId { get; set; }

    public string Message { get; set; }

    public string Exception { get; set; }

    /// <summary>
    /// EventTime is not nullable, so an entry whose time is never set carries DateTime.MinValue.
    /// </summary>
    public DateTime EventTime { get; set; }

    public virtual ScheduleExecutionHistoriesRecord ScheduleExecutionHistories { get; set; }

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
            return this.ScheduleExecutionDetailHistoryId == 0 ? (long?)null : this.ScheduleExecutionDetailHistoryId;
        }
    }
}
