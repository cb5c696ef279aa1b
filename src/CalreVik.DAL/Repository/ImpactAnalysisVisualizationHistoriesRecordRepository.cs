/*
 * Repository for impact analysis visualization history records, with a single lookup by key.
 */
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.DAL.EF6;

namespace CalreVik.DAL.Repository;

/// <summary>
/// ImpactAnalysisVisualizationHistoriesRecord EF repository.
/// </summary>
public class ImpactAnalysisVisualizationHistoriesRecordRepository(CalreVikContextProvider contextProvider)
    : CreateUpdateRepositoryBase<CalreVik7Entities, ImpactAnalysisVisualizationHistoriesRecord>(contextProvider),
        IImpactAnalysisVisualizationHistoriesRecordRepository
{
    /// <summary>
    /// The key column of this record is VisualizationId, so the id argument is matched against it.
    /// </summary>
    public ImpactAnalysisVisualizationHistoriesRecord GetById(long id) => GetFirst(e => e.VisualizationId == id);
}
