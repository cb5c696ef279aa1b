/*
 * Provides domain record lookups by key, by internal name or by the common flag, plus a
 * non-deleted list from the base generic helper.
 */
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.DAL.Base;
using CalreVik.Framework.DAL.EF6;
using System.Collections.Generic;

namespace CalreVik.DAL.Repository
{
    public class DomainsRecordRepository : CreateUpdateRepositoryBase<CalreVik7Entities, DomainsRecord>, IDomainsRecordRepository
    {
        public DomainsRecordRepository(CalreVikContextProvider contextProvider) : base(contextProvider) { }

        public DomainsRecord GetById(long id)
        {
            return GetFirst(e => e.DomainId == id);
        }

        public IList<DomainsRecord> GetAllNonDeleted()
        {
            return GetAllNonDeleted<DomainsRecord>();
        }

        public DomainsRecord GetCommonDomain()
        {
            // The predicate is just IsCommon. If several domains carry the flag, nothing here
            // orders them to choose one.
            return GetFirst(d => d.IsCommon);
        }

        public DomainsRecord GetByInternalName(string domainName)
        {
            return GetFirst(r => r.InternalName == domainName);
        }
    }
}
