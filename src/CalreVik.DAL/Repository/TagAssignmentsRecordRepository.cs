/*
 * Repository for tag assignments: lookups by key, non-deleted rows with or without their tag, and
 * rows matching a criteria object. Both custom queries build an untracked query on a prepared
 * context, trace it and list it.
 */
using CalreVik.DAL.Criteria;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.DAL.EF6;
using Microsoft.EntityFrameworkCore;

namespace CalreVik.DAL.Repository;

/// <summary>
/// TagAssignmentsRecord EF repository.
/// </summary>
public class TagAssignmentsRecordRepository(CalreVikContextProvider contextProvider)
    : CreateUpdateRepositoryBase<CalreVik7Entities, TagAssignmentsRecord>(contextProvider),
        ITagAssignmentsRecordRepository
{
    public TagAssignmentsRecord GetById(long id) => GetFirst(e => e.TagAssignmentId == id);

    public IList<TagAssignmentsRecord> GetAllNonDeleted() => base.GetAllNonDeleted<TagAssignmentsRecord>();

    public IList<TagAssignmentsRecord> GetAllNonDeletedIncludingTag()
    {
        // The context is disposed on return, so the query is listed with ToList before that
        // happens.
        using var context = GetPreparedContext();
        var query = GetQuery(context).AsNoTracking()
            .Where(e => e.DeleteTime == null && e.DeleteUserId == null)
            .Include(e => e.Tags);
        TraceQuery(query);
        return query.ToList();
    }

    public IList<TagAssignmentsRecord> GetAllForCriteria(TagAssignmentCriteria tagCriteria)
    {
        using var context = GetPreparedContext();
        // Only the criteria's predicate filters here; no deletion condition is added.
        var query = GetQuery(context).AsNoTracking().Where(tagCriteria.WherePredicate());
        TraceQuery(query);
        return query.ToList();
    }
}
