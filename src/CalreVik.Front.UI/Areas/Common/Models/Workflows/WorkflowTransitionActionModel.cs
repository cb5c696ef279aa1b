/*
 * Identifies a workflow transition request: the current state's id, the id of the item the
 * workflow applies to, and the targeted workflow kind.
 */
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.Contracts.Constants.Workflows;

namespace CalreVik.Front.UI.Areas.Common.Models.Workflows
{
    public class WorkflowTransitionActionModel
    {
        public long StateId { get; set; }

        public long WorkflowApplicableId { get; set; }

        public TargetWorkflowEnum TargetWorkflow { get; set; }

        public void Load(long id, State state, TargetWorkflowEnum targetWorkflow)
        {
            // Reads state.Id.Value, so state and its Id must be set before Load is called.
            StateId = state.Id.Value;
            WorkflowApplicableId = id;
            TargetWorkflow = targetWorkflow;
        }
    }
}
