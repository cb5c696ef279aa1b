/*
 * API view of a workflow state that adds the owning workflow's id to the id, internal name and
 * label from ApiModelBase.
 */
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Workflows;

namespace CalreVik.Front.UI.Areas.Api.Models.Workflow
{
    public class ApiWorkflowStateModel : ApiModelBase
    {
        public long? WorkflowId { get; set; }
       
        public ApiWorkflowStateModel()
        {
           
        }
      
        /// <summary>
        /// Copies the ids and internal name as they are and resolves the label for the given
        /// language; state must not be null.
        /// </summary>
        public void Load(State state, ILanguage language)
        {
            this.WorkflowId = state.WorkflowId;
            this.Id = state.Id;
            this.InternalName = state.InternalName;
            this.Label = state.GetLabel(language);
        }
    }
}
