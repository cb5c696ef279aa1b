/*
 * Extends the base metadata instance information with the data an impact-analysis view shows: the
 * metadata type's color, workflow state and workflow labels and colors, an icon, the type
 * abbreviation and the tool technology id. The three services are set only by the constructor that
 * takes them. InnerLoadForImpactAnalysis uses all three services, so an object built with either
 * of the other constructors must not call it.
 */
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.Front.BLL.Colors.MetadataTypeColor;
using CalreVik.Front.BLL.Pictures.MetadataPicture;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using CalreVik.BLL.Core.Services.Abstractions.Workflows;
using CalreVik.BLL.Core.Entities.Meta.Abstractions;
using Microsoft.AspNetCore.Http;
using CalreVik.Front.UI.Models.Shared.Metadata.MetadataInstance;

namespace CalreVik.Front.UI.Areas.Common.Models.Metadata
{
    public class MetadataInstanceActionWithImpactAnalysisContextViewModel : MetadataInstanceBaseInfosViewModel
    {
        private readonly IMetadataTypeColorService _metadataTypeColorService;
        private readonly IWorkflowService _workflowService;
        private readonly IMetadataInstancePictureService _metadataInstancePictureService;

        public MetadataInstanceActionWithImpactAnalysisContextViewModel(IHttpContextAccessor httpContextAccessor) : base(httpContextAccessor)
        {
        }

        public MetadataInstanceActionWithImpactAnalysisContextViewModel()
        {
        }

        /// <summary>
        /// The field value evaluator and HTTP context accessor go to the base class; the other
        /// three services are kept for InnerLoadForImpactAnalysis.
        /// </summary>
        public MetadataInstanceActionWithImpactAnalysisContextViewModel(
            IMetadataTypeColorService metadataTypeColorService,
            IWorkflowService workflowService,
            IFieldValueEvaluator fieldValueEvaluator,
            IHttpContextAccessor httpContextAccessor,
            IMetadataInstancePictureService metadataInstancePictureService) : base(fieldValueEvaluator, httpContextAccessor)
        {
            _metadataTypeColorService = metadataTypeColorService;
            _workflowService = workflowService;
            _metadataInstancePictureService = metadataInstancePictureService;
        }

        public bool ForEditionOnImpactAnalysis { get; set; }
        public string ColorMetadataType { get; set; }
        public bool IsStartStateWorkflow { get; set; }
        public bool IsFinalStateWorkflow { get; set; }
        public string LabelStateWorkflow { get; set; }
        public string LabelWorkflow { get; set; }
        public string ColorWorkflow { get; set; }
        public string IconForImpactAnalysis { get; set; }
        public bool IsTechnologyPicture { get; set; }
        public long? TechnologyId { get; set; }
        public string Abbreviation { get; set; }

        protected void InnerLoadForImpactAnalysis(MetadataInstance metadataInstance)
        {
            ColorMetadataType = _metadataTypeColorService.GetMetadataTypeColor(metadataInstance.MetadataType);
            // An instance without a workflow state gets false flags and empty labels and colors in
            // this and the next four assignments.
            IsStartStateWorkflow = metadataInstance.State != null ? metadataInstance.State.IsStart : false;
            IsFinalStateWorkflow = metadataInstance.State != null ? metadataInstance.State.IsFinal : false;
            LabelStateWorkflow = metadataInstance.State != null ? metadataInstance.State.GetLabel() : "";
            // The workflow label needs a lookup of the workflow by the state's WorkflowId.
            LabelWorkflow = metadataInstance.State != null ? _workflowService.GetById(metadataInstance.State.WorkflowId).GetLabel() : "";
            ColorWorkflow = metadataInstance.State != null ? metadataInstance.State.DisplayColor : "";
            // The out flag reports whether a technology was found for the icon, and it is copied
            // into IsTechnologyPicture.
            IconForImpactAnalysis = _metadataInstancePictureService.GetPictureForImpactAnalysis(metadataInstance.MetadataType,metadataInstance,out bool isTechnologyFound);
            IsTechnologyPicture = isTechnologyFound;
            // Null when the instance has no metadata type.
            Abbreviation = metadataInstance.MetadataType?.GetAbbreviation();
            TechnologyId = metadataInstance.FieldValues.GetToolTechnologyId();
            
        }
    }
}
