/*
 * Pairs a field category's place in a structure with its field models; Fields has only a getter,
 * so the list cannot be replaced through this interface.
 */
using CalreVik.Front.UI.Models.Shared.Metadata;
using CalreVik.Front.UI.Models.Shared.Metadata.Structure;
using System.Collections.Generic;

namespace CalreVik.Front.UI.Models.Shared.Abstraction
{
    public interface IFieldCategoryStructureViewModel
    {
        FieldCategoryInStructureViewModel FieldCategory { get; set; }

        List<FieldActionViewModel> Fields { get; }
    }
}
