/*
 * Converts between the ActionsHistory business entity and ActionsHistoryDTO in both directions by
 * copying the same eight properties each way. Map and ReverseMap only create an empty target and
 * hand it to MapToInstance or ReverseMapToInstance. The field list therefore lives in those two
 * methods alone, and both must change together when a property is added.
 */
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.Contracts.DTO.Workflows;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.BLLToDTO.Workflows
{
    public class ActionsHistoryBLLToDTOMapper : BaseMapper<ActionsHistory, ActionsHistoryDTO>
    {
        /// <summary>
        /// A null source is not checked, so MapToInstance throws a NullReferenceException when it
        /// reads source.Id.
        /// </summary>
        public override ActionsHistoryDTO Map(ActionsHistory source)
        {
            var target = new ActionsHistoryDTO();

            this.MapToInstance(source, target);

            return target;
        }

        public override ActionsHistory ReverseMap(ActionsHistoryDTO source)
        {
            var target = new ActionsHistory();

            this.ReverseMapToInstance(source, target);

            return target;
        }

        /// <summary>
        /// Overwrites each listed property of an existing target, so it can also refresh a DTO the
        /// caller already holds.
        /// </summary>
        public override void MapToInstance(ActionsHistory source, ActionsHistoryDTO target)
        {
            target.Id = source.Id;
            target.AssociationId = source.AssociationId;
            target.MetadataId = source.MetadataId;
            target.ActionId = source.ActionId;
            target.Status = source.Status;
            target.Message = source.Message;
            target.CreationTime = source.CreationTime;
            target.CreationUserId = source.CreationUserId;
        }

        public override void ReverseMapToInstance(ActionsHistoryDTO source, ActionsHistory target)
        {
            target.Id = source.Id;
            target.AssociationId = source.AssociationId;
            target.MetadataId = source.MetadataId;
            target.ActionId = source.ActionId;
            target.Status = source.Status;
            target.Message = source.Message;
            target.CreationTime = source.CreationTime;
            target.CreationUserId = source.CreationUserId;
        }
    }
}
