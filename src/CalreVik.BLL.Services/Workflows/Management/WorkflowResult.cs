/*
 * Carries the outcome of a workflow management operation: the workflow with its states and
 * transitions, a result code, and its metadata-type links, including duplicate links with their
 * messages.
 */
using CalreVik.BLL.Core.Entities.Workflows;
using System.Collections.Generic;

namespace CalreVik.BLL.Services.Workflows.Management
{
	public class WorkflowResult
	{
		/// <summary>
		/// The list properties start as empty lists, so callers can add to them or enumerate them
		/// without a null check unless a setter replaces one with null.
		/// </summary>
		public List<State> States { get; set; } = new List<State>();

		public List<Transition> Transitions { get; set; } = new List<Transition>();
		
		public Workflow Workfow { get; set; }

		public string WorkflowName { get; set; }

		public WorkflowManagementResultEnum WorkflowManagementResultEnum { get; set; }

		public List<string> DuplicateMetadataTypesWorkflowMessages { get; set; } = new List<string>();

		public List<MetadataTypesWorkflow> DuplicateMetadataTypesWorkflows { get; set; } = new List<MetadataTypesWorkflow>();

		public List<MetadataTypesWorkflow> MetadataTypesWorkflow { get; set; } = new List<MetadataTypesWorkflow>();
	}
}
