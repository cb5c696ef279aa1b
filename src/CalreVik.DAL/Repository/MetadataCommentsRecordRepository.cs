/*
 * Reads metadata comment records, each returned with AnswersCount set from its non-deleted
 * answers, and also gives answer counts and a non-deleted list. GetById and GetByCriteria build a
 * query on their own prepared context and hand it to Selector, which runs it and copies each count
 * onto its entity before the context is disposed.
 */
using CalreVik.DAL.Criteria;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Criteria.Criteria;
using System.Linq;
using System.Linq.Expressions;
using CalreVik.Framework.DAL.Base;
using CalreVik.Framework.DAL.EF6;

namespace CalreVik.DAL.Repository
{
    public class MetadataCommentsRecordRepository : CreateUpdateRepositoryBase<CalreVik7Entities, MetadataCommentsRecord>, IMetadataCommentsRecordRepository
    {
        public MetadataCommentsRecordRepository(CalreVikContextProvider contextProvider) : base(contextProvider)
        {
        }

        public MetadataCommentsRecord GetById(long id)
        {
            using var context = GetPreparedContext();

            var query = GetQuery(context);
            query = query.Where(mc => mc.MetadataCommentId == id);

            // Selector materializes every matching row, and FirstOrDefault then gives null when no
            // comment has this id.
            return Selector(query).FirstOrDefault();
        }

        public IEnumerable<MetadataCommentsRecord> GetByCriteria(MetadataCommentsCriteria metadataCommentsCriteria, PaginationCriteria pagination)
        {
            using var context = GetPreparedContext();

            var query = GetQuery(context);
            query = query.Where(metadataCommentsCriteria.WherePredicate())
                .OrderByDescending(mcr => mcr.CreationTime);
            query = PaginateQuery(query, pagination);

            return Selector(query);
        }
        

        private IEnumerable<MetadataCommentsRecord> Selector(IQueryable<MetadataCommentsRecord> query)
        {
            TraceQuery(query);

            var metadatas = query
                .Select(mc => new
                {
                    MetadataCommentsRecord = mc,
                    AnswersCount = mc.MetadataComments1.Count(answer => answer.DeleteTime == null)
                })
                .ToList();

            foreach (var element in metadatas)
            {
                // The anonymous projection carries the count beside the entity, and it is copied
                // here so callers receive plain records.
                element.MetadataCommentsRecord.AnswersCount = element.AnswersCount;
            }

            return metadatas.Select(r => r.MetadataCommentsRecord).ToList();
        }

        public int CountAnswers(long parentId, bool notDeletedOnly = true)
        {
            MetadataCommentsCriteria criteria = new(parentId, null, notDeletedOnly);
            return Count(criteria.WherePredicate());
        }

        public IList<MetadataCommentsRecord> GetAllNonDeleted()
        {
            // A comment is left out when either DeleteUserId or DeleteTime is set.
            return GetList(c => c.DeleteUserId == null && c.DeleteTime == null);
        }
    }
}
