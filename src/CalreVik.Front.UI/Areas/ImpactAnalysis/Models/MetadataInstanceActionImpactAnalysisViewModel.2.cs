/*
 * Flattens a metadata instance and its metadata type into display fields for the impact analysis.
 * These cover IDs, the main label and tooltip, type color and icon, workflow state details, three
 * data classification flags and the data quality picture. LoadMetadataInstance is the only method.
 * Each call replaces MetadataBefore and MetadataAfter with empty lists. DomainModel,
 * MetadataTypeIdsSelectable, IsNew and ForImport are left for callers to set.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Services.Meta.Structure;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.Front.BLL.Colors.MetadataTypeColor;
using CalreVik.Front.UI.Areas.Common.Models.FieldValues;
using CalreVik.Framework.Extensions;
using System.Collections.Generic;

namespace CalreVik.Front.UI.Areas.ImpactAnalysis.Models
{
    /// <summary>
    /// Data Model class for a MetadataTypeAction
    /// </summary>
    public class MetadataInstanceActionImpactAnalysisViewModel
    {
        /// <summary>
        /// New state of Metadata
        /// </summary>
        public bool IsNew { get; set; }

        public bool ForImport { get; set; }

        /// <summary>
        /// Context domain
        /// </summary>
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

        public string DataQualityPicture { get; set; }

        public List<string> MetadataBefore { get; set; }
        public List<string> MetadataAfter { get; set; }

        public DomainImpactAnalysisViewModel DomainModel { get; set; }

        public List<long> MetadataTypeIdsSelectable { get; set; }


        //==============================================================//
        // Functions
        //==============================================================//

        #region LoadMetadataInstance
        /// <summary>
        /// Loads a metadata instance
        /// </summary>
        /// <param name="metadataInstance"></param>
        /// <param name="rights"></param>
        public void LoadMetadataInstance(MetadataInstance metadataInstance, MetadataType metadataType, string dataQualityPicture, string metadataTypePicture, string labelWorkflow, IMetadataUrlProvider metadataUrlProvider, INavigationRightsCache rights, IMetadataTypeColorService metadataTypeColorService)
        {
            // Id.Value throws when the instance or its type has no ID, so only persisted entities
            // can be loaded.
            IdMetadataInstance = metadataInstance.Id.Value;
            IdMetadataType = metadataType.Id.Value;
            Label = metadataInstance.GetMainLabel();
            // The color comes from the color service for the type, not from a field on the
            // instance.
            Color = metadataTypeColorService.GetMetadataTypeColor(metadataType);
            Icon = metadataTypePicture;

            // With a state the tooltip appends its label, for example "Sales" in state "Draft"
            // gives "Sales (Draft)"; without a state it is the plain label.
            LabelToolTip = metadataInstance.State != null ? Label +" ("+ metadataInstance.State.GetLabel() + ")" : Label;

            // Every state-derived field falls back when the state is null: empty color, false for
            // start and final, and an empty state label.
            ColorWorkflow = metadataInstance.State != null ? metadataInstance.State.DisplayColor : "";
            IsStartStateWorkflow = metadataInstance.State != null ? metadataInstance.State.IsStart : false;
            IsFinalStateWorkflow = metadataInstance.State != null ? metadataInstance.State.IsFinal : false;
            LabelStateWorkflow = metadataInstance.State != null ? metadataInstance.State.GetLabel() : "";
            LabelWorkflow = labelWorkflow;

            // Value throws when the instance has no domain ID.
            IdDomain = metadataInstance.GetDomainId().Value;

            // The three classification flags are read from the instance's field values.
            IsPersonalData = metadataInstance.FieldValues.GetPersonnelDataFieldValue();
            IsKpiData = metadataInstance.FieldValues.GetKpiDataFieldValue();
            IsReferenceData = metadataInstance.FieldValues.GetReferenceDataFieldValue();

            DataQualityPicture = dataQualityPicture;

            // New lists on each load discard entries from any earlier load.
            MetadataBefore = new List<string>();
            MetadataAfter = new List<string>();
        }
        #endregion

    }
}
