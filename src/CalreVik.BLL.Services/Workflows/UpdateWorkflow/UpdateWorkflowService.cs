/*
 * Records which field values were edited while their workflow, driven by an "Update" event
 * trigger, is still in a non-final state, and deletes those records later.
 * AddUpdatedFieldValuesOfMetadata groups edited values by metadata, builds one
 * UpdateWorkflowFieldValue per value when that metadata qualifies, and saves every record in one
 * call. FieldValueMustBeValidated then checks whether a given value has such a record. The
 * RemoveUpdatedFieldValues overloads physically delete records, either by workflow id or by the
 * field values of one or more instances.
 */
using CalreVik.BLL.Core.Collections.Fields;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.BLL.Core.Services.Abstractions.Workflows;
using NLog;

namespace CalreVik.BLL.Services.Workflows.UpdateWorkflow;

public class UpdateWorkflowService : IUpdateWorkflowService
{
    private readonly IUpdateWorkflowFieldValueService _updateWorkflowFieldValueService;
    private readonly IEventTriggerService _eventTriggerService;
    private readonly IWorkflowApplicableFactory _workflowApplicableFactory;
    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

    public UpdateWorkflowService(IUpdateWorkflowFieldValueService updateWorkflowFieldValueService, IEventTriggerService eventTriggerService, IWorkflowApplicableFactory workflowApplicableFactory)
    {
        _updateWorkflowFieldValueService = updateWorkflowFieldValueService;
        _eventTriggerService = eventTriggerService;
        _workflowApplicableFactory = workflowApplicableFactory;
    }

    /// <summary>
    /// Returns true only when the factory resolves an applicable, one of its stored records matches
    /// this value's id, and its state is present and not final. A null State makes the comparison
    /// with false fail, so the answer is false.
    /// </summary>
    public bool FieldValueMustBeValidated(FieldValue fieldValue)
    {
        var workflowApplicable = _workflowApplicableFactory.WorkflowApplicableOfFieldValue(fieldValue);

        if (workflowApplicable == null)
            return false;

        var updateWorkflows = GetFieldValueUpdateWorkflowFromCache(workflowApplicable);

        return updateWorkflows.Any(f => f.FieldValueId == fieldValue.Id && workflowApplicable.State?.IsFinal==false);
    }

    public void AddUpdatedFieldValuesOfMetadata(IList<FieldValue> updatedFieldValues)
    {
        var fieldValues = new List<UpdateWorkflowFieldValue>();

        // Grouping by MetadataId means each group takes its metadata from its first value, so the
        // trigger and state checks run once per metadata rather than once per value.
        var byMetadata = updatedFieldValues.GroupBy(f => f.MetadataId).ToList();
        foreach (var fg in byMetadata)
        {
            var metadataFieldValues = fg.ToList();

            if (!metadataFieldValues.Any())
                continue;

            // A null metadata reaches BuildUpdatedFieldValues, which returns an empty list, so
            // that group adds nothing.
            var metadata = metadataFieldValues.FirstOrDefault()?.Metadata;

            var updateWorkflowFieldValues = BuildUpdatedFieldValues(metadata, metadataFieldValues);
            fieldValues.AddRange(updateWorkflowFieldValues);
        }

        // SaveList is called even when no group qualified and the list is empty.
        _updateWorkflowFieldValueService.SaveList(fieldValues);
    }

    public void RemoveUpdatedFieldValues(long workflowId)
    {
        var updateWorkflowFieldValues =
            _updateWorkflowFieldValueService.GetByWorkflow(workflowId);
        _updateWorkflowFieldValueService.DeleteListPhysical(updateWorkflowFieldValues.ToList());
    }

    public void RemoveUpdatedFieldValues(IWorkflowApplicable targetInstance)
    {
        var updatedValues = targetInstance.FieldValues.GetList(FieldValuesFilterEnum.All).ToList();
        // Values without an Id cannot have stored records, so they are dropped before the lookup.
        var updateWorkflowFieldValues = _updateWorkflowFieldValueService.GetAllByFieldValuesIds(updatedValues.Where(f=>f.Id.HasValue).Select(fv => fv.Id.Value).ToList());
            
        _updateWorkflowFieldValueService.DeleteListPhysical(updateWorkflowFieldValues);
    }

    public void RemoveUpdatedFieldValues(IList<IWorkflowApplicable> targetInstances)
    {
        var updateWorkflowFieldValues = new List<UpdateWorkflowFieldValue>();

        foreach (var wf in targetInstances)
        {
            var updatedValues = wf.FieldValues.GetList(FieldValuesFilterEnum.All);
            // Each instance is queried separately, and the results are merged so that one delete
            // call covers them all.
            var workFlows = _updateWorkflowFieldValueService.GetAllByFieldValuesIds(updatedValues.Where(f => f.Id.HasValue).Select(fv => fv.Id.Value).ToList());
            updateWorkflowFieldValues.AddRange(workFlows);
        }

        Logger.Debug($"Delete updateWorkfklow fieldValues : [{string.Join(", ",updateWorkflowFieldValues.Select(u =>u.FieldValueId) )}]");

        _updateWorkflowFieldValueService.DeleteListPhysical(updateWorkflowFieldValues.ToList());
    }

    /// <summary>
    /// Takes the metadata as the workflow applicable and produces one record per updated value,
    /// each carrying its trigger id and workflow id.
    /// </summary>
    private List<UpdateWorkflowFieldValue> BuildUpdatedFieldValues(
        IWorkflowApplicable targetInstance,
        IList<FieldValue> updatedFieldValues)
    {
        var result = new List<UpdateWorkflowFieldValue>();

        if (targetInstance == null)
        {
            return result;
        }

        // The checks run in order: a missing trigger, a trigger whose operation is not "Update", a
        // missing state, or a final state each yields no records. The null checks come before the
        // State.IsFinal access.
        if (targetInstance.EventTriggerId is null || 
            !_eventTriggerService.IsOperationOfEventTrigger("Update",targetInstance.EventTriggerId.Value) || targetInstance.State == null
            || targetInstance.State.IsFinal)
        {
            Logger.Trace("Not update workflow or workflow is in final states");
            return result;
        }

        foreach (var updatedField in updatedFieldValues)
        {
            result.Add(new UpdateWorkflowFieldValue
            {
                EventTriggerId = targetInstance.EventTriggerId,
                WorkflowId = targetInstance.State.WorkflowId,
                FieldValueId = updatedField.Id,
            });
        }

        return result;
    }

    private IEnumerable<UpdateWorkflowFieldValue> GetFieldValueUpdateWorkflowFromCache(IWorkflowApplicable targetInstance)
    {
        // Gathers the ids of all of the instance's field values, skipping those without one. The
        // caller then matches the returned records against a single id.
        var updatedFieldValues = targetInstance.FieldValues.GetList(FieldValuesFilterEnum.All).Where(f => f.Id.HasValue).Select(f=>f.Id.Value).ToList();

        var workflows = _updateWorkflowFieldValueService.GetAllByFieldValuesIds(updatedFieldValues);
        return workflows;
    }
}
