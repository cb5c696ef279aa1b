/*
 * Reads workflow state history rows through the shared create/update repository base. It adds a
 * lookup by key and a query that returns the newest history row for each metadata or association
 * id in a given list. The chosen TargetWorkflowEnum decides which of the two id columns is used
 * for both filtering and grouping.
 */
using System.Linq.Expressions;
using LinqKit;
using CalreVik.Contracts.Constants.Workflows;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Criteria.Criteria;
using CalreVik.Framework.DAL.Base;
using CalreVik.Framework.DAL.EF6;


namespace CalreVik.DAL.Repository
{
    public class MetadataStatesHistoriesRecordRepository : CreateUpdateRepositoryBase<CalreVik7Entities, MetadataStatesHistoriesRecord>, IMetadataStatesHistoriesRecordRepository
    {
        public MetadataStatesHistoriesRecordRepository(CalreVikContextProvider contextProvider)
            : base(contextProvider)
        {
        }

        public MetadataStatesHistoriesRecord? GetById(long id)
        {
            return GetFirst(e => e.MetadataStatesHistoryId == id);
        }

        public List<MetadataStatesHistoriesRecord> GetLastForEntityIds(List<long> workflowApplicableIds, TargetWorkflowEnum targetWorkflowEnum)
        {
            Expression<Func<MetadataStatesHistoriesRecord, long>> groupKeySelectorRepository = r => targetWorkflowEnum == TargetWorkflowEnum.Metadata ? r.MetadataId!.Value : r.AssociationId!.Value;
            using (var context = GetPreparedContext())
            {
                // Reuses the key selector's body and its own parameter, so the filter tests the
                // same id that the rows are grouped by. A new parameter here would leave the body
                // pointing at an unbound one.
                var containsPredicate = Expression.Lambda<Func<MetadataStatesHistoriesRecord, bool>>(
                    Expression.Call(Expression.Constant(workflowApplicableIds), typeof(List<long>).GetMethod("Contains", new[] { typeof(long) })!, groupKeySelectorRepository.Body),
                    groupKeySelectorRepository.Parameters);
                // For ids [5, 9], each group holds the rows of one id and yields the row with the
                // latest CreationTime. An id with no history adds no entry, and an empty id list
                // gives an empty result.
                var dbSetQuery = context.MetadataStatesHistories.Where(containsPredicate).GroupBy(groupKeySelectorRepository).Select(g => g.OrderByDescending(x => x.CreationTime).FirstOrDefault()!).AsQueryable();
                TraceQuery(dbSetQuery);
                return dbSetQuery.ToList();
            }
        }
    }
}
