/*
 * Describes one association between two metadata instances for the impact analysis screens. It
 * holds the id and main label of the from and to instances, plus the association definition id and
 * the link type label and internal name. The full constructor copies these values out of the two
 * MetadataInstance objects. The single-argument constructor leaves every property at its default.
 */
using System.Diagnostics.CodeAnalysis;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.Front.UI.Areas.Common.Models.FieldValues;
using CalreVik.Framework.Extensions;
using Microsoft.AspNetCore.Http;

namespace CalreVik.Front.UI.Areas.ImpactAnalysis.Models
{
    public class AssociationInstanceActionImpactAnalysisViewModel : FieldAndTrackingViewModel
    {
        private readonly IFieldValueEvaluator _fieldValueEvaluator;

        public long? AssociationDefinitionId { get; set; }

        public string AssociationLinkTypeLabel { get; set; }

        public string AssociationLinkTypeInternalName { get; set; }
        
        public bool IsRegroup { get; set; }

        public string MetadataInstanceMainLabelFrom { get; set; }
        public long? MetadataInstanceIdFrom { get; set; }

        public string MetadataInstanceMainLabelTo { get; set; }
        public long? MetadataInstanceIdTo { get; set; }

        /// <summary>
        /// The attribute turns off code-analysis rule CA2208 for this constructor only.
        /// </summary>
        [SuppressMessage("Usage", "CA2208:Instanciez correctement les arguments d'exceptions", Justification = "<En attente>")]
        public AssociationInstanceActionImpactAnalysisViewModel(IHttpContextAccessor httpContextAccessor)
            : base(httpContextAccessor)
        {

        }

        /// <summary>
        /// The from and to ids are read through GetValueOrThrow, so both instances are expected to
        /// carry an id. The from values are assigned before the to values, and the definition id
        /// and link type strings are copied as given.
        /// </summary>
        public AssociationInstanceActionImpactAnalysisViewModel(MetadataInstance metadataInstanceFrom, MetadataInstance metadataInstanceTo, long associationDefinitionId, string associationLinkTypeMainLabel, string associationLinkTypeInternalName, IFieldValueEvaluator fieldValueEvaluator, IHttpContextAccessor httpContextAccessor)
            : base(httpContextAccessor)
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
