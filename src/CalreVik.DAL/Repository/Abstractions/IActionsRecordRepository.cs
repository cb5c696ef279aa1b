/*
 * Repository contract for action records: shared read and create/update operations plus lookup by
 * id.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;

namespace CalreVik.DAL.Repository.Abstractions;

public interface IActionsRecordRepository : IReadDataRepository<ActionsRecord>, ICreateUpdateDataRepository<ActionsRecord>
{
    ActionsRecord GetById(long id);
}
