using CalreVik.DAL.Criteria;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.DAL.EF6;
using Microsoft.EntityFrameworkCore;

namespace CalreVik.DAL.Repository;

/// <summary>
/// ImpactAnalysisRecord EF repository.
/// </summary>
public class ImpactAnalysisRecordRepository(CalreVikContextProvider contextProvider)
    : CreateUpdateRepositoryBase<CalreVik7Entities, ImpactAnalysisRecord>(contextProvider),
        IImpactAnalysisRecordRepository
{
    /// <summary>
    /// Get ImpactAnalysisRecord by Id or null if it not exists.
    /// </summary>
    /// <param name="id">Key value.</param>
    /// <returns>ImpactAnalysisRecord or null if it not exists.</returns>
    public ImpactAnalysisRecord GetById(long id) =>
        GetFirst(e => e.ImpactAnalysisId == id);

    /// <summary>
    /// Get all ImpactAnalysis List.
    /// </summary>
    /// <returns>ImpactAnalysisRecord List.</returns>
    public IList<ImpactAnalysisRecord> GetAllNonDeleted() => base.GetAllNonDeleted<ImpactAnalysisRecord>();
    
    /// <summary>
    /// Gets all non deleted Impact analysis records from the DB.
    /// </summary>
    /// <param name="impactAnalysisCriteria">Impact analysis criteria.</param>
    /// <returns>Impact analysis records.</returns>
    public IList<ImpactAnalysisRecord> GetNonDeletedByCriteria(ImpactAnalysisCriteria impactAnalysisCriteria)
    {
        // The context lives only for this method, so the list must be materialised before
        // returning.
        using var dbContext = GetPreparedContext();
        // The criteria predicate is applied on top of the base query. No tracking is used because
        // the records are only read here and the context is disposed when the method returns.
        var query = GetQuery(dbContext, true).AsNoTracking().Where(impactAnalysisCriteria.WherePredicate());

        TraceQuery(query);
        return query.ToList();
    }
}
