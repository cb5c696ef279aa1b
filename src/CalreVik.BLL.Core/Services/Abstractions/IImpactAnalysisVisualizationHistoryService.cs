/*
 * Declares read, save and physical-delete operations for impact analysis visualization history,
 * plus a lookup of history entries by their impact analysis id.
 */
using CalreVik.BLL.Core.Entities.ImpactAnalysis;
using CalreVik.BLL.Core.Services.Abstractions.Common;

namespace CalreVik.BLL.Core.Services.Abstractions;

public interface IImpactAnalysisVisualizationHistoryService : IDataReadService<ImpactAnalysisVisualizationHistory>,
    IDataSaveService<ImpactAnalysisVisualizationHistory>
{
    /// <summary>
    /// allowNonExisting defaults to true.
    /// </summary>
    IList<ImpactAnalysisVisualizationHistory> GetByImpactAnalysisId(long impactAnalysisId, bool allowNonExisting = true);
    void DeletePhysical(ImpactAnalysisVisualizationHistory impactAnalysisVisualization);
    void DeleteListPhysical(IList<ImpactAnalysisVisualizationHistory> impactAnalysisVisualizations);
}
