/*
 * Describes one schedule: its owner, trigger, optional technology, connector, domain and agent,
 * alias, description, priority, pause flag and delete stamp, with the run histories and settings
 * that belong to it. The constructor creates both collections empty. EntityId and IsNew treat
 * ScheduleId 0 as not stored.
 */
using CalreVik.Framework.DAL.Types;
using System;
using System.Diagnostics;
using System.Collections.Generic;

namespace CalreVik.DAL.Model;

[DebuggerDisplay("Schedules Id={ScheduleId}")]
public class SchedulesRecord : IKeyedEntity
{
    public SchedulesRecord()
    {
        ScheduleExecutionHistories = new HashSet<ScheduleExecutionHistoriesRecord>();
        ScheduleSettings = new HashSet<ScheduleSettingsRecord>();
    }

    public long ScheduleId { get; set; }

    public long UserId { get; set; }

    /// <summary>
    /// The technology, connector, domain and agent ids are nullable, while UserId and
    /// ScheduleTriggerId are plain longs that default to 0 on a new instance.
    /// </summary>
    public long? ScheduleTechnologyId { get; set; }

    public long? ScheduleConnectorId { get; set; }

    public long ScheduleTriggerId { get; set; }

    public long? DomainId { get; set; }

    public string Alias { get; set; }

    public string Description { get; set; }

    public long? ScheduleAgentId { get; set; }

    public int Priority { get; set; }

    public bool IsPaused { get; set; }

    /// <summary>
    /// DeleteTime and DeleteUserId are nullable and start null; this class does not filter out
    /// deleted schedules.
    /// </summary>
    public DateTime? DeleteTime { get; set; }

    public long? DeleteUserId { get; set; }

    public virtual DomainsRecord Domains { get; set; }

    public virtual ScheduleAgentsRecord ScheduleAgents { get; set; }

    public virtual ScheduleTechnologiesRecord ScheduleTechnologies { get; set; }

    public virtual ScheduleTriggersRecord ScheduleTriggers { get; set; }

    public virtual ScheduleConnectorRecord ScheduleConnector { get; set; }

    public virtual UsersRecord Users { get; set; }

    public virtual ICollection<ScheduleExecutionHistoriesRecord> ScheduleExecutionHistories { get; set; }

    public virtual ICollection<ScheduleSettingsRecord> ScheduleSettings { get; set; }

    public virtual UsersRecord DeleteUser { get; set; }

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
            return this.ScheduleId == 0 ? (long?)null : this.ScheduleId;
        }
    }
}
