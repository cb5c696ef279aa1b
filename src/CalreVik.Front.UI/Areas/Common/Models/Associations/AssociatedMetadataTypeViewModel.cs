/*
 * Holds the data for the list of metadata types linked to one metadata instance. The outer model
 * carries that instance, its type, a breadcrumb and its deleted flag. Each entry describes one
 * association definition: its fields, the rows already linked, the element definition ids, and
 * whether rows may be created or deleted.
 */
using CalreVik.Front.UI.Areas.AdvancedModule.Models;
using System.Collections.Generic;

namespace CalreVik.Front.UI.Areas.Common.Models.Associations;

public class AssociatedMetadataTypeListViewModel
{
    /// <summary>
    /// Starts with an empty list, so views can enumerate AssociatedMetadataTypes without a null
    /// check.
    /// </summary>
    public AssociatedMetadataTypeListViewModel()
    {
        AssociatedMetadataTypes = new List<AssociatedMetadataTypeViewModel>();
    }
    public long MetadataTypeId { get; set; }
    public long MetadataInstanceId { get; set; }
    public string PortalBreadCrumb { get; set; }
    public bool MetadataIsDeleted { get; set; }
    public List<AssociatedMetadataTypeViewModel> AssociatedMetadataTypes { get; set; }
}

public class AssociatedMetadataTypeViewModel
{
    /// <summary>
    /// All three lists start empty, so an entry built without data shows no fields, no linked rows
    /// and no element definitions.
    /// </summary>
    public AssociatedMetadataTypeViewModel()
    {
        Fields = new List<FieldGridViewModel>();
        AssociatedMetadata = new List<AssociatedMetadataStructureGridViewModel>();
        AssociationElementDefinitionIds = new List<long>();
    }
    public long MetadataTypeId { get; set; }
    public long AssociationDefinitionId { get; set; }
    public string AssociationInstanceLabelName { get; set; }
    public List<long> AssociationElementDefinitionIds { get; set; }
    public long AssociationLinkTerminationId { get; set; }
    public bool IsParent { get; set; }
    public List<FieldGridViewModel> Fields { get; set; }
    public bool AllowCreation { get; set; }
    public bool AllowDeletion  { get; set; }
    public bool ParentAlreadyExist {  get; set; }
    public List<AssociatedMetadataStructureGridViewModel> AssociatedMetadata { get; set; }
}
