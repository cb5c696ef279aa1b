/*
 * Describes one workflow in the filtered results, with its transition groups per state.
 */
using System.Collections.Generic;
using CalreVik.BLL.Core.Entities.Workflows;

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
        /// Load fills only the id and the label. TransitionNextByStates keeps whatever list it
        /// already holds, which is empty after construction.
        /// </summary>
        public void Load(Workflow workflow)
        {
            WorkflowId = workflow.Id.Value;
            WorkflowLabel = workflow.GetLabel();
        }
    }
}
