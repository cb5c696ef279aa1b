/*
 * Converts between the StatesMetadataVisibilityOption entity and its DTO by copying Id, StateId
 * and MetadataVisibilityOptionId in both directions. The IMetadataVisibilityOptionService from the
 * constructor is only passed to the StatesMetadataVisibilityOption constructor in ReverseMap.
 * Every entity built here shares that service instance, while DTOs need nothing injected.
 */
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.BLL.Core.Services.Abstractions.Workflows;
using CalreVik.Contracts.DTO.Workflows;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.BLLToDTO.Workflows
{
    public class StatesMetadataVisibilityOptionBLLToDTOMapper : BaseMapper<StatesMetadataVisibilityOption, StatesMetadataVisibilityOptionDTO>
    {
        private readonly IMetadataVisibilityOptionService _metadataVisibilityOptionService;

        public StatesMetadataVisibilityOptionBLLToDTOMapper(IMetadataVisibilityOptionService metadataVisibilityOptionService)
        {
            _metadataVisibilityOptionService = metadataVisibilityOptionService;
        }

        public override StatesMetadataVisibilityOptionDTO Map(StatesMetadataVisibilityOption source)
        {
            var target = new StatesMetadataVisibilityOptionDTO();

            this.MapToInstance(source, target);

            return target;
        }

        /// <summary>
        /// Builds the entity with the injected service first and only then copies the three ids, so
        /// the constructor runs before StateId and MetadataVisibilityOptionId are set.
        /// </summary>
        public override StatesMetadataVisibilityOption ReverseMap(StatesMetadataVisibilityOptionDTO source)
        {
            var target = new StatesMetadataVisibilityOption(_metadataVisibilityOptionService);

            this.ReverseMapToInstance(source, target);

            return target;
        }

        /// <summary>
        /// Only Id and the two other ids are copied; nothing is looked up through the service here.
        /// </summary>
        public override void MapToInstance(StatesMetadataVisibilityOption source, StatesMetadataVisibilityOptionDTO target)
        {
            target.Id = source.Id;
            target.StateId = source.StateId;
            target.MetadataVisibilityOptionId = source.MetadataVisibilityOptionId;
        }

        public override void ReverseMapToInstance(StatesMetadataVisibilityOptionDTO source, StatesMetadataVisibilityOption target)
        {
            target.Id = source.Id;
            target.StateId = source.StateId;
            target.MetadataVisibilityOptionId = source.MetadataVisibilityOptionId;
        }
    }
}
