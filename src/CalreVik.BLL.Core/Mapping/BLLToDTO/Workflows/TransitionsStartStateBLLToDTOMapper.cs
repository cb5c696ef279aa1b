/*
 * Converts between the TransitionsStartState entity and its DTO by copying Id, StateId and
 * TransitionId both ways. Neither side needs injected services. Map and ReverseMap create an empty
 * target and delegate to the ...ToInstance method with the same three assignments.
 */
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.Contracts.DTO.Workflows;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.BLLToDTO.Workflows
{
    public class TransitionsStartStateBLLToDTOMapper : BaseMapper<TransitionsStartState, TransitionsStartStateDTO>
    {
        public override TransitionsStartStateDTO Map(TransitionsStartState source)
        {
            var target = new TransitionsStartStateDTO();

            this.MapToInstance(source, target);

            return target;
        }

        public override TransitionsStartState ReverseMap(TransitionsStartStateDTO source)
        {
            var target = new TransitionsStartState();

            this.ReverseMapToInstance(source, target);

            return target;
        }

        /// <summary>
        /// Nothing checks StateId against TransitionId, so any pair in the source reaches the
        /// target unchanged.
        /// </summary>
        public override void MapToInstance(TransitionsStartState source, TransitionsStartStateDTO target)
        {
            target.Id = source.Id;
            target.StateId = source.StateId;
            target.TransitionId = source.TransitionId;
        }

        public override void ReverseMapToInstance(TransitionsStartStateDTO source, TransitionsStartState target)
        {
            target.Id = source.Id;
            target.StateId = source.StateId;
            target.TransitionId = source.TransitionId;
        }
    }
}
