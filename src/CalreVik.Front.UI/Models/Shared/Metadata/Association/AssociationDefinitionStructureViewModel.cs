/*
 * Maps an association definition structure into the page model that carries the definition, its
 * entity identification and the field categories to display. Load runs in a fixed order: it sets
 * EntityId and EntityType, then loads AssociationDefinition, then adds one
 * AssociationDefinitionFieldCategoryStructureViewModel per kept category. One constructor hands
 * IHttpContextAccessor to the base class. The other constructor omits it.
 */
using CalreVik.BLL.Services.Associations.Structure;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.Front.UI.Models.Shared.Abstraction;

namespace CalreVik.Front.UI.Models.Shared.Metadata.Association;

public class AssociationDefinitionStructureViewModel : StructureWithFieldCategories
{
    /// <summary>
    /// Both constructors create AssociationDefinition, so Load can call into it without a null
    /// check.
    /// </summary>
    public AssociationDefinitionStructureViewModel(IHttpContextAccessor httpContextAccessor) : base(httpContextAccessor)
    {
        AssociationDefinition = new AssociationDefinitionViewModel();
    }

    public AssociationDefinitionStructureViewModel()
    {
        AssociationDefinition = new AssociationDefinitionViewModel();
    }

    public AssociationDefinitionViewModel AssociationDefinition { get; set; }
    public bool AssociationUnDeleteSuccess { get; set; }

    public void Load(AssociationDefinitionStructure associationDefinitionStructure, INavigationRightsCache navigationRights)
    {
        //Set of the Entity Id/Type
        if (associationDefinitionStructure.AssociationDefinition.Id != null)
        {
            // Without an Id, EntityId keeps whatever value it already had.
            EntityId = associationDefinitionStructure.AssociationDefinition.Id.Value;
        }

        // EntityType is the same fixed string for every association definition.
        EntityType = "AssociationDefinition";

        AssociationDefinition.Load(associationDefinitionStructure.AssociationDefinition);

        foreach (var fieldCategoryStructure in associationDefinitionStructure.FieldCategories)
        {
            // A category is kept if it is visible or has at least one field. A hidden category
            // with fields is still added, while a hidden empty one is dropped.
            if (fieldCategoryStructure.FieldCategory.IsVisible || fieldCategoryStructure.Fields.Any())
            {
                var fieldCategory = new AssociationDefinitionFieldCategoryStructureViewModel();

                fieldCategory.Load(fieldCategoryStructure, navigationRights);

                FieldCategories.Add(fieldCategory);
            }
        }
    }
}
