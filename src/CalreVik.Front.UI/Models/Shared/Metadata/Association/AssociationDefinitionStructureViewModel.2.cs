using System.Linq;
using CalreVik.BLL.Services.Associations.Structure;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.Front.UI.Models.Shared.Abstraction;

namespace CalreVik.Front.UI.Models.Shared.Metadata.Association
{
    /// <summary>
    /// View model for AssociationDefinitionStructure.
    /// </summary>
    public class AssociationDefinitionStructureViewModel : StructureWithFieldCategories
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AssociationDefinitionStructureViewModel" /> class.
        /// </summary>
        public AssociationDefinitionStructureViewModel()
        {
            // Never null, so Load can call AssociationDefinition.Load directly.
            AssociationDefinition = new AssociationDefinitionViewModel();
        }

        /// <summary>
        /// Gets or sets the associationDefinition.
        /// </summary>
        public AssociationDefinitionViewModel AssociationDefinition { get; set; }

        /// <summary>
        /// Defines if the association undelete was property done or not.
        /// </summary>
        public bool AssociationUnDeleteSuccess { get; set; }

        /// <summary>
        /// Loads the specified associationDefinition structure.
        /// </summary>
        /// <param name="associationDefinitionStructure">The associationDefinition structure.</param>
        /// <param name="navigationRights">The navigation rights cache.</param>
        public void Load(AssociationDefinitionStructure associationDefinitionStructure, INavigationRightsCache navigationRights)
        {
            // EntityId is only set when the definition has an id; a new definition keeps whatever
            // EntityId already held.
            if (associationDefinitionStructure.AssociationDefinition.Id.HasValue)
            {
                EntityId = associationDefinitionStructure.AssociationDefinition.Id.Value;
            }
            // Fixed type name that identifies this structure as an association definition wherever
            // EntityType is read.
            EntityType = "AssociationDefinition";
            // AssociationDefinition.Load throws when the definition id or link type id is null, so
            // a new, unsaved definition cannot be loaded through this method.
            AssociationDefinition.Load(associationDefinitionStructure.AssociationDefinition);

            // FieldCategories must be non-null here; this loop appends to the list inherited from
            // StructureWithFieldCategories.
            foreach (AssociationDefinitionFieldCategoryStructure associationDefinitionFieldCategory in associationDefinitionStructure.FieldCategories)
            {
                // A hidden category is still kept when it holds at least one field, so its fields
                // are not lost; only hidden and empty categories are dropped. FieldCategory and
                // Fields must both be non-null here, unlike in the child Load, which tolerates
                // null.
                if (associationDefinitionFieldCategory.FieldCategory.IsVisible || associationDefinitionFieldCategory.Fields.Any())
                {
                    var associationDefinitionFieldCategoryViewModel = new AssociationDefinitionFieldCategoryStructureViewModel();
                    associationDefinitionFieldCategoryViewModel.Load(associationDefinitionFieldCategory, navigationRights);
                    FieldCategories.Add(associationDefinitionFieldCategoryViewModel);
                }
            }
        }
    }
}
