/*
 * Turns a workflow into a filter option with its id as the value and its label as the text,
 * checked by default.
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
            Checked = true;
        }
        public bool Checked { get; set; }
    }
}
