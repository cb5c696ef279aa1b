/*
 * Lookup row for a message used by schedule execution results, with a name, description and the
 * set of results that point to it.
 */
using CalreVik.Framework.DAL.Types;
using System.Diagnostics;
using System.Collections.Generic;

namespace CalreVik.DAL.Model;

[DebuggerDisplay("ScheduleExecutionResultMessagesRecord Id={ScheduleExecutionResultMessageId}")]
public class ScheduleExecutionResultMessagesRecord : IKeyedEntity
{
    /// <summary>
    /// Starts the results set empty, so it can be added to without a null check.
    /// </summary>
    public ScheduleExecutionResultMessagesRecord()
    {
        ScheduleExecutionResults = new HashSet<ScheduleExecutionResultsRecord>();
    }

    public long ScheduleExecutionResultMessageId { get; set; }

    public string InternalName { get; set; }

    public string InternalDescription { get; set; }

    public virtual ICollection<ScheduleExecutionResultsRecord> ScheduleExecutionResults { get; set; }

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
            // Key 0 yields null and IsNew true.
            return this.ScheduleExecutionResultMessageId == 0 ? (long?)null : this.ScheduleExecutionResultMessageId;
        }
    }
}
