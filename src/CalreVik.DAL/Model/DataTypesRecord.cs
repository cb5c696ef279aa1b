using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics;
using CalreVik.Framework.DAL.Types;

namespace CalreVik.DAL.Model;

/// <summary>
/// Entity class to match the table 'DataTypes'.
/// </summary>
[DebuggerDisplay("DataTypesRecord Id={DataTypeId}")]
public class DataTypesRecord : IKeyedEntity
{
    public DataTypesRecord()
    {
        // All collections start empty so that a new data type can be referenced before it is
        // saved.
        FieldTagsDefinitionDataTypes = new HashSet<FieldTagsDefinitionDataTypesRecord>();
        Fields = new HashSet<FieldsRecord>();
        SettingDefinitions = new HashSet<SettingDefinitionsRecord>();
    }

    /// <summary>
    /// Zero marks an unsaved data type for IsNew and EntityId.
    /// </summary>
    public long DataTypeId { get; set; }
    public string InternalName { get; set; }
    public string InternalDescription { get; set; }
    public int? DisplayOrder { get; set; }
    /// <summary>
    /// This flag separates internal data types from the ones users work with, and this record does
    /// not enforce anything about it.
    /// </summary>
    public bool InternalDataType { get; set; }

    public virtual ICollection<FieldTagsDefinitionDataTypesRecord> FieldTagsDefinitionDataTypes { get; set; }

    public virtual ICollection<FieldsRecord> Fields { get; set; }

    public virtual ICollection<SettingDefinitionsRecord> SettingDefinitions { get; set; }

    #region IKeyedEntity members implementation

    /// <summary>
    /// Flags if this is a new entity instance.
    /// </summary>
    public bool IsNew { get { return !EntityId.HasValue; } }

    /// <summary>
    /// Returns the unique entity id (null if new).
    /// </summary>
    public long? EntityId { get { return DataTypeId == default(long) ? null : (long?)DataTypeId; } }

    #endregion
}
