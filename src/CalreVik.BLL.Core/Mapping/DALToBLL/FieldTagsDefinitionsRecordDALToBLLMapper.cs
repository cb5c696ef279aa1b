/*
 * Maps field tags definition rows to FieldTagsDefinition entities and back, copying name,
 * description, display order and the Enabled flag. These rows have no audit columns, so reverse
 * mapping leaves the source entity untouched.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.DAL.Model;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.DALToBLL;

public class FieldTagsDefinitionsRecordDALToBLLMapper : BaseMapper<FieldTagsDefinitionsRecord, FieldTagsDefinition>
{
    public override FieldTagsDefinition Map(FieldTagsDefinitionsRecord source)
    {
        FieldTagsDefinition instance = new FieldTagsDefinition();
        MapToInstance(source, instance);
        return instance;
    }

    public override FieldTagsDefinitionsRecord ReverseMap(FieldTagsDefinition source)
    {
        FieldTagsDefinitionsRecord instance = new FieldTagsDefinitionsRecord();
        ReverseMapToInstance(source, instance);
        return instance;
    }

    public override void MapToInstance(FieldTagsDefinitionsRecord source, FieldTagsDefinition target)
    {
        target.Id = source.FieldTagsDefinitionId;
        // Name and description are set together through SetInternalFields, and the reverse
        // direction reads them as InternalName and InternalDescription.
        target.SetInternalFields(source.InternalName, source.InternalDescription);
        target.DisplayOrder = source.DisplayOrder;
        target.Enabled = source.Enabled;
    }

    public override void ReverseMapToInstance(FieldTagsDefinition source, FieldTagsDefinitionsRecord target)
    {
        // Without an Id, the record keeps its default key.
        if (source.Id != null)
            target.FieldTagsDefinitionId = source.Id.Value;
        target.InternalName = source.InternalName;
        target.InternalDescription = source.InternalDescription;
        target.DisplayOrder = source.DisplayOrder;
        target.Enabled = source.Enabled;
    }
}
