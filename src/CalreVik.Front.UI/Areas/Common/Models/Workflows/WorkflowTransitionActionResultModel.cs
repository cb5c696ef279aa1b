/*
 * Describes the result of a workflow transition for the client. It carries the reached state's
 * label, color and description, the transitions available next as dropdown items, and
 * notifications. The constructor creates both lists, so Load and callers can append without null
 * checks. Load fills the state fields from the given State. It turns each transition into a
 * TransitionNextModel, with the transition's label as Text and its id as Value.
 */
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.Front.BLL.Notification;
using System.Collections.Generic;

namespace CalreVik.Front.UI.Areas.Common.Models.Workflows
{
    public class WorkflowTransitionActionResultModel
    {
        public WorkflowTransitionActionResultModel()
        {
            Transitions = new List<TransitionNextModel>();
            Notifications = new List<UserNotification>();
        }

        /// <summary>
        /// The getter-only property fixes the list instance. Load appends to it rather than
        /// replacing it, so repeated calls accumulate items.
        /// </summary>
        public List<TransitionNextModel> Transitions { get; }

        public bool IsStartState { get; set; }

        public bool IsFinalState { get; set; }

        public string State { get; set; }

        public string ColorState { get; set; }

        public bool ForceReload { get; set; }

        public bool IsTargetInstanceValidated { get; set; }

        public string TargetOperation { get; set; }

        public string StateDescription { get; set; }

        public List<UserNotification> Notifications { get; set; }

        public void Load(List<Transition> transitionsNext, State state, string targetOperation)
        {
            this.TargetOperation = targetOperation;
            this.State = state.GetLabel();
            this.ColorState = state.DisplayColor;
            this.StateDescription = state.GetDescription();
            
            foreach (Transition transition in transitionsNext)
            {
                // Example: a transition whose Id is 42 yields an item with Value "42".
                this.Transitions.Add(new TransitionNextModel()
                {
                    Text = transition.GetLabel(),
                    Value = transition.Id.ToString()
                });
            }
        }
    }
}
