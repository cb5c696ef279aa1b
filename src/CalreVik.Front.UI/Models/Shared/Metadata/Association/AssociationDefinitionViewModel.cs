/*
 * Form model for an association definition that maps in both directions. Load copies an
 * AssociationDefinition entity into flat properties and derives the link-type flags.
 * ReverseMapAssociationDefinitionEntry builds the AssociationDefinitionEntry that is sent back for
 * saving. The two combobox suggestion lists start empty and are not filled by Load, so whoever
 * renders the form must populate them.
 */
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Services.Associations.AssociationDefinitionManagement;
using CalreVik.BLL.Services.Globalization.DataAnnotations;
using CalreVik.Front.BLL.MVC.ModelBinders;
using CalreVik.Front.UI.Areas.Administration.Models.UserGroupRole;
using CalreVik.Framework.Extensions;
using Microsoft.AspNetCore.Mvc;

namespace CalreVik.Front.UI.Models.Shared.Metadata.Association;

public class AssociationDefinitionViewModel
{
    /// <summary>
    /// Every collection and the nested link-type model are created here, so the form can bind even
    /// before Load runs.
    /// </summary>
    public AssociationDefinitionViewModel()
    {
        AssociationLinkType = new AssociationLinkTypesViewModel();
        ReferenceDataLinkTerminationSelectable = new List<ComboboxSuggestionViewModel>();
        FieldsToDisplayIntoImpactAnalysisSelectable = new List<ComboboxSuggestionViewModel>();
    }

    /// <summary>
    /// IsNew stays true until an Id is set. Load always assigns Id, so a loaded model is never new.
    /// </summary>
    public bool IsNew => !Id.HasValue;
    public long? Id { get; set; }

    public string LabelName { get; set; }

    /// <summary>
    /// The description is limited to 1000 characters, with a localized error message. It is bound
    /// through NormalizedStringModelBinder.
    /// </summary>
    [LocalizedStringLength(1000, "Generic.Errors", "InvalidMaxLength")]
    [ModelBinder(typeof(NormalizedStringModelBinder))]
    public string LabelDescription { get; set; }

    public long? AssociationLinkTypeId { get; set; }

    public bool ShowInPortal { get; set; }
    public bool UserDeletable { get; set; }
    public bool IsVisible { get; set; }

    public bool IsReferenceData { get; set; }
    /// <summary>
    /// This holds the chosen entry from ReferenceDataLinkTerminationSelectable. It only counts when
    /// IsReferenceData is true; see the reverse mapping.
    /// </summary>
    public long? ReferenceDataLinkTerminationIdSelected { get; set; }
    public List<ComboboxSuggestionViewModel> ReferenceDataLinkTerminationSelectable { get; set; }

    public bool FieldDisplayedIntoImpactAnalysis { get; set; }
    /// <summary>
    /// This holds the chosen entry from FieldsToDisplayIntoImpactAnalysisSelectable.
    /// </summary>
    public long? FieldIdDisplayedIntoImpactAnalysisSelected { get; set; }
    public List<ComboboxSuggestionViewModel> FieldsToDisplayIntoImpactAnalysisSelectable { get; set; }

    public bool RegroupInImpactAnalysis { get; set; }

    public bool IsParentChildType { get; set; }
    public bool IsSourceTargetType { get; set; }
    public bool IsDataQuality { get; set; }
    public AssociationLinkTypesViewModel AssociationLinkType { get; set; }

    public void Load(AssociationDefinition associationDefinition)
    {
        // Each Load replaces the link-type model instead of reusing it, so no values from a
        // previous load remain.
        AssociationLinkType = new AssociationLinkTypesViewModel();

        // Both ids are read through GetValueOrThrow with an explanatory message, so an entity
        // without an Id or link type id is not accepted.
        Id = associationDefinition.Id.GetValueOrThrow("the association definition Id was null");
        LabelDescription = associationDefinition.GetDescription();
        LabelName = associationDefinition.GetLabel();
        AssociationLinkTypeId = associationDefinition.AssociationLinkTypeId.GetValueOrThrow("the association link type Id was null");
        // These are exact, case-sensitive comparisons on the internal name. Any other name leaves
        // both flags false. The entity's AssociationLinkType must be loaded, because it is
        // dereferenced here and again at AssociationLinkType.Load.
        IsParentChildType = associationDefinition.AssociationLinkType.InternalName == "ParentChild";
        IsSourceTargetType = associationDefinition.AssociationLinkType.InternalName == "SourceTarget";
        RegroupInImpactAnalysis = associationDefinition.RegroupInImpactAnalysis;

        ShowInPortal = associationDefinition.ShowInPortalPage;

        AssociationLinkType.Load(associationDefinition.AssociationLinkType);
        IsVisible = associationDefinition.IsVisible;
        UserDeletable = associationDefinition.UserDeletable;
        IsDataQuality = associationDefinition.IsDataQuality;
        IsReferenceData = associationDefinition.IsReferenceData;
        // The termination id is copied even when the definition is not reference data. The reverse
        // mapping is where it gets dropped.
        ReferenceDataLinkTerminationIdSelected = associationDefinition.ReferenceDataLinkTerminationId;
        FieldDisplayedIntoImpactAnalysis = associationDefinition.DisplayFieldForImpactAnalysis;
        FieldIdDisplayedIntoImpactAnalysisSelected = associationDefinition.FieldIdForImpactAnalysis;
    }

    /// <summary>
    /// Builds the save entry from the form values. UserDeletable and the derived IsParentChildType
    /// and IsSourceTargetType are not part of it, and MetadataTypes is always sent as an empty
    /// list.
    /// </summary>
    public AssociationDefinitionEntry ReverseMapAssociationDefinitionEntry()
    {
        // ReferenceDataLinkTerminationId is cleared unless IsReferenceData is true. For example,
        // IsReferenceData false with selected id 5 sends null. FieldIdForImpactAnalysis is sent as
        // selected, regardless of FieldDisplayedIntoImpactAnalysis.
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
            DisplayFieldForImpactAnalysis = FieldDisplayedIntoImpactAnalysis,
            FieldIdForImpactAnalysis = FieldIdDisplayedIntoImpactAnalysisSelected,
            MetadataTypes = new List<CalreVik.BLL.Core.Entities.Meta.MetadataType>()
        };

        return associationDefinitionEntry;
    }
}
