/*
 * Adds a lookup by MetadataTypeMenuId to the shared create/update repository base for
 * MetadataTypeMenusRecord rows.
 */
using LinqKit;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Criteria.Criteria;
using CalreVik.Framework.DAL.Base;
using CalreVik.Framework.DAL.EF6;


namespace CalreVik.DAL.Repository
{
    public class MetadataTypeMenusRecordRepository : CreateUpdateRepositoryBase<CalreVik7Entities, MetadataTypeMenusRecord>, IMetadataTypeMenusRecordRepository
    {
        public MetadataTypeMenusRecordRepository(CalreVikContextProvider contextProvider)
            : base(contextProvider)
        {
        }

        /// <summary>
        /// Passes only the key comparison to the base GetFirst. The nullable return type allows for
        /// an id with no row.
        /// </summary>
        public MetadataTypeMenusRecord? GetById(long id)
        {
            return GetFirst(e => e.MetadataTypeMenuId == id);
        }
    }
}
