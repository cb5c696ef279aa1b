/*
 * Fetches a domain group record by its DomainGroupId, leaving context handling and create/update
 * operations to the generic base repository it extends.
 */
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.DAL.Base;
using CalreVik.Framework.DAL.EF6;

namespace CalreVik.DAL.Repository
{
    public class DomainGroupsRecordRepository : CreateUpdateRepositoryBase<CalreVik7Entities, DomainGroupsRecord>, IDomainGroupsRecordRepository
    {
        public DomainGroupsRecordRepository(CalreVikContextProvider contextProvider) : base(contextProvider) { }

        public DomainGroupsRecord GetById(long id)
        {
            return GetFirst(e => e.DomainGroupId == id);
        }
    }
}
