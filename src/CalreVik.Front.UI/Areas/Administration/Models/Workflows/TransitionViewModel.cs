/*
 * Holds a transition's id, label and description for display, with the start state names and end
 * state name, which the caller supplies.
 */
using CalreVik.BLL.Core.Entities.Workflows;
using System.Collections.Generic;

namespace CalreVik.Front.UI.Areas.Administration.Models.Workflows
{
    public class TransitionViewModel
    {
        #region Constructor
       
        public TransitionViewModel()
        {
            // StartStates starts as an empty list so callers can add state names to it without a
            // null check.
            StartStates = new();
        }

        #endregion

        #region Properties

        public long? Id { get; set; }
        public string Label { get; set; }
        public string Description { get; set; }
        public List<string> StartStates { set; get; }
        public string EndState { get; set; }


        #endregion

        #region Methods
        /// <summary>
        /// A null transition is ignored, so Load can be given a transition that may be missing; the
        /// model then keeps its empty defaults. Load never fills StartStates or EndState.
        /// </summary>
        public void Load(Transition transition)
        {
            if (transition == null)
                return;
           
            Id = transition.Id;
            Label = transition.GetLabel();
            Description = transition.GetDescription();
        }
        #endregion
    }
}
