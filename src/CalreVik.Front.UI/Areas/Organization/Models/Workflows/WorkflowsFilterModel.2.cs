/*
 * Turns a workflow into a select list option that starts checked.
 */
using CalreVik.BLL.Core.Entities.Workflows;
using Microsoft.AspNetCore.Mvc.Rendering;

namespace CalreVik.Front.UI.Areas.Organization.Models.Workflows
{
    public class WorkflowsFilterModel : SelectListItem
    {
        public void Load(Workflow workflow)
        {
            Value = workflow.Id.Value.ToString();
            Text = workflow.GetLabel();
            // Checked is this class's own property, separate from SelectListItem's, and Load sets
            // it true for every workflow.
            Checked = true;
        }

        public bool Checked { get; set; }
    }
}
