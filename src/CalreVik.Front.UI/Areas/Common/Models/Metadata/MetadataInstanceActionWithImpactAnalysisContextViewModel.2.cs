/*
 * Adds impact-analysis display data to the base metadata-instance view model: the metadata type
 * colour, and workflow state flags, labels and colour. InnerLoadForImpactAnalysis fills these from
 * the instance through the two injected services. The parameterless constructor leaves both
 * services null, so only an instance built with the injecting constructor can run
 * InnerLoadForImpactAnalysis.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions.Workflows;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.Front.BLL.Colors.MetadataTypeColor;

namespace CalreVik.Front.UI.Areas.Common.Models.Metadata
{
    public class MetadataInstanceActionWithImpactAnalysisContextViewModel : CalreVik.Front.UI.Models.Shared.Metadata.MetadataInstance.MetadataInstanceBaseInfosViewModel
    {
        private readonly IMetadataTypeColorService _metadataTypeColorService;
        private readonly IWorkflowService _workflowService;   

        public MetadataInstanceActionWithImpactAnalysisContextViewModel()
        {

        }

        public MetadataInstanceActionWithImpactAnalysisContextViewModel(IMetadataTypeColorService metadataTypeColorService, IWorkflowService workflowService, IFieldValueEvaluator fieldValueEvaluator) : base(fieldValueEvaluator)
        {
            _metadataTypeColorService = metadataTypeColorService;
            _workflowService = workflowService;
        }

        public bool ForEditionOnImpactAnalysis { get; set; }

        public string ColorMetadataType { get; set; }

        public bool IsStartStateWorkflow { get; set; }

        public bool IsFinalStateWorkflow { get; set; }

        public string LabelStateWorkflow { get; set; }

        public string LabelWorkflow { get; set; }

        public string ColorWorkflow { get; set; }


        /// <summary>
        /// Each state-derived property checks State for null on its own. An instance with no
        /// workflow state gets false for both flags and empty strings for the labels and colour.
        /// </summary>
        protected void InnerLoadForImpactAnalysis(MetadataInstance metadataInstance)
        {
            ColorMetadataType = _metadataTypeColorService.GetMetadataTypeColor(metadataInstance.MetadataType);

            IsStartStateWorkflow = metadataInstance.State != null ? metadataInstance.State.IsStart : false;
            
            IsFinalStateWorkflow = metadataInstance.State != null ? metadataInstance.State.IsFinal : false;

            LabelStateWorkflow = metadataInstance.State != null ? metadataInstance.State.GetLabel() : "";

            // The workflow label is not on the state, so it is fetched through the workflow
            // service using the state's WorkflowId, which adds one service call per loaded
            // instance that has a state.
            LabelWorkflow = (metadataInstance.State != null)? _workflowService.GetById(metadataInstance.State.WorkflowId).GetLabel() : "";

            ColorWorkflow = metadataInstance.State != null ? metadataInstance.State.DisplayColor : "";

        }
    }
}
