/*
 * Adds a lookup by MetadataTypesWorkflowId to the shared create/update repository base for
 * MetadataTypesWorkflowsRecord rows.
 */
using LinqKit;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Criteria.Criteria;
using CalreVik.Framework.DAL.Base;
using CalreVik.Framework.DAL.EF6;


namespace CalreVik.DAL.Repository
{
    public class MetadataTypesWorkflowsRecordRepository : CreateUpdateRepositoryBase<CalreVik7Entities, MetadataTypesWorkflowsRecord>, IMetadataTypesWorkflowsRecordRepository
    {
        public MetadataTypesWorkflowsRecordRepository(CalreVikContextProvider contextProvider)
            : base(contextProvider)
        {
        }

        /// <summary>
        /// Compares the id with MetadataTypesWorkflowId only and hands that predicate to the base
        /// GetFirst. The nullable result allows for a missing row.
        /// </summary>
        public MetadataTypesWorkflowsRecord? GetById(long id)
        {
            return GetFirst(e => e.MetadataTypesWorkflowId == id);
        }
    }
}
