/*
 * Converts a stored row that ties a field value update to a workflow and an event trigger to its
 * business entity and back. Map and ReverseMap build the target and delegate the field copying to
 * MapToInstance and ReverseMapToInstance.
 */
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.DAL.Model;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.DALToBLL.Workflows;

public class UpdateWorkflowFieldValuesRecordDALToBLLMapper : BaseMapper<UpdateWorkflowFieldValuesRecord, UpdateWorkflowFieldValue>
{

    public override UpdateWorkflowFieldValue Map(UpdateWorkflowFieldValuesRecord source)
    {
        UpdateWorkflowFieldValue target = new UpdateWorkflowFieldValue();
        MapToInstance(source, target);

        return target;
    }

    public override UpdateWorkflowFieldValuesRecord ReverseMap(UpdateWorkflowFieldValue source)
    {
        UpdateWorkflowFieldValuesRecord target = new UpdateWorkflowFieldValuesRecord();
        ReverseMapToInstance(source, target);

        return target;
    }

    public override void MapToInstance(UpdateWorkflowFieldValuesRecord source, UpdateWorkflowFieldValue target)
    {
        // Reading from the record copies its key and the three ids straight into the entity.
        target.Id = source.UpdateWorkflowFieldValuesId;
        target.WorkflowId = source.WorkflowId;
        target.EventTriggerId = source.EventTriggerId;
        target.FieldValueId = source.FieldValueId;
    }

    public override void ReverseMapToInstance(UpdateWorkflowFieldValue source, UpdateWorkflowFieldValuesRecord target)
    {
        // Without an Id, the record's key is left as it was.
        if (source.Id.HasValue)
        {
            target.UpdateWorkflowFieldValuesId = source.Id.Value;
        }

        // All three ids are required on the record. GetValueOrThrow unwraps each nullable id, with
        // a message that names that id.
        target.WorkflowId = source.WorkflowId.GetValueOrThrow("Unable to resolve WorkflowId");
        target.EventTriggerId = source.EventTriggerId.GetValueOrThrow("Unable to resolve EventTriggerId");
        target.FieldValueId = source.FieldValueId.GetValueOrThrow("Unable to resolve FieldValueId");
    }
    }
