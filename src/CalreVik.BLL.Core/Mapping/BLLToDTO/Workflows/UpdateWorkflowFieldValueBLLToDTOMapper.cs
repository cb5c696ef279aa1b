/*
 * Converts between the UpdateWorkflowFieldValue entity and its DTO by copying Id, WorkflowId,
 * EventTriggerId and FieldValueId in both directions. Both types are built with parameterless
 * constructors, so the mapper takes no dependencies. The field list appears twice, once per
 * direction.
 */
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.Contracts.DTO.Workflows;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.BLLToDTO.Workflows
{
    public class UpdateWorkflowFieldValueBLLToDTOMapper : BaseMapper<UpdateWorkflowFieldValue, UpdateWorkflowFieldValueDTO>
    {
        public override UpdateWorkflowFieldValueDTO Map(UpdateWorkflowFieldValue source)
        {
            var target = new UpdateWorkflowFieldValueDTO();

            this.MapToInstance(source, target);

            return target;
        }

        /// <summary>
        /// The source is read without a null check, so a null DTO throws a NullReferenceException
        /// inside ReverseMapToInstance.
        /// </summary>
        public override UpdateWorkflowFieldValue ReverseMap(UpdateWorkflowFieldValueDTO source)
        {
            var target = new UpdateWorkflowFieldValue();

            this.ReverseMapToInstance(source, target);

            return target;
        }

        /// <summary>
        /// Overwrites the four ids of an existing DTO, so one DTO instance can be refilled from
        /// different entities.
        /// </summary>
        public override void MapToInstance(UpdateWorkflowFieldValue source, UpdateWorkflowFieldValueDTO target)
        {
            target.Id = source.Id;
            target.WorkflowId = source.WorkflowId;
            target.EventTriggerId = source.EventTriggerId;
            target.FieldValueId = source.FieldValueId;
        }

        public override void ReverseMapToInstance(UpdateWorkflowFieldValueDTO source, UpdateWorkflowFieldValue target)
        {
            target.Id = source.Id;
            target.WorkflowId = source.WorkflowId;
            target.EventTriggerId = source.EventTriggerId;
            target.FieldValueId = source.FieldValueId;
        }
    }
}
