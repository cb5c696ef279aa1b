/*
 * Converts between the MetadataTypesWorkflow entity and MetadataTypesWorkflowDTO by copying Id and
 * four other id properties each way. The IEventTriggerService injected through the constructor is
 * used only in ReverseMap, where it is passed to the MetadataTypesWorkflow constructor. The
 * forward direction needs no services.
 */
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.BLL.Core.Services.Abstractions.Workflows;
using CalreVik.Contracts.DTO.Workflows;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.BLLToDTO.Workflows
{
    public class MetadataTypesWorkflowBLLToDTOMapper : BaseMapper<MetadataTypesWorkflow, MetadataTypesWorkflowDTO>
    {
        /// <summary>
        /// Held only to be passed into each MetadataTypesWorkflow that ReverseMap creates, so every
        /// entity built here shares this one service instance.
        /// </summary>
        private readonly IEventTriggerService _eventTriggerService;
        public MetadataTypesWorkflowBLLToDTOMapper(IEventTriggerService eventTriggerService)
        {
            _eventTriggerService = eventTriggerService;
        }

        public override MetadataTypesWorkflowDTO Map(MetadataTypesWorkflow source)
        {
            var target = new MetadataTypesWorkflowDTO();

            this.MapToInstance(source, target);

            return target;
        }

        public override MetadataTypesWorkflow ReverseMap(MetadataTypesWorkflowDTO source)
        {
            var target = new MetadataTypesWorkflow(_eventTriggerService);

            this.ReverseMapToInstance(source, target);

            return target;
        }

        public override void MapToInstance(MetadataTypesWorkflow source, MetadataTypesWorkflowDTO target)
        {
            target.Id = source.Id;
            target.WorkflowId = source.WorkflowId;
            target.EventTriggerId = source.EventTriggerId;
            target.MetadataTypeId = source.MetadataTypeId;
            target.AssociationDefinitionId = source.AssociationDefinitionId;
        }

        /// <summary>
        /// Overwrites WorkflowId, EventTriggerId, MetadataTypeId and AssociationDefinitionId on an
        /// existing entity without checking that the ids exist.
        /// </summary>
        public override void ReverseMapToInstance(MetadataTypesWorkflowDTO source, MetadataTypesWorkflow target)
        {
            target.Id = source.Id;
            target.WorkflowId = source.WorkflowId;
            target.EventTriggerId = source.EventTriggerId;
            target.MetadataTypeId = source.MetadataTypeId;
            target.AssociationDefinitionId = source.AssociationDefinitionId;
        }
    }
}
