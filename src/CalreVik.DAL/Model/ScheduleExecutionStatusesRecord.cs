/*
 * Lookup row for the status of a schedule execution, with a name, description, optional display
 * order and the execution histories in that status.
 */
using CalreVik.Framework.DAL.Types;
using System.Diagnostics;
using System.Collections.Generic;

namespace CalreVik.DAL.Model;

[DebuggerDisplay("ScheduleExecutionStatuses Id={ScheduleExecutionStatusId}")]
public class ScheduleExecutionStatusesRecord : IKeyedEntity
{
    /// <summary>
    /// Starts the histories set empty, so runs can be added without a null check.
    /// </summary>
    public ScheduleExecutionStatusesRecord()
    {
        ScheduleExecutionHistories = new HashSet<ScheduleExecutionHistoriesRecord>();
    }

    public long ScheduleExecutionStatusId { get; set; }

    public string InternalName { get; set; }

    public string InternalDescription { get; set; }

    public int? DisplayOrder { get; set; }

    public virtual ICollection<ScheduleExecutionHistoriesRecord> ScheduleExecutionHistories { get; set; }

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
            // Key 0 gives null, and so IsNew is true.
            return this.ScheduleExecutionStatusId == 0 ? (long?)null : this.ScheduleExecutionStatusId;
        }
    }
}
