/*
 * Holds one workflow's id and label together with its per-state transition groups, with the list
 * starting empty.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.Front.UI.Areas.Common.Models.Workflows;

namespace CalreVik.Front.UI.Areas.Organization.Models.Workflows
{
    public class WorkFlowResultFilter
    {
        public WorkFlowResultFilter()
        {
            TransitionNextByStates = new List<TransitionNextMetadataInstanceByWorkflows>();
        }

        public long WorkflowId { get; set; }
        public string WorkflowLabel { get; set; }
        public List<TransitionNextMetadataInstanceByWorkflows> TransitionNextByStates { get; set; }

        /// <summary>
        /// Sets only the id and label; TransitionNextByStates is left for the caller to fill.
        /// </summary>
        public void Load(Workflow workflow)
        {
            WorkflowId = workflow.Id.Value;
            WorkflowLabel = workflow.GetLabel();
        }
    }
}
