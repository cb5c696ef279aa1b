/*
 * Declares a select-list item type for next transitions and a model that records the state id, the
 * applicable id and the target workflow for a transition action.
 */
namespace CalreVik.Front.UI.Areas.Common.Models.Workflows
{
    public class TransitionNextModel : Microsoft.AspNetCore.Mvc.Rendering.SelectListItem
    {
        public TransitionNextModel()
        {
        }
    }


    public class WorkflowTransitionActionModel
    {
        public long StateId { get; set; }

        public long WorkflowApplicableId { get; set; }

        public CalreVik.Contracts.Constants.Workflows.TargetWorkflowEnum TargetWorkflow { get; set; }

        public void Load(long id, CalreVik.BLL.Core.Entities.Workflows.State state, CalreVik.Contracts.Constants.Workflows.TargetWorkflowEnum targetWorkflow)
        {
            // Reading .Value on a null state id throws, so Load needs a state that already has an
            // id.
            StateId = state.Id.Value;
            WorkflowApplicableId = id;
            TargetWorkflow = targetWorkflow;
        }
    }
}
