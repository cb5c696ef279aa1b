/*
 * A join row pairing one field tag definition with one data type, each held as a required id and
 * as a navigation. EntityId is null while FieldTagsDefinitionDataTypesId is 0, which makes IsNew
 * true.
 */
using CalreVik.Framework.DAL.Types;

namespace CalreVik.DAL.Model;

using System.Diagnostics;

[DebuggerDisplay("FieldTagsDefinitionDataTypesRecord Id={FieldTagsDefinitionDataTypesId}")]
public class FieldTagsDefinitionDataTypesRecord : IKeyedEntity
{
    public FieldTagsDefinitionDataTypesRecord()
    {
    }

    public long FieldTagsDefinitionDataTypesId { get; set; }
    public long FieldTagsDefinitionId { get; set; }
    public long DataTypeId { get; set; }

    public virtual DataTypesRecord DataTypes { get; set; }
    public virtual FieldTagsDefinitionsRecord FieldTagsDefinitions { get; set; }

    public bool IsNew => !EntityId.HasValue;

    public long? EntityId => FieldTagsDefinitionDataTypesId != default ? FieldTagsDefinitionDataTypesId : null;
}
