/*
 * Converts between the workflow Transition entity and TransitionDTO by copying nine properties:
 * Id, ArrivalStateId, the internal name and description, IsStart, and the creation and deletion
 * stamps. Two services, IEntityTranslationProvider and IStateService, are injected but only handed
 * to the Transition constructor in ReverseMap. As in the State mapper, name and description are
 * assigned directly in both directions, not through SetInternalFields.
 */
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Workflows;
using CalreVik.Contracts.DTO.Workflows;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.BLLToDTO.Workflows
{
    public class TransitionBLLToDTOMapper : BaseMapper<Transition, TransitionDTO>
    {
        /// <summary>
        /// Both fields exist only to construct Transition instances in ReverseMap; Map and
        /// MapToInstance never read them.
        /// </summary>
        private readonly IEntityTranslationProvider _entityTranslationProvider;
        private readonly IStateService _stateService;

        public TransitionBLLToDTOMapper(IEntityTranslationProvider entityTranslationProvider,
            IStateService stateService)
        {
            _entityTranslationProvider = entityTranslationProvider;
            _stateService = stateService;
        }

        public override TransitionDTO Map(Transition source)
        {
            var target = new TransitionDTO();

            this.MapToInstance(source, target);

            return target;
        }

        public override Transition ReverseMap(TransitionDTO source)
        {
            var target = new Transition(_entityTranslationProvider, _stateService);

            this.ReverseMapToInstance(source, target);

            return target;
        }

        public override void MapToInstance(Transition source, TransitionDTO target)
        {
            target.Id = source.Id;
            // ArrivalStateId is the only state id this mapper copies, in either direction.
            target.ArrivalStateId = source.ArrivalStateId;
            target.InternalName = source.InternalName;
            target.InternalDescription = source.InternalDescription;
            target.IsStart = source.IsStart;
            target.CreationTime = source.CreationTime;
            target.CreationUserId = source.CreationUserId;
            target.DeleteTime = source.DeleteTime;
            target.DeleteUserId = source.DeleteUserId;
        }

        public override void ReverseMapToInstance(TransitionDTO source, Transition target)
        {

            // Overwrites the same nine properties that MapToInstance reads, including DeleteTime
            // and DeleteUserId, so the DTO's deletion stamps replace the entity's.
            target.Id = source.Id;
            target.ArrivalStateId = source.ArrivalStateId;
            target.InternalName = source.InternalName;
            target.InternalDescription = source.InternalDescription;
            target.IsStart = source.IsStart;
            target.CreationTime = source.CreationTime;
            target.CreationUserId = source.CreationUserId;
            target.DeleteTime = source.DeleteTime;
            target.DeleteUserId = source.DeleteUserId;
        }
    }
}
