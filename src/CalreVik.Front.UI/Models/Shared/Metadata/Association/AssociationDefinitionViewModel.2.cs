using System.Collections.Generic;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Services.Associations.AssociationDefinitionManagement;
using CalreVik.Front.UI.Areas.Administration.Models.UserGroupRole;
using CalreVik.Framework.Extensions;

namespace CalreVik.Front.UI.Models.Shared.Metadata.Association
{
    /// <summary>
    /// View Model for AssociationDefinition.
    /// </summary>
    public class AssociationDefinitionViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AssociationDefinitionViewModel" /> class.
        /// </summary>
        public AssociationDefinitionViewModel()
        {
            // Both members start non-null so a freshly bound or new model can be rendered before
            // Load runs.
            AssociationLinkType = new AssociationLinkTypesViewModel();
            ReferenceDataLinkTerminationSelectable = new List<ComboboxSuggestionViewModel>();
        }

        /// <summary>
        /// Gets or sets a label indicating if the entity is new (Id == null).
        /// </summary>
        public bool IsNew => !Id.HasValue;

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        public long? Id { get; set; }

        /// <summary>
        /// Gets or sets the label name.
        /// </summary>
        public string LabelName { get; set; }

        /// <summary>
        /// Gets or sets the label description.
        /// </summary>
        public string LabelDescription { get; set; }

        /// <summary>
        /// Gets or sets the association link type id.
        /// </summary>
        public long? AssociationLinkTypeId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [show in portal].
        /// </summary>
        public bool ShowInPortal { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this entity is user deletable.
        /// </summary>
        public bool UserDeletable { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this entity is visible.
        /// </summary>
        public bool IsVisible { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [is reference data].
        /// </summary>
        public bool IsReferenceData { get; set; }

        /// <summary>
        /// Gets or sets the reference data link termination id selected.
        /// </summary>
        public long? ReferenceDataLinkTerminationIdSelected { get; set; }

        /// <summary>
        /// Gets or sets the reference data link termination selectable.
        /// </summary>
        public List<ComboboxSuggestionViewModel> ReferenceDataLinkTerminationSelectable { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [regroup in impact analysis].
        /// </summary>
        public bool RegroupInImpactAnalysis { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether template association is parent-child type.
        /// </summary>
        public bool IsParentChildType { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether template association is source-target type.
        /// </summary>
        public bool IsSourceTargetType { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether template association is data quality type.
        /// </summary>
        public bool IsDataQuality { get; set; }

        /// <summary>
        /// Gets or sets the type of the association link.
        /// </summary>
        /// <value>
        /// The type of the association link.
        /// </value>
        public AssociationLinkTypesViewModel AssociationLinkType { get; set; }

        /// <summary>
        /// Loads the specified association definition.
        /// </summary>
        /// <param name="associationDefinition">The association definition.</param>
        public void Load(AssociationDefinition associationDefinition)
        {
            // A fresh instance replaces the one from the constructor, so no values from an earlier
            // load survive.
            AssociationLinkType = new AssociationLinkTypesViewModel();
            // Throws with this message when the id is null, so Load only accepts a definition that
            // is already saved.
            Id = associationDefinition.Id.GetValueOrThrow("the association definition Id was null");
            LabelDescription = associationDefinition.GetDescription();
            LabelName = associationDefinition.GetLabel();
            // Throws when the link type id is null, so a link type is required before loading.
            AssociationLinkTypeId = associationDefinition.AssociationLinkTypeId.GetValueOrThrow("the association link type Id was null");
            // The two flags compare exact, case-sensitive internal names, so a link type with any
            // other name leaves both false. AssociationLinkType must be loaded, or this line
            // throws.
            IsParentChildType = associationDefinition.AssociationLinkType.InternalName == "ParentChild";
            IsSourceTargetType = associationDefinition.AssociationLinkType.InternalName == "SourceTarget";
            RegroupInImpactAnalysis = associationDefinition.RegroupInImpactAnalysis;
            ShowInPortal = associationDefinition.ShowInPortalPage;
            AssociationLinkType.Load(associationDefinition.AssociationLinkType);
            IsVisible = associationDefinition.IsVisible;
            UserDeletable = associationDefinition.UserDeletable;
            IsDataQuality = associationDefinition.IsDataQuality;
            IsReferenceData = associationDefinition.IsReferenceData;
            // The selectable list is not filled here and keeps what it held before; only the
            // selected id is copied.
            ReferenceDataLinkTerminationIdSelected = associationDefinition.ReferenceDataLinkTerminationId;
        }

        /// <summary>
        /// Reverse map the AssociationDefinitionViewModel to the AssociationDefinitionEntry.
        /// </summary>
        /// <returns> the AssociationDefinitionEntry </returns>
        public AssociationDefinitionEntry ReverseMapAssociationDefinitionEntry()
        {
            // UserDeletable, IsParentChildType, IsSourceTargetType and the link type view model
            // are not carried into the entry; only the fields listed here reach the save.
            var associationDefinitionEntry = new AssociationDefinitionEntry
            {
                Id = Id,
                AssociationLinkTypeId = AssociationLinkTypeId,
                IsDataQuality = IsDataQuality,
                LabelName = LabelName,
                ShowInPortal = ShowInPortal,
                IsVisible = IsVisible,
                RegroupInImpactAnalysis = RegroupInImpactAnalysis,
                LabelDescription = LabelDescription,
                IsReferenceData = IsReferenceData,
                ReferenceDataLinkTerminationId = IsReferenceData ? ReferenceDataLinkTerminationIdSelected : null,
                MetadataTypes = new List<CalreVik.BLL.Core.Entities.Meta.MetadataType>()
            };

            return associationDefinitionEntry;
        }
    }
}
