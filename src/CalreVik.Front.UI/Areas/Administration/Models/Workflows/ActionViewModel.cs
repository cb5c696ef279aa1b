/*
 * Holds an action's id, label and description, plus a tick flag that a caller sets.
 */
using CalreVik.BLL.Core.Entities.Workflows;
using Action = CalreVik.BLL.Core.Entities.Workflows.Action;
using System.Security.AccessControl;
using CalreVik.Framework.Extensions;
namespace CalreVik.Front.UI.Areas.Administration.Models.Workflows
{
    public class ActionViewModel 
    {
        public ActionViewModel()
        {
        }
        public long Id { get; set; }
        public string Label { get; set; }

        public string Description { get; set; }

        public bool IsChecked { get; set; }

        public void Load(Action action)
        {
            // Reading Value on an empty nullable throws InvalidOperationException, so an action
            // without an Id cannot be loaded.
            Id = action.Id.Value;
            Label = action.GetLabel();
            Description = action.GetDescription();
        }
    }
}
