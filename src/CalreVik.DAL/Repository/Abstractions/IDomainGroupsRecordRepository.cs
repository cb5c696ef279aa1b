/*
 * Repository contract for domain group records: shared read and create/update operations plus
 * lookup by id.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;

namespace CalreVik.DAL.Repository.Abstractions;

public interface IDomainGroupsRecordRepository : IReadDataRepository<DomainGroupsRecord>, ICreateUpdateDataRepository<DomainGroupsRecord>
{
    DomainGroupsRecord GetById(long id);
}
