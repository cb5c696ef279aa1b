/*
 * One row of a role's metadata rights grid, which pairs a metadata type with its field category
 * structure.
 */
using CalreVik.Front.UI.Models.Shared.Abstraction;
using CalreVik.Front.UI.Models.Shared.Metadata.Structure;

namespace CalreVik.Front.UI.Areas.Administration.Models.Roles;

public class MetadataRightGridRowViewModel
{
    public MetadataTypeViewModel MetadataType { get; set; }

    public FieldCategoryStructureViewModel MetadataFieldCategoryStructure { get; set; }
}
