/*
 * Builds the view model for one field category of an association definition from its
 * business-layer structure. Each field becomes a FieldActionViewModel that also receives the
 * user's navigation rights. AssociationDefinitionStructureViewModel creates and loads one of these
 * for each category it keeps.
 */
using CalreVik.BLL.Services.Associations.Structure;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.Front.UI.Models.Shared.Abstraction;
using CalreVik.Front.UI.Models.Shared.Metadata.Structure;

namespace CalreVik.Front.UI.Models.Shared.Metadata.Association;

public class AssociationDefinitionFieldCategoryStructureViewModel : FieldCategoryStructureViewModel
{
    /// <summary>
    /// Fields and FieldCategory start out empty rather than null, so Load can fill them directly
    /// and a view can render a category that was never loaded.
    /// </summary>
    public AssociationDefinitionFieldCategoryStructureViewModel()
    {
        Fields = new List<FieldActionViewModel>();
        FieldCategory = new FieldCategoryInStructureViewModel();
    }

    public void Load(AssociationDefinitionFieldCategoryStructure associationDefinitionFieldCategoryStructure, INavigationRightsCache navigationRights)
    {
        // A null category leaves the empty FieldCategoryInStructureViewModel from the constructor
        // in place.
        if (associationDefinitionFieldCategoryStructure.FieldCategory != null)
        {
            FieldCategory.Load(associationDefinitionFieldCategoryStructure.FieldCategory);
        }

        // Null Fields leaves the list empty. Otherwise fields are appended in source order, so
        // calling Load twice duplicates them.
        if (associationDefinitionFieldCategoryStructure.Fields != null)
        {
            foreach (var field in associationDefinitionFieldCategoryStructure.Fields)
            {
                var f = new FieldActionViewModel();
                f.Load(field, navigationRights);
                Fields.Add(f);
            }
        }
    }
}
