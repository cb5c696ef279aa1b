/*
 * Declares persistence for FieldTagsDefinitionDataType records. Reads come from the generic read
 * contract, and writes are a save or a physical delete, offered for one entity, for one id or for
 * a list.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions.Common;

namespace CalreVik.BLL.Core.Services.Abstractions;

public interface IFieldTagsDefinitionDataTypeService : IDataReadService<FieldTagsDefinitionDataType>
{
    void Save(FieldTagsDefinitionDataType fieldTagsDefinitionDataType);
    void SaveList(IList<FieldTagsDefinitionDataType> fieldTagsDefinitionDataTypes);
    void DeletePhysical(FieldTagsDefinitionDataType fieldTagsDefinitionDataType);
    void DeletePhysical(long fieldTagsDefinitionDataTypeId);
    void DeleteListPhysical(IList<FieldTagsDefinitionDataType> fieldTagsDefinitionDataTypes);
}
