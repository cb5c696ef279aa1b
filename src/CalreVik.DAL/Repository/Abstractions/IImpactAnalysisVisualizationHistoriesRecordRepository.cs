/*
 * Repository contract for impact analysis visualization history records: shared read and
 * create/update operations plus lookup by long id.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;

namespace CalreVik.DAL.Repository.Abstractions;

public interface IImpactAnalysisVisualizationHistoriesRecordRepository : IReadDataRepository<ImpactAnalysisVisualizationHistoriesRecord>, ICreateUpdateDataRepository<ImpactAnalysisVisualizationHistoriesRecord>
{
    ImpactAnalysisVisualizationHistoriesRecord GetById(long id);
}
