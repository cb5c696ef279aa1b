/*
 * Repository contract for action history records: the shared read and create/update operations
 * plus a lookup by long id.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;

namespace CalreVik.DAL.Repository.Abstractions;

public interface IActionsHistoriesRecordRepository : IReadDataRepository<ActionsHistoriesRecord>, ICreateUpdateDataRepository<ActionsHistoriesRecord>
{
    ActionsHistoriesRecord GetById(long id);
}
