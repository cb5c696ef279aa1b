/*
 * Repository contract for domain records: shared read and create/update operations, lookups by id
 * and internal name, a non-deleted list, and a parameterless common-domain getter.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;
using System.Collections.Generic;

namespace CalreVik.DAL.Repository.Abstractions;

public interface IDomainsRecordRepository : IReadDataRepository<DomainsRecord>, ICreateUpdateDataRepository<DomainsRecord>
{
    DomainsRecord GetById(long id);

    IList<DomainsRecord> GetAllNonDeleted();

    DomainsRecord GetCommonDomain();

    DomainsRecord GetByInternalName(string domainName);
}
