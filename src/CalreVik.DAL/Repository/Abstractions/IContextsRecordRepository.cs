/*
 * Repository contract for context records: shared read and create/update operations plus lookups
 * by id and name.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;

namespace CalreVik.DAL.Repository.Abstractions;

public interface IContextsRecordRepository : IReadDataRepository<ContextsRecord>, ICreateUpdateDataRepository<ContextsRecord>
{
    ContextsRecord GetById(long id);
    ContextsRecord GetByName(string name);
}
