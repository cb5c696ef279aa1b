/*
 * Repository contract for event trigger records: shared read and create/update operations plus
 * lookup by id.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;

namespace CalreVik.DAL.Repository.Abstractions;

public interface IEventTriggersRecordRepository : IReadDataRepository<EventTriggersRecord>, ICreateUpdateDataRepository<EventTriggersRecord>
{
    EventTriggersRecord GetById(long id);
}
