/*
 * Describes a schedule agent: its name, description, network address as Url and Port, login
 * credentials, and the technologies, schedules and connectors linked to it.
 */
using CalreVik.Framework.DAL.Types;
using System.Diagnostics;
using System.Collections.Generic;

namespace CalreVik.DAL.Model;

[DebuggerDisplay("ScheduleAgentsRecord Id={ScheduleAgentId}")]
public class ScheduleAgentsRecord : IKeyedEntity
{
    /// <summary>
    /// Only ScheduleTechnologies and Schedules get empty sets here; SchedulesConnector stays null
    /// until assigned, so code that adds to it must create it first.
    /// </summary>
    public ScheduleAgentsRecord()
    {
        ScheduleTechnologies = new HashSet<ScheduleTechnologiesRecord>();
        Schedules = new HashSet<SchedulesRecord>();
    }

    public long ScheduleAgentId { get; set; }

    public string InternalName { get; set; }

    public string InternalDescription { get; set; }

    public string Url { get; set; }

    public int Port { get; set; }

    public string Login { get; set; }

    public string Password { get; set; }

    public virtual ICollection<ScheduleTechnologiesRecord> ScheduleTechnologies { get; set; }

    public virtual ICollection<SchedulesRecord> Schedules { get; set; }

    public virtual ICollection<ScheduleConnectorRecord> SchedulesConnector { get; set; }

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
            // A zero key gives null, so IsNew is true for an agent not yet stored.
            return this.ScheduleAgentId == 0 ? (long?)null : this.ScheduleAgentId;
        }
    }
}
