/*
 * Repository contract for data type records: shared read and create/update operations plus lookups
 * by id and name.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;

namespace CalreVik.DAL.Repository.Abstractions;

public interface IDataTypesRecordRepository : IReadDataRepository<DataTypesRecord>, ICreateUpdateDataRepository<DataTypesRecord>
{
    DataTypesRecord GetById(long id);
    DataTypesRecord GetByName(string name);
}
