/*
 * Converts records of when and by whom an impact analysis was viewed, between the
 * ImpactAnalysisVisualizationHistory entity and its DTO. The entity's ImpactAnalysisInstanceId
 * appears on the DTO as ImpactAnalysisId, and the reverse method maps it back. ReverseMap builds
 * each entity with the impact analysis service that the constructor received.
 */
using CalreVik.BLL.Core.Entities.ImpactAnalysis;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.Contracts.DTO.ImpactAnalysis;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.BLLToDTO
{
    public class ImpactAnalysisVisualizationHistoryBLLToDTOMapper : BaseMapper<ImpactAnalysisVisualizationHistory, ImpactAnalysisVisualizationHistoriesDTO>
    {
        private readonly IImpactAnalysisService _impactAnalysisService;

        public ImpactAnalysisVisualizationHistoryBLLToDTOMapper(IImpactAnalysisService impactAnalysisService)
        {
            // Stored without a null check and used only when ReverseMap constructs a new history
            // entity.
            _impactAnalysisService = impactAnalysisService;
        }

        public override ImpactAnalysisVisualizationHistoriesDTO Map(ImpactAnalysisVisualizationHistory source)
        {
            var ret = new ImpactAnalysisVisualizationHistoriesDTO();
            this.MapToInstance(source, ret);
            return ret;
        }

        public override void MapToInstance(ImpactAnalysisVisualizationHistory source, ImpactAnalysisVisualizationHistoriesDTO target)
        {
            target.Id = source.Id;
            // This is the only renamed property; the other three have the same name on both sides,
            // so a round trip returns the same four values.
            target.ImpactAnalysisId = source.ImpactAnalysisInstanceId;
            target.VisualizationTime = source.VisualizationTime;
            target.VisualizationUserId = source.VisualizationUserId;
        }

        public override ImpactAnalysisVisualizationHistory ReverseMap(ImpactAnalysisVisualizationHistoriesDTO source)
        {
            var ret = new ImpactAnalysisVisualizationHistory(_impactAnalysisService);
            this.ReverseMapToInstance(source, ret);
            return ret;
        }

        public override void ReverseMapToInstance(ImpactAnalysisVisualizationHistoriesDTO source, ImpactAnalysisVisualizationHistory target)
        {
            target.Id = source.Id;
            target.ImpactAnalysisInstanceId = source.ImpactAnalysisId;
            target.VisualizationTime = source.VisualizationTime;
            target.VisualizationUserId = source.VisualizationUserId;
        }
    }
}
