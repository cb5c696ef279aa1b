/*
 * Repository contract for records placing a domain in a domain group: shared read and
 * create/update operations plus lookup by id.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;

namespace CalreVik.DAL.Repository.Abstractions;

public interface IDomainInDomainGroupsRecordRepository : IReadDataRepository<DomainInDomainGroupsRecord>, ICreateUpdateDataRepository<DomainInDomainGroupsRecord>
{
    DomainInDomainGroupsRecord GetById(long id);
}
