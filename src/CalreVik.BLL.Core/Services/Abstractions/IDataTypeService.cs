/*
 * Data type management through the shared read, parameter-element and find-existing contracts,
 * with cache clearing, save and physical delete in single or list form, and an ordered listing of
 * data types for fields.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using System.Collections.Generic;

namespace CalreVik.BLL.Core.Services.Abstractions
{
    public interface IDataTypeService : IParameterElementService<DataType>, IDataReadService<DataType>, IFindExisting
    {
        void ClearCache();

        void Save(DataType dataType);
        void SaveList(IList<DataType> dataTypes);
        void DeletePhysical(DataType dataType);
        void DeletePhysical(long dataTypeId);
        void DeleteListPhysical(IList<DataType> dataTypes);
        IEnumerable<DataType> GetAllForFieldsOrdered();
    }
}
