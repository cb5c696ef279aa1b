/*
 * Records a visualization for a nullable impact analysis id and a user id, and lists the recorded
 * visualizations of an ImpactAnalysisInstance as a List.
 */
using CalreVik.BLL.Core.Entities.ImpactAnalysis;
using System.Collections.Generic;

namespace CalreVik.BLL.Services.ImpactAnalysis
{
    public interface IImpactAnalysisVisualizationHistoryManagementService
    {
        ImpactAnalysisVisualizationHistory AddTrackingVisualization(long? impactAnalysisId, long userId);
        List<ImpactAnalysisVisualizationHistory> GetAllVisualizationsForImpactAnalysis(ImpactAnalysisInstance impactAnalysisInstance);
    }
}
