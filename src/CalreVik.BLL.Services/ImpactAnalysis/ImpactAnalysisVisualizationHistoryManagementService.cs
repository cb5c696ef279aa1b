/*
 * Records when a user opened an impact analysis, and lists those records for an instance. Both
 * methods catch every exception, log it and return null. Callers therefore get null for bad input,
 * a deleted instance or a storage failure rather than an exception.
 */
using CalreVik.BLL.Core.Entities.ImpactAnalysis;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.Framework.Extensions;
using NLog;

namespace CalreVik.BLL.Services.ImpactAnalysis
{
    public class ImpactAnalysisVisualizationHistoryManagementService : IImpactAnalysisVisualizationHistoryManagementService
    {
        private readonly IImpactAnalysisService _impactAnalysisService;
        private readonly IImpactAnalysisVisualizationHistoryService _impactAnalysisVisualizationHistoryService;



        /// <summary>
        ///     Logger
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();



        public ImpactAnalysisVisualizationHistoryManagementService(IImpactAnalysisService impactAnalysisService,
                                                                   IImpactAnalysisVisualizationHistoryService impactAnalysisVisualizationHistoryService)
        {
            _impactAnalysisService = impactAnalysisService;
            _impactAnalysisVisualizationHistoryService = impactAnalysisVisualizationHistoryService;
        }


        public ImpactAnalysisVisualizationHistory AddTrackingVisualization(long? impactAnalysisId, long userId)
        {
            try
            {
                // The exception for a missing id is caught by the handler below, so the caller
                // sees null and a logged error instead.
                if (impactAnalysisId == null)
                {
                    throw new ArgumentNullException(nameof(impactAnalysisId));
                }
                var impactAnalysisVisualizationHistory = new ImpactAnalysisVisualizationHistory(_impactAnalysisService);
                impactAnalysisVisualizationHistory.ImpactAnalysisInstanceId = impactAnalysisId;
                // Stored in UTC, not local time.
                impactAnalysisVisualizationHistory.VisualizationTime = DateTime.UtcNow;
                impactAnalysisVisualizationHistory.VisualizationUserId = userId;
                _impactAnalysisVisualizationHistoryService.Save(impactAnalysisVisualizationHistory);
                return impactAnalysisVisualizationHistory;
            }
            catch (Exception e)
            {
                Logger.Error(e, "Error occurred while saving the tracking of impact analysis visualization");
                return null;
            }
        }



        public List<ImpactAnalysisVisualizationHistory> GetAllVisualizationsForImpactAnalysis(ImpactAnalysisInstance impactAnalysisInstance)
        {
            try
            {
                // A deleted instance yields null with a warning rather than an empty list, so the
                // return value alone does not tell it apart from an error.
                if (impactAnalysisInstance.IsDeleted)
                {
                    Logger.Warn($"Trying to get visualization for a deleted impact analysis instance - Id : {impactAnalysisInstance.Id.GetValueOrThrow("Unable to resolve current impact analysis instance")}");
                    return null;
                }
                // If GetValueOrThrow throws for a missing Id, the handler below logs it and
                // returns null.
                return _impactAnalysisVisualizationHistoryService.GetByImpactAnalysisId(impactAnalysisInstance.Id.GetValueOrThrow("Unable to resolve current impact analysis instance")).ToList();
            }
            catch (Exception e)
            {
                Logger.Error(e, "Error occurred while getting all visualuzations for an impact analysis");
                return null;
            }
        }
    }
}
