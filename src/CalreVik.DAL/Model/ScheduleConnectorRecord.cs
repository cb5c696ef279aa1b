/*
 * Describes a connector that ties a schedule technology to an agent, with a name, description,
 * sharing flag, creation and update stamps, and the schedules and settings that use it. EntityId
 * and IsNew treat ScheduleConnectorId 0 as not yet stored.
 */
using CalreVik.Framework.DAL.Types;
using System;
using System.Diagnostics;
using System.Collections.Generic;

namespace CalreVik.DAL.Model;

[DebuggerDisplay("ScheduleConnectorRecord Id={ScheduleConnectorId}")]
[DebuggerDisplay("ScheduleConnectorRecord Id={ScheduleConnectorId}")]
public class ScheduleConnectorRecord : IKeyedEntity
{
    /// <summary>
    /// Only ScheduleSettings gets an empty set; Schedules stays null until assigned.
    /// </summary>
    public ScheduleConnectorRecord()
    {
        ScheduleSettings = new HashSet<ScheduleSettingsRecord>();
    }

    public long ScheduleConnectorId { get; set; }

    public long ScheduleTechnologyId { get; set; }

    /// <summary>
    /// DomainIds is a single string, and this class neither parses nor checks it.
    /// </summary>
    public string DomainIds { get; set; }

    public long ScheduleAgentId { get; set; }

    public string Name { get; set; }

    public string Description { get; set; }

    public bool IsShared { get; set; }

    /// <summary>
    /// The creation and update stamps are all nullable, so a connector may carry none of them.
    /// </summary>
    public DateTime? CreationTime { get; set; }

    public long? CreationUserId { get; set; }

    public DateTime? UpdateTime { get; set; }

    public long? UpdateUserId { get; set; }

    public virtual ScheduleAgentsRecord Agent { get; set; }

    public virtual ScheduleTechnologiesRecord ScheduleTechnology { get; set; }

    public virtual ICollection<SchedulesRecord> Schedules { get; set; }

    public virtual ICollection<ScheduleSettingsRecord> ScheduleSettings { get; set; }

    public virtual UsersRecord CreationUser { get; set; }

    public virtual UsersRecord UpdateUser { get; set; }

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
            return this.ScheduleConnectorId == 0 ? (long?)null : this.ScheduleConnectorId;
        }
    }
}
