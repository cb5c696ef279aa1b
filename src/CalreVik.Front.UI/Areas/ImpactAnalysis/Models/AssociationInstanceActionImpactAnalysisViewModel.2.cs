using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.Front.UI.Areas.Common.Models.FieldValues;
using CalreVik.Framework.Extensions;

namespace CalreVik.Front.UI.Areas.ImpactAnalysis.Models
{
    /// <summary>
    /// View model to model an association definition in the context of an metadata definition
    /// </summary>
    public class AssociationInstanceActionImpactAnalysisViewModel : FieldAndTrackingViewModel
    {
        /// <summary>
        /// The evaluator is only ever set by the parameterised constructor. With the parameterless
        /// constructor it stays null.
        /// </summary>
        private readonly IFieldValueEvaluator _fieldValueEvaluator;

        /// <summary>
        /// Id of the association definition
        /// </summary>
        public long? AssociationDefinitionId { get; set; }

        /// <summary>
        /// Association link type label
        /// </summary>

        public string AssociationLinkTypeLabel { get; set; }

        /// <summary>
        /// Association link type internal name
        /// </summary>
        public string AssociationLinkTypeInternalName { get; set; }

        public bool IsRegroup { get; set; }
        /// <summary>
        /// Metadata instance main label from
        /// </summary>
        public string MetadataInstanceMainLabelFrom { get; set; }

        /// <summary>
        /// Metadata instance id from
        /// </summary>
        public long? MetadataInstanceIdFrom { get; set; }

        /// <summary>
        /// Metadata instance main label to
        /// </summary>
        public string MetadataInstanceMainLabelTo { get; set; }

        /// <summary>
        /// Metadata instance id to
        /// </summary>
        public long? MetadataInstanceIdTo { get; set; }

        /// <summary>
        /// Parameterless constructor that leaves every property unset. It is also needed when the
        /// model is built without the entities, for example during model binding.
        /// </summary>
        public AssociationInstanceActionImpactAnalysisViewModel() { }

        /// <summary>
        /// Both instances must be non-null. GetValueOrThrow throws if either one has no Id, so this
        /// constructor cannot be used with unsaved instances.
        /// </summary>
        public AssociationInstanceActionImpactAnalysisViewModel (MetadataInstance metadataInstanceFrom, MetadataInstance metadataInstanceTo, long associationDefinitionId, string associationLinkTypeMainLabel, string associationLinkTypeInternalName, IFieldValueEvaluator fieldValueEvaluator)
        {
            MetadataInstanceIdFrom = metadataInstanceFrom.Id.GetValueOrThrow();
            MetadataInstanceMainLabelFrom = metadataInstanceFrom.GetMainLabel();
            MetadataInstanceIdTo = metadataInstanceTo.Id.GetValueOrThrow();
            MetadataInstanceMainLabelTo = metadataInstanceTo.GetMainLabel();
            AssociationDefinitionId = associationDefinitionId;
            AssociationLinkTypeLabel = associationLinkTypeMainLabel;
            AssociationLinkTypeInternalName = associationLinkTypeInternalName;
            _fieldValueEvaluator = fieldValueEvaluator;
        }
    }
}
