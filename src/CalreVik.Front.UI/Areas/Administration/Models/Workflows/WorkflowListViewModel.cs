/*
 * Holds one workflow row for the workflow list: its id, label, description, whether it is enabled,
 * and the names of the metadata types it covers, which the caller adds.
 */
using CalreVik.BLL.Core.Entities.Workflows;
using System.Collections.Generic;

namespace CalreVik.Front.UI.Areas.Administration.Models.Workflows
{
    public class WorkflowListViewModel
    {
        #region Constructor
        public WorkflowListViewModel()
        {
            // MetadataTypes starts as an empty list; Load never fills it, so the caller adds the
            // type names.
            MetadataTypes = new List<string>();
        }

        #endregion

        #region Properties

        public long? Id { get; set; }
        public string Label { get; set; }

        public string Description { get; set; }
        public List<string> MetadataTypes { get; set; }
        public bool IsActivate { get; set; }

        #endregion

        #region Methods

        public void Load(Workflow workflow)
        {
            Id = workflow.Id;
            Label = workflow.GetLabel();
            Description = workflow.GetDescription();
            // IsActivate mirrors the workflow's Enabled flag.
            IsActivate = workflow.Enabled;
        }
        #endregion
    }
}
