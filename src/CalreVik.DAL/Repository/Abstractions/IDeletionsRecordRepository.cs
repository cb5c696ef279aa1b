/*
 * Repository contract for deletion records: shared read and create/update operations plus lookup
 * by id.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;

namespace CalreVik.DAL.Repository.Abstractions;

public interface IDeletionsRecordRepository : IReadDataRepository<DeletionsRecord>, ICreateUpdateDataRepository<DeletionsRecord>
{
    DeletionsRecord GetById(long id);
}
