/*
 * Groups the possible next transitions under one workflow state.
 */
using System.Collections.Generic;
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.Front.UI.Areas.Common.Models.Workflows;

namespace CalreVik.Front.UI.Areas.Organization.Models.Workflows
{
    public class TransitionNextMetadataInstanceByWorkflows
    {
        public TransitionNextMetadataInstanceByWorkflows()
        {
            TransitionNext = new List<TransitionNextModel>();
        }

        public string StateLabel { get; set; }

        public long StateId { get; set; }

        /// <summary>
        /// The list is created in the constructor and has no setter. Load appends to it, so a
        /// second call adds the models again while the label and id are overwritten.
        /// </summary>
        public List<TransitionNextModel> TransitionNext { get; }

        public void Load(State state, List<TransitionNextModel> transitionNextModels)
        {
            StateLabel = state.GetLabel();
            StateId = state.Id.Value;
            TransitionNext.AddRange(transitionNextModels);
        }
    }
}
