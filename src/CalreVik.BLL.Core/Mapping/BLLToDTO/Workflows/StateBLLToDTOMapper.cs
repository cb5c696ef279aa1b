/*
 * Converts between the workflow State entity and StateDTO. It copies thirteen properties: the ids,
 * the internal name and description, the display colour, the expiry settings, the start and final
 * flags, and the creation and deletion stamps. The IEntityTranslationProvider from the constructor
 * is not used for copying; ReverseMap passes it to every State it creates. Unlike the option and
 * trigger mappers, both directions here assign InternalName and InternalDescription directly
 * rather than through SetInternalFields.
 */
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Contracts.DTO.Workflows;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.BLLToDTO.Workflows
{
    public class StateBLLToDTOMapper : BaseMapper<State, StateDTO>
    {
        /// <summary>
        /// Kept only to construct State instances in ReverseMap; forward mapping never reads it.
        /// </summary>
        private readonly IEntityTranslationProvider _entityTranslationProvider;

        public StateBLLToDTOMapper(IEntityTranslationProvider entityTranslationProvider)
        {
            _entityTranslationProvider = entityTranslationProvider;
        }

        public override StateDTO Map(State source)
        {
            var target = new StateDTO();

            this.MapToInstance(source, target);

            return target;
        }

        public override State ReverseMap(StateDTO source)
        {
            var target = new State(_entityTranslationProvider);

            this.ReverseMapToInstance(source, target);

            return target;
        }

        public override void MapToInstance(State source, StateDTO target)
        {
            target.Id = source.Id;
            target.WorkflowId = source.WorkflowId;
            target.ExpirationTransitionId = source.ExpirationTransitionId;
            target.InternalName = source.InternalName;
            target.InternalDescription = source.InternalDescription;
            target.DisplayColor = source.DisplayColor;
            // DaysBeforeExpiration and ExpirationTransitionId are copied independently, so the DTO
            // keeps whatever pairing the entity has and nothing checks that the two agree.
            target.DaysBeforeExpiration = source.DaysBeforeExpiration;
            target.IsStart = source.IsStart;
            target.IsFinal = source.IsFinal;
            target.CreationTime = source.CreationTime;
            target.CreationUserId = source.CreationUserId;
            // Deletion stamps are carried through as well, so a deleted state still maps to a DTO
            // that shows its DeleteTime and DeleteUserId; nothing is filtered out here.
            target.DeleteTime = source.DeleteTime;
            target.DeleteUserId = source.DeleteUserId;
        }

        public override void ReverseMapToInstance(StateDTO source, State target)
        {
            target.Id = source.Id;
            target.WorkflowId = source.WorkflowId;
            target.ExpirationTransitionId = source.ExpirationTransitionId;
            target.InternalName = source.InternalName;
            target.InternalDescription = source.InternalDescription;
            target.DisplayColor = source.DisplayColor;
            target.DaysBeforeExpiration = source.DaysBeforeExpiration;
            target.IsStart = source.IsStart;
            target.IsFinal = source.IsFinal;
            target.CreationTime = source.CreationTime;
            target.CreationUserId = source.CreationUserId;
            target.DeleteTime = source.DeleteTime;
            target.DeleteUserId = source.DeleteUserId;
        }
    }
}
