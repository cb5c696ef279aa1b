/*
 * Holds the editable settings of an association definition, plus two computed flags: an entry with
 * no Id counts as new, and one whose metadata types all share the same Id counts as a
 * self-association.
 */
using CalreVik.BLL.Core.Entities.Meta;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.BLL.Services.Associations.AssociationDefinitionManagement
{
    public class AssociationDefinitionEntry
    {
        public bool IsNew => !Id.HasValue;

        public long? Id { get; set; }

        public string? LabelName { get; set; }

        public string? LabelDescription { get; set; }

        public string? FrenchLabelDescription { get; set; }

        public string? EnglishLabelDescription { get; set; }

        public long? AssociationLinkTypeId { get; set; }

        public bool ShowInPortal { get; set; }

        public bool IsVisible { get; set; }

        public bool IsReferenceData { get; set; }

        public long? ReferenceDataLinkTerminationId { get; set; }

        public bool RegroupInImpactAnalysis { get; set; }

        public bool IsDataQuality { get; set; }        

        public IEnumerable<MetadataType> MetadataTypes { get; set; }

        public bool DisplayFieldForImpactAnalysis { get; set; }

        public long? FieldIdForImpactAnalysis { get; set; }

        /// <summary>
        /// Defaults to true, so a new entry is deletable unless a caller clears the flag.
        /// </summary>
        public bool UserDeletable { get; set; } = true;

        /// <summary>
        /// Counts distinct metadata type Ids; for example, types with Ids 5 and 5 give one distinct
        /// Id, so the entry is a self-association. An empty list gives zero, so the result is
        /// false. A null MetadataTypes throws.
        /// </summary>
        public bool IsSelfAssociation => MetadataTypes.Select(e => e.Id).Distinct().Count() == 1;
    }
}
