/*
 * Declares creating or updating a workflow from a parameter model with its target kind, enabled
 * flag, event trigger ids and metadata type ids, and deleting a workflow.
 */
using CalreVik.BLL.Services.Abstractions;
using CalreVik.Contracts.Constants.Workflows;

namespace CalreVik.BLL.Services.Workflows.Management;

public interface IWorkflowManagementService
{
    WorkflowResult UpsertWorkflow(IParameterElementModel workflowModel, TargetWorkflowEnum targetWorkflowEnum,
        bool enabled, IList<long> eventsTriggersIds, IList<long> metadataTypesIds, long userId, long? defaultTransitionId = null);

    WorkflowResult DeleteWorkflow(long workflowId, bool forcePhysicalDeletion = false);
}
