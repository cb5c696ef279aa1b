/*
 * Lookup row for a schedule frequency, with a name, description, optional display order and the
 * triggers that use it.
 */
using CalreVik.Framework.DAL.Types;
using System.Diagnostics;
using System.Collections.Generic;

namespace CalreVik.DAL.Model;

[DebuggerDisplay("ScheduleFrequenciesRecord Id={ScheduleFrequencyId}")]
public class ScheduleFrequenciesRecord : IKeyedEntity
{
    /// <summary>
    /// Starts the triggers set empty, so it can be added to without a null check.
    /// </summary>
    public ScheduleFrequenciesRecord()
    {
        ScheduleTriggers = new HashSet<ScheduleTriggersRecord>();
    }

    public long ScheduleFrequencyId { get; set; }

    public string InternalName { get; set; }

    public string InternalDescription { get; set; }

    public int? DisplayOrder { get; set; }

    public virtual ICollection<ScheduleTriggersRecord> ScheduleTriggers { get; set; }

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
            // A zero key reads as null, which marks a new row.
            return this.ScheduleFrequencyId == 0 ? (long?)null : this.ScheduleFrequencyId;
        }
    }
}
