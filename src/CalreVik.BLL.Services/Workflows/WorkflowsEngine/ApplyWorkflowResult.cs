/*
 * Collects the outcome of applying a workflow in three lists, each initialised empty so callers
 * can add to them without null checks: instances to save, TargetInstanceToDesapply entries, and
 * metadata state histories.
 */
using System.Collections.Generic;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Entities.Workflows;

namespace CalreVik.BLL.Services.Workflows.WorkflowsEngine
{
    public class ApplyWorkflowResult
    {
        public ApplyWorkflowResult()
        {}

        public List<IWorkflowApplicable> TargetInstanceToSave { get; set; } = new List<IWorkflowApplicable>();

        public List<IWorkflowApplicable> TargetInstanceToDesapply { get; set; } = new List<IWorkflowApplicable>();

        public List<MetadataStatesHistory> MetadataStatesHistories { get; set; } = new List<MetadataStatesHistory>();
    }
}
