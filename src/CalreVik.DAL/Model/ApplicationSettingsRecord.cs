using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics;
using CalreVik.Framework.DAL.Types;

namespace CalreVik.DAL.Model;

/// <summary>
/// Entity class to match the table 'ApplicationSettings'.
/// </summary>
[DebuggerDisplay("ApplicationSettingsRecord Id={ApplicationSettingId}")]
public class ApplicationSettingsRecord : IKeyedEntity
{
    /// <summary>
    /// Zero marks an unsaved setting for IsNew and EntityId.
    /// </summary>
    public long ApplicationSettingId { get; set; }
    public long SettingDefinitionId { get; set; }
    /// <summary>
    /// The value is stored as a string, and how it is read depends on the linked setting
    /// definition.
    /// </summary>
    public string SettingValue { get; set; }
    public DateTime CreationTime { get; set; }

    public virtual SettingDefinitionsRecord? SettingDefinitions { get; set; }

    #region IKeyedEntity members implementation

    /// <summary>
    /// Flags if this is a new entity instance.
    /// </summary>
    public bool IsNew { get { return !EntityId.HasValue; } }

    /// <summary>
    /// Returns the unique entity id (null if new).
    /// </summary>
    public long? EntityId { get { return ApplicationSettingId == default(long) ? null : (long?)ApplicationSettingId; } }

    #endregion
}
