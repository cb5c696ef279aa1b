/*
 * Converts between the TransitionAction entity and TransitionActionDTO by copying Id,
 * TransitionId, ActionId and ExecutionOrder each way. The injected IActionService is used only
 * when ReverseMap constructs a new TransitionAction. The DTO side has a parameterless constructor.
 */
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.BLL.Core.Services.Abstractions.Workflows;
using CalreVik.Contracts.DTO.Workflows;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.BLLToDTO.Workflows
{
    public class TransitionActionBLLToDTOMapper : BaseMapper<TransitionAction, TransitionActionDTO>
    {
        private readonly IActionService _actionService;

        public TransitionActionBLLToDTOMapper(IActionService actionService)
        {
            _actionService = actionService;
        }

        public override TransitionActionDTO Map(TransitionAction source)
        {
            var target = new TransitionActionDTO();

            this.MapToInstance(source, target);

            return target;
        }

        public override TransitionAction ReverseMap(TransitionActionDTO source)
        {
            // The service goes into the constructor before any id is copied onto the entity.
            var target = new TransitionAction(_actionService);

            this.ReverseMapToInstance(source, target);

            return target;
        }

        public override void MapToInstance(TransitionAction source, TransitionActionDTO target)
        {
            target.Id = source.Id;
            target.TransitionId = source.TransitionId;
            target.ActionId = source.ActionId;
            // ExecutionOrder is copied without renumbering or range checks, so two actions on one
            // transition with equal values stay equal in the DTO.
            target.ExecutionOrder = source.ExecutionOrder;
        }

        public override void ReverseMapToInstance(TransitionActionDTO source, TransitionAction target)
        {
            target.Id = source.Id;
            target.TransitionId = source.TransitionId;
            target.ActionId = source.ActionId;
            target.ExecutionOrder = source.ExecutionOrder;
        }
    }
}
