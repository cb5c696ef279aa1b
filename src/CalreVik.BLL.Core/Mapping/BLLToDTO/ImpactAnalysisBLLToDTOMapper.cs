/*
 * Converts impact analysis instances between the business entity and ImpactAnalysisDTO, renaming
 * three properties on the way. The entity's MetadataInstanceId, Description and ContentDataJson
 * appear on the DTO as MetadataId, InternalDescription and Content. The publication flag and the
 * creation, update and delete audit data are copied unchanged. Entities built by ReverseMap
 * receive the metadata instance service given to the constructor.
 */
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.Contracts.DTO.ImpactAnalysis;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.BLLToDTO
{
    public class ImpactAnalysisBLLToDTOMapper : BaseMapper<Entities.ImpactAnalysis.ImpactAnalysisInstance, ImpactAnalysisDTO>
    {
        private readonly IMetadataInstanceService _metadataInstanceService;

        public ImpactAnalysisBLLToDTOMapper(IMetadataInstanceService metadataInstanceService)
        {
            // No null check is made here, so the service is stored as given and only passed on to
            // the entities that ReverseMap creates.
            _metadataInstanceService =  metadataInstanceService;
        }

        public override ImpactAnalysisDTO Map(Entities.ImpactAnalysis.ImpactAnalysisInstance source)
        {
            var ret = new ImpactAnalysisDTO();
            this.MapToInstance(source, ret);
            return ret;
        }

        public override void MapToInstance(Entities.ImpactAnalysis.ImpactAnalysisInstance source, ImpactAnalysisDTO target)
        {
            target.Id = source.Id;
            // The property names differ between the two sides. Any property that is renamed or
            // added must be changed both here and in ReverseMapToInstance, or a round trip will
            // lose it.
            target.MetadataId = source.MetadataInstanceId;
            target.InternalDescription = source.Description;
            target.IsPublished = source.IsPublished;
            target.Content = source.ContentDataJson;
            target.CreationTime = source.CreationTime;
            target.CreationUserId = source.CreationUserId;
            target.UpdateTime = source.UpdateTime;
            target.UpdateUserId = source.UpdateUserId;
            target.DeleteTime = source.DeleteTime;
            target.DeleteUserId = source.DeleteUserId;
        }

        public override Entities.ImpactAnalysis.ImpactAnalysisInstance ReverseMap(ImpactAnalysisDTO source)
        {
            var ret = new Entities.ImpactAnalysis.ImpactAnalysisInstance(_metadataInstanceService);
            this.ReverseMapToInstance(source, ret);
            return ret;
        }

        public override void ReverseMapToInstance(ImpactAnalysisDTO source, Entities.ImpactAnalysis.ImpactAnalysisInstance target)
        {
            target.Id = source.Id;
            target.MetadataInstanceId = source.MetadataId;
            target.Description = source.InternalDescription;
            target.ContentDataJson = source.Content;
            target.IsPublished = source.IsPublished;
            target.CreationTime = source.CreationTime;
            target.CreationUserId = source.CreationUserId;
            target.UpdateTime = source.UpdateTime;
            target.UpdateUserId = source.UpdateUserId;
            target.DeleteTime = source.DeleteTime;
            target.DeleteUserId = source.DeleteUserId;
        }
    }
}
