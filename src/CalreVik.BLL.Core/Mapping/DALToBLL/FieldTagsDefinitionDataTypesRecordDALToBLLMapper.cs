/*
 * Maps the link rows between a field tags definition and a data type to
 * FieldTagsDefinitionDataType entities and back, copying three ids in each direction.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.DAL.Model;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.DALToBLL;

public class FieldTagsDefinitionDataTypesRecordDALToBLLMapper : BaseMapper<FieldTagsDefinitionDataTypesRecord, FieldTagsDefinitionDataType>
{
    public override FieldTagsDefinitionDataType Map(FieldTagsDefinitionDataTypesRecord source)
    {
        // The entity takes no constructor services, so Map needs no dependencies.
        FieldTagsDefinitionDataType instance = new FieldTagsDefinitionDataType();
        MapToInstance(source, instance);
        return instance;
    }

    public override FieldTagsDefinitionDataTypesRecord ReverseMap(FieldTagsDefinitionDataType source)
    {
        FieldTagsDefinitionDataTypesRecord instance = new FieldTagsDefinitionDataTypesRecord();
        ReverseMapToInstance(source, instance);
        return instance;
    }

    public override void MapToInstance(FieldTagsDefinitionDataTypesRecord source, FieldTagsDefinitionDataType target)
    {
        target.Id = source.FieldTagsDefinitionDataTypesId;
        target.FieldTagsDefinitionId = source.FieldTagsDefinitionId;
        target.DataTypeId = source.DataTypeId;
    }

    public override void ReverseMapToInstance(FieldTagsDefinitionDataType source, FieldTagsDefinitionDataTypesRecord target)
    {
        // The link's own Id may be missing for a row that has not been stored yet. Both foreign
        // keys, however, are unwrapped through GetValueOrThrow and must be present.
        if (source.Id != null)
            target.FieldTagsDefinitionDataTypesId = source.Id.Value;
        target.FieldTagsDefinitionId = source.FieldTagsDefinitionId.GetValueOrThrow("Unable to resolve state id");
        target.DataTypeId = source.DataTypeId.GetValueOrThrow("Unable to resolve state id");
    }
}
