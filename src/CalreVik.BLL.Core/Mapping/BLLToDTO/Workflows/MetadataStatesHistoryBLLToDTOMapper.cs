/*
 * Converts between the MetadataStatesHistory entity and MetadataStatesHistoryDTO by copying the
 * same seven properties in both directions. Both the entity and the DTO are created with
 * parameterless constructors. Map and ReverseMap only create the target before delegating to
 * MapToInstance or ReverseMapToInstance, and those two must list the same properties to keep these
 * values intact across a round trip.
 */
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.Contracts.DTO.Workflows;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.BLLToDTO.Workflows
{
    public class MetadataStatesHistoryBLLToDTOMapper : BaseMapper<MetadataStatesHistory, MetadataStatesHistoryDTO>
    {
        public override MetadataStatesHistoryDTO Map(MetadataStatesHistory source)
        {
            var target = new MetadataStatesHistoryDTO();

            this.MapToInstance(source, target);

            return target;
        }

        public override MetadataStatesHistory ReverseMap(MetadataStatesHistoryDTO source)
        {
            var target = new MetadataStatesHistory();

            this.ReverseMapToInstance(source, target);

            return target;
        }

        /// <summary>
        /// Copies the record's Id, its state, metadata and association ids, its creation stamp and
        /// the AutomaticTransition flag, without validating or transforming any of them.
        /// </summary>
        public override void MapToInstance(MetadataStatesHistory source, MetadataStatesHistoryDTO target)
        {
            target.Id = source.Id;
            target.StateId = source.StateId;
            target.MetadataId = source.MetadataId;
            target.AssociationId = source.AssociationId;
            target.CreationTime = source.CreationTime;
            target.CreationUserId = source.CreationUserId;
            target.AutomaticTransition = source.AutomaticTransition;
        }

        public override void ReverseMapToInstance(MetadataStatesHistoryDTO source, MetadataStatesHistory target)
        {
            target.Id = source.Id;
            target.StateId = source.StateId;
            target.MetadataId = source.MetadataId;
            target.AssociationId = source.AssociationId;
            target.CreationTime = source.CreationTime;
            target.CreationUserId = source.CreationUserId;
            target.AutomaticTransition = source.AutomaticTransition;
        }
    }
}
