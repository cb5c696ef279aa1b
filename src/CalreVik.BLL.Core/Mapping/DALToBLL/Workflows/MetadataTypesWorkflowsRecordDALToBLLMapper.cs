/*
 * Converts a stored link between a metadata type and a workflow to its business entity and back.
 * Map builds the entity with the injected event trigger service in its constructor, then copies
 * fields through MapToInstance. ReverseMap builds a blank record and fills it through
 * ReverseMapToInstance.
 */
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.BLL.Core.Services.Abstractions.Workflows;
using CalreVik.DAL.Model;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.DALToBLL.Workflows;

public class MetadataTypesWorkflowsRecordDALToBLLMapper : BaseMapper<MetadataTypesWorkflowsRecord, MetadataTypesWorkflow>
{
    /// <summary>
    /// Handed to every entity that Map creates. The mapper makes no calls on it.
    /// </summary>
    private readonly IEventTriggerService _eventTriggerService;

    public MetadataTypesWorkflowsRecordDALToBLLMapper(IEventTriggerService eventTriggerService)
    {
        _eventTriggerService = eventTriggerService;
    }

    public override MetadataTypesWorkflow Map(MetadataTypesWorkflowsRecord source)
    {
        MetadataTypesWorkflow target = new MetadataTypesWorkflow(_eventTriggerService);
        MapToInstance(source, target);

        return target;
    }

    public override MetadataTypesWorkflowsRecord ReverseMap(MetadataTypesWorkflow source)
    {
        MetadataTypesWorkflowsRecord target = new MetadataTypesWorkflowsRecord();
        ReverseMapToInstance(source, target);

        return target;
    }

    public override void MapToInstance(MetadataTypesWorkflowsRecord source, MetadataTypesWorkflow target)
    {
        target.Id = source.MetadataTypesWorkflowId;
        target.WorkflowId = source.WorkflowId;
        target.EventTriggerId = source.EventTriggerId;
        target.MetadataTypeId = source.MetadataTypeId;
        target.AssociationDefinitionId = source.AssociationDefinitionId;
    }

    public override void ReverseMapToInstance(MetadataTypesWorkflow source, MetadataTypesWorkflowsRecord target)
    {
        // Without an Id, the record keeps its own key, as it should for an entity that is not
        // stored yet.
        if (source.Id.HasValue)
        {
            target.MetadataTypesWorkflowId = source.Id.Value;
        }

        // WorkflowId and EventTriggerId are unwrapped by GetValueOrThrow for the record's required
        // columns. MetadataTypeId and AssociationDefinitionId copy as they stand.
        target.WorkflowId = source.WorkflowId.GetValueOrThrow("no workflow id defined");
        target.EventTriggerId = source.EventTriggerId.GetValueOrThrow("no event trigger id defined");
        target.MetadataTypeId = source.MetadataTypeId;
        target.AssociationDefinitionId = source.AssociationDefinitionId;
    }
}
