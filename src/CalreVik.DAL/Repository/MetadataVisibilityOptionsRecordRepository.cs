/*
 * Adds a lookup by MetadataVisibilityOptionId to the shared create/update repository base for
 * MetadataVisibilityOptionsRecord rows.
 */
using LinqKit;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Criteria.Criteria;
using CalreVik.Framework.DAL.Base;
using CalreVik.Framework.DAL.EF6;


namespace CalreVik.DAL.Repository
{
    public class MetadataVisibilityOptionsRecordRepository : CreateUpdateRepositoryBase<CalreVik7Entities, MetadataVisibilityOptionsRecord>, IMetadataVisibilityOptionsRecordRepository
    {
        public MetadataVisibilityOptionsRecordRepository(CalreVikContextProvider contextProvider)
            : base(contextProvider)
        {
        }

        /// <summary>
        /// Hands a single key comparison to the base GetFirst. The nullable return type leaves room
        /// for an id with no matching row.
        /// </summary>
        public MetadataVisibilityOptionsRecord? GetById(long id)
        {
            return GetFirst(e => e.MetadataVisibilityOptionId == id);
        }
    }
}
