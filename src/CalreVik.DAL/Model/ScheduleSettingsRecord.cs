/*
 * Stores one setting value for a schedule or for a connector, through two nullable ids, against
 * the setting definition it fills in, with a creation time.
 */
using CalreVik.Framework.DAL.Types;
using System;
using System.Diagnostics;

namespace CalreVik.DAL.Model;

[DebuggerDisplay("ScheduleSettings Id={ScheduleSettingId}")]
public class ScheduleSettingsRecord : IKeyedEntity
{
    public long ScheduleSettingId { get; set; }

    public long SettingDefinitionId { get; set; }

    public long? ScheduleId { get; set; }

    public long? ScheduleConnectorId { get; set; }

    /// <summary>
    /// SettingValue is a plain string; this class does not convert or check it.
    /// </summary>
    public string SettingValue { get; set; }

    /// <summary>
    /// CreationTime is not nullable, so one that is never set is DateTime.MinValue.
    /// </summary>
    public DateTime CreationTime { get; set; }

    public virtual SchedulesRecord Schedules { get; set; }

    public virtual ScheduleConnectorRecord Connector { get; set; }

    public virtual SettingDefinitionsRecord SettingDefinitions { get; set; }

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
            return this.ScheduleSettingId == 0 ? (long?)null : this.ScheduleSettingId;
        }
    }
}
