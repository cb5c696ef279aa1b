/*
 * Lookup row for a status that a schedule execution result can have, with a name, description,
 * optional display order and the results in that status.
 */
using CalreVik.Framework.DAL.Types;
using System.Diagnostics;
using System.Collections.Generic;

namespace CalreVik.DAL.Model;

[DebuggerDisplay("ScheduleExecutionResultStatusesRecord Id={ScheduleExecutionResultStatusId}")]
public class ScheduleExecutionResultStatusesRecord : IKeyedEntity
{
    public ScheduleExecutionResultStatusesRecord()
    {
        ScheduleExecutionResults = new HashSet<ScheduleExecutionResultsRecord>();
    }

    public long ScheduleExecutionResultStatusId { get; set; }

    public string InternalName { get; set; }

    public string InternalDescription { get; set; }

    /// <summary>
    /// Nullable, so a status may have no place in the display order.
    /// </summary>
    public int? DisplayOrder { get; set; }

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
            // A zero key reads as null, so IsNew is true until an id is set.
            return this.ScheduleExecutionResultStatusId == 0 ? (long?)null : this.ScheduleExecutionResultStatusId;
        }
    }
}
