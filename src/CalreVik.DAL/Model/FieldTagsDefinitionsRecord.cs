/*
 * Defines a field tag with a name, a description, an optional display order and an Enabled flag.
 * It lists the data types it applies to through FieldTagsDefinitionDataTypesRecord join rows.
 */
using CalreVik.Framework.DAL.Types;

namespace CalreVik.DAL.Model;

using System;
using System.Diagnostics;
using System.Collections.Generic;

[DebuggerDisplay("FieldTagsDefinitionsRecord Id={FieldTagsDefinitionId}")]
public class FieldTagsDefinitionsRecord : IKeyedEntity
{
    /// <summary>
    /// The join collection starts as an empty HashSet so a new definition can take data types
    /// before it is saved.
    /// </summary>
    public FieldTagsDefinitionsRecord()
    {
        this.FieldTagsDefinitionDataTypes = new HashSet<FieldTagsDefinitionDataTypesRecord>();
    }

    public long FieldTagsDefinitionId { get; set; }
    public string InternalName { get; set; }
    public string InternalDescription { get; set; }
    public Nullable<int> DisplayOrder { get; set; }
    public bool Enabled { get; set; }

    public virtual ICollection<FieldTagsDefinitionDataTypesRecord> FieldTagsDefinitionDataTypes { get; set; }

    public bool IsNew => !EntityId.HasValue;

    public long? EntityId => FieldTagsDefinitionId != default ? FieldTagsDefinitionId : null;
}
