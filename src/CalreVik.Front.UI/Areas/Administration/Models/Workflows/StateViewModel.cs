/*
 * Holds a workflow state's id, label, description and display colour, with a tick flag for picking
 * states in lists.
 */
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.BLL.Services.Globalization;
using CalreVik.BLL.Services.Globalization.DataAnnotations;
using CalreVik.Contracts.Constants.Globalization;

namespace CalreVik.Front.UI.Areas.Administration.Models.Workflows
{
    public class StateViewModel
    {

        public long? Id { get; set; }

        public string Label { get; set; }

        public string Description { get; set; }

        public string Color { get; set; }

        /// <summary>
        /// Load never sets this, so the caller ticks the states it needs, for example a
        /// transition's start states.
        /// </summary>
        public bool IsChecked { get; set; }


        /// <summary>
        /// Copies the state's display colour into Color next to its id and localized texts.
        /// </summary>
        public void Load(State state) 
        {
            Id = state.Id;
            Label = state.GetLabel();
            Description = state.GetDescription();
            Color = state.DisplayColor;
        }
    }
}
