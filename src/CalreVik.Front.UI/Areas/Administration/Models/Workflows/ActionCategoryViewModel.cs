/*
 * Builds a view model for one action category and its actions, ticking the actions that a
 * transition already uses. Load copies the category's id, label, description and internal name,
 * then adds one ActionViewModel per action to ActionModels.
 */
using CalreVik.BLL.Core.Entities.Workflows;
using Action = CalreVik.BLL.Core.Entities.Workflows.Action;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.Front.UI.Areas.Administration.Models.Workflows
{
    public class ActionCategoryViewModel
    {
        public ActionCategoryViewModel()
        {
            // Starts the list empty so Load can add to it straight away and a view can loop over
            // it even if Load is never called.
            ActionModels = new List<ActionViewModel>();
        }
        public long? Id { get; set; }
        public string Label { get; set; }

        public string Description { get; set; }

        public string InternalName { get; set; }

        public List<ActionViewModel> ActionModels { get; set; }

        /// <summary>
        /// Load adds to ActionModels rather than replacing it, so calling it twice on one instance
        /// lists the actions twice.
        /// </summary>
        public void Load(ActionCategory actionCategory, 
            IEnumerable<Action> actions, 
            IEnumerable<TransitionAction> actionUsed = null)
        {
            Id = actionCategory.Id;
            Label = actionCategory.GetLabel();
            Description = actionCategory.GetDescription();
            InternalName = actionCategory.InternalName;
            foreach (var action in actions)
            {
                ActionViewModel actionViewModel= new ActionViewModel();
                actionViewModel.Load(action);
                // With actions 1, 2 and 3 and actionUsed holding ActionIds {2}, only action 2 is
                // ticked; a null actionUsed leaves every action unticked.
                if(actionUsed is not null && actionUsed.Any(a => a.ActionId == action.Id)) actionViewModel.IsChecked= true;
                ActionModels.Add(actionViewModel);
            }
        }
    }
}
