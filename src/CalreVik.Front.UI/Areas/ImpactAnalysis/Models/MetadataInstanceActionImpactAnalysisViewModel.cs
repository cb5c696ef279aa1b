/*
 * Flattens a metadata instance into the node data the impact analysis view draws. That covers ids,
 * label, type colour and icon, workflow state, the personal, KPI and reference data flags, ranking
 * and the data-quality picture. LoadMetadataInstance is the only member with logic. It takes the
 * instance, its type, ready-made picture strings and a workflow label, and asks the colour and
 * value-list services for the rest. Workflow fields get empty or false values when the instance
 * has no state, and ranking fields are filled only when a ranking icon exists.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions.ValueList;
using CalreVik.Front.BLL.Colors.MetadataTypeColor;

namespace CalreVik.Front.UI.Areas.ImpactAnalysis.Models
{
    public class MetadataInstanceActionImpactAnalysisViewModel
    {
        public bool IsNew { get; set; }
        public bool ForImport { get; set; }
        public long IdDomain { get; set; }
        public long IdMetadataType { get; set; }
        public string Color { get; set; }
        public string Icon { get; set; }
        public long IdMetadataInstance { get; set; }
        public string Label { get; set; }
        public string LabelToolTip { get; set; }
        public string ColorWorkflow { get; set; }
        public bool IsStartStateWorkflow { get; set; }
        public bool IsFinalStateWorkflow { get; set; }
        public string LabelWorkflow { get; set; }
        public string LabelStateWorkflow { get; set; }
        public bool IsPersonalData { get; set; }
        public bool IsKpiData { get; set; }
        public bool IsReferenceData { get; set; }
        public string RankingIcon { get; set; }
        public string RankingLabel { get; set; }
        public int? RankingLabelDisplayOrder { get; set; }
        public string DataQualityPicture { get; set; }
        public List<string> MetadataBefore { get; set; }
        public List<string> MetadataAfter { get; set; }
        public DomainImpactAnalysisViewModel DomainModel { get; set; }
        public List<long> MetadataTypeIdsSelectable { get; set; }
        public bool IsTechnologyPicture { get; set; }  
        public string Abbreviation { get; set; }       
        public string ColorBackPicture { get; set; }
        public long? TechnologyId { get; set; }

        public void LoadMetadataInstance(MetadataInstance metadataInstance, MetadataType metadataType, string dataQualityPicture, string metadataTypePicture, string labelWorkflow, IMetadataTypeColorService metadataTypeColorService, IValueListChoiceService valueListChoiceService, bool isTechnologyPicture)
        {
            // Id.Value here and GetDomainId().Value further down expect these ids to be present.
            IdMetadataInstance = metadataInstance.Id.Value;
            IdMetadataType = metadataType.Id.Value;
            Label = metadataInstance.GetMainLabel();
            Color = metadataTypeColorService.GetMetadataTypeColor(metadataType);
            Icon = metadataTypePicture;
            IsTechnologyPicture = isTechnologyPicture;
            
            Abbreviation = metadataInstance.MetadataType?.GetAbbreviation();
            // Technology pictures get a white backdrop while other icons sit on the type colour,
            // so this line must run after Color is assigned.
            ColorBackPicture = isTechnologyPicture ? "#ffffff" : Color;
            TechnologyId = metadataInstance.FieldValues.GetToolTechnologyId();            
            // With a state, the tooltip adds its label in parentheses: label Orders with state
            // Draft gives "Orders (Draft)". Without a state the tooltip is the plain label.
            LabelToolTip = metadataInstance.State != null ? Label + " (" + metadataInstance.State.GetLabel() + ")" : Label;
            ColorWorkflow = metadataInstance.State != null ? metadataInstance.State.DisplayColor : "";
            IsStartStateWorkflow = metadataInstance.State != null ? metadataInstance.State.IsStart : false;
            IsFinalStateWorkflow = metadataInstance.State != null ? metadataInstance.State.IsFinal : false;
            LabelStateWorkflow = metadataInstance.State != null ? metadataInstance.State.GetLabel() : "";
            LabelWorkflow = labelWorkflow;
            IdDomain = metadataInstance.GetDomainId().Value;
            IsPersonalData = metadataInstance.FieldValues.GetPersonalDataFieldValue();
            IsKpiData = metadataInstance.FieldValues.GetKpiDataFieldValue();
            IsReferenceData = metadataInstance.FieldValues.GetReferenceDataFieldValue();
            RankingIcon = metadataInstance.FieldValues.GetRankingIcon(metadataInstance.DeletionId);

            // Only a non-empty ranking icon triggers the value-list lookup, and otherwise
            // RankingLabel and RankingLabelDisplayOrder stay null. rankingId.Value expects a
            // ranking id whenever an icon exists.
            if (!string.IsNullOrEmpty(RankingIcon))
            {
                var rankingId = metadataInstance.FieldValues.GetRankingId(metadataInstance.DeletionId);
                var rankingEntity = valueListChoiceService.GetById(rankingId.Value, false, false);
                RankingLabel = rankingEntity.GetLabel();
                RankingLabelDisplayOrder = rankingEntity.DisplayOrder;
            }

            DataQualityPicture = dataQualityPicture;
            // Both lists are replaced with new empty lists on every load, dropping any earlier
            // contents.
            MetadataBefore = new List<string>();
            MetadataAfter = new List<string>();
        }
    }
}
