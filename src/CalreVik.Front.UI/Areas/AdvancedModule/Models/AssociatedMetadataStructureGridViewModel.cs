using System.Collections.Generic;
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Services.Associations.Security;
using CalreVik.Framework.Extensions;

namespace CalreVik.Front.UI.Areas.AdvancedModule.Models;

/// <summary>
/// Class that represents the structure of a metadata which is associated to another one
/// through an association instance
/// </summary>
public class AssociatedMetadataStructureGridViewModel
{
    /// <summary>
    /// Initializes a new instance of the <see cref="AssociatedMetadataStructureGridViewModel"/> class.
    /// </summary>
    public AssociatedMetadataStructureGridViewModel()
    {
        // Both lists start empty so a view given an unloaded model sees no rows instead of a null
        // reference.
        Fields = [];
        FieldValues = [];
    }

    /// <summary>
    /// Gets the id of the metadata.
    /// </summary>
    /// <value>The id of the metadata.</value>
    public long PreviousMetadataInstance { get; set; }

    /// <summary>
    /// Gets the id of the metadata.
    /// </summary>
    /// <value>The id of the metadata.</value>
    public long MetadataInstanceId { get; set; }

    /// <summary>
    /// Gets whether the metadata was deleted or not.
    /// </summary>
    /// <value>Whether the metadata was deleted or not.</value>
    public bool MetadataIsDeleted { get; set; }

    /// <summary>
    /// Gets the id of the metadata.
    /// </summary>
    /// <value>The id of the metadata.</value>
    public long AssociationInstanceId { get; set; }

    /// <summary>
    /// Gets the association label
    /// </summary>
    /// <value>The association label</value>
    public string AssociationInstanceLabelName { get; set; }

    /// <summary>
    /// Gets the main label of the associated metadata.
    /// </summary>
    /// <value>The main label of the associated metadata.</value>
    public string MetadataInstanceLabelName { get; set; }

    /// <summary>
    /// Gets the link of the associated metadata.
    /// </summary>
    /// <value>The link of the associated metadata.</value>
    public long LinkTerminaisonMetadataAssociated { get; set; }

    /// <summary>
    /// Gets all the fields of a specific metadata.
    /// </summary>
    /// <value>All the fields of a specific metadata.</value>
    public List<FieldGridViewModel> Fields { get; set; }

    /// <summary>
    /// Gets all the field values of a specific metadata.
    /// </summary>
    /// <value>All the field values of a specific metadata.</value>
    public List<FieldValueGridViewModel> FieldValues { get; set; }

    /// <summary>
    /// Load datas from Associated Metadata
    /// </summary>
    public void Load(AssociatedMetadata associatedMetadataInstance, List<FieldGridViewModel> fieldModels,
        List<FieldValueGridViewModel> fieldValueModels, long metadataInstanceId, long linkTerminaison)
    {
        // The association and metadata ids are nullable and are unwrapped with GetValueOrThrow, so
        // Load expects both entities to carry ids.
        AssociationInstanceId = associatedMetadataInstance.Association.Id.GetValueOrThrow();
        AssociationInstanceLabelName = associatedMetadataInstance.Association.GetMainLabel();
        MetadataInstanceId = associatedMetadataInstance.MetadataInstance.Id.GetValueOrThrow();
        MetadataIsDeleted = associatedMetadataInstance.MetadataInstance.IsDeleted;
        MetadataInstanceLabelName = associatedMetadataInstance.MetadataInstance.GetMainLabel();
        LinkTerminaisonMetadataAssociated = linkTerminaison;
        // The caller's lists are stored by reference, not copied, so later changes the caller
        // makes to them also show in this model.
        Fields = fieldModels;
        FieldValues = fieldValueModels;
        // The caller's metadata id goes into PreviousMetadataInstance. MetadataInstanceId, set
        // above, is the id of the associated metadata.
        PreviousMetadataInstance = metadataInstanceId;
    }
}
