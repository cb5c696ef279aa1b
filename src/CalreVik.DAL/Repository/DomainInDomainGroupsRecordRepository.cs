/*
 * Reads domain-in-domain-group records, either one by key or as a list filtered on the related
 * domain.
 */
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.DAL.Base;
using CalreVik.Framework.DAL.EF6;
using System.Collections.Generic;

namespace CalreVik.DAL.Repository
{
    public class DomainInDomainGroupsRecordRepository : CreateUpdateRepositoryBase<CalreVik7Entities, DomainInDomainGroupsRecord>, IDomainInDomainGroupsRecordRepository
    {
        public DomainInDomainGroupsRecordRepository(CalreVikContextProvider contextProvider) : base(contextProvider) { }

        public DomainInDomainGroupsRecord GetById(long id)
        {
            return GetFirst(e => e.DomainInDomainGroupsId == id);
        }

        /// <summary>
        /// Replaces the base GetAll: a row is kept only when its related domain has a null
        /// DeleteTime. DeleteUserId is not checked, so a row whose domain has only DeleteUserId set
        /// is still returned.
        /// </summary>
        public override IList<DomainInDomainGroupsRecord> GetAll()
        {
            return GetList(l=> (l.Domains.DeleteTime == null));
        }
    }
}
