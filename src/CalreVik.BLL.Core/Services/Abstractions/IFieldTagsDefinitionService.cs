/*
 * Declares the service for field tag definitions. It combines the parameter-element, generic read
 * and find-existing contracts with cache clearing, saving and physical deletion by entity, by id
 * or in bulk.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions.Common;

namespace CalreVik.BLL.Core.Services.Abstractions;

public interface IFieldTagsDefinitionService : IParameterElementService<FieldTagsDefinition>, IDataReadService<FieldTagsDefinition>, IFindExisting
{
    void ClearCache();
    void Save(FieldTagsDefinition fieldTagsDefinition);
    void SaveList(IList<FieldTagsDefinition> fieldTagsDefinitions);
    void DeletePhysical(FieldTagsDefinition fieldTagsDefinition);
    void DeletePhysical(long fieldTagsDefinitionId);
    void DeleteListPhysical(IList<FieldTagsDefinition> fieldTagsDefinitions);
    /// <summary>
    /// Filters definitions by a data type id.
    /// </summary>
    IEnumerable<FieldTagsDefinition> GetByDataType(long dataTypeId);
}
