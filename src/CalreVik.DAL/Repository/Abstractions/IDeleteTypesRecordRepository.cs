/*
 * Repository contract for delete type records: shared read and create/update operations plus
 * lookups by id and name.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;

namespace CalreVik.DAL.Repository.Abstractions;

public interface IDeleteTypesRecordRepository : IReadDataRepository<DeleteTypesRecord>, ICreateUpdateDataRepository<DeleteTypesRecord>
{
    DeleteTypesRecord GetById(long id);
    DeleteTypesRecord GetByName(string name);
}
