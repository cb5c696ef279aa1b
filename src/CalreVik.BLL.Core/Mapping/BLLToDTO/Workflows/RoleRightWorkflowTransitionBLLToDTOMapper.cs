/*
 * Converts between the RoleRightWorkflowTransition entity and its DTO by copying Id, RoleId,
 * TransitionId and AllowExecution in both directions. The mapper has no dependencies. Map and
 * ReverseMap differ from the ...ToInstance methods only in creating the target first.
 */
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.Contracts.DTO.Workflows;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.BLLToDTO.Workflows
{
    public class RoleRightWorkflowTransitionBLLToDTOMapper : BaseMapper<RoleRightWorkflowTransition, RoleRightWorkflowTransitionDTO>
    {
        public override RoleRightWorkflowTransitionDTO Map(RoleRightWorkflowTransition source)
        {
            var target = new RoleRightWorkflowTransitionDTO();

            this.MapToInstance(source, target);

            return target;
        }

        public override RoleRightWorkflowTransition ReverseMap(RoleRightWorkflowTransitionDTO source)
        {
            var target = new RoleRightWorkflowTransition();

            this.ReverseMapToInstance(source, target);

            return target;
        }

        public override void MapToInstance(RoleRightWorkflowTransition source, RoleRightWorkflowTransitionDTO target)
        {
            target.Id = source.Id;
            target.RoleId = source.RoleId;
            target.TransitionId = source.TransitionId;
            // AllowExecution is copied as is, with no default applied, so the DTO carries exactly
            // the entity's value.
            target.AllowExecution = source.AllowExecution;

        }

        /// <summary>
        /// ReverseMap calls this on a new entity, but it can also overwrite an entity the caller
        /// already has, replacing all four properties.
        /// </summary>
        public override void ReverseMapToInstance(RoleRightWorkflowTransitionDTO source, RoleRightWorkflowTransition target)
        {
            target.Id = source.Id;
            target.RoleId = source.RoleId;
            target.TransitionId = source.TransitionId;
            target.AllowExecution = source.AllowExecution;
        }
    }
}
