/*
 * Declares handling of field values tied to update workflows: checking whether one must be
 * validated, adding updated values, and removing them per target instance, per list of instances
 * or per workflow id.
 */
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Entities.Meta;

namespace CalreVik.BLL.Services.Workflows.UpdateWorkflow;

public interface IUpdateWorkflowService
{
    bool FieldValueMustBeValidated(FieldValue fieldValue);

    /// <summary>
    /// Delete all FieldValue that are only for UpdateWorkflow
    /// </summary>
    /// <param name="targetInstance"></param>
    void RemoveUpdatedFieldValues(IWorkflowApplicable targetInstance);

    void RemoveUpdatedFieldValues(long workflowId);

    void RemoveUpdatedFieldValues(IList<IWorkflowApplicable> targetInstances);

    void AddUpdatedFieldValuesOfMetadata(IList<FieldValue> updatedFieldValues);
}
