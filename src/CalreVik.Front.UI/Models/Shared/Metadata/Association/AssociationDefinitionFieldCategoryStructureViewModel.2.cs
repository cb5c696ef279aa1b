/*
 * Builds the view model for one field category of an association definition structure. The
 * constructor starts with an empty field list and category. Load fills in the category, then adds
 * one loaded FieldActionViewModel per source field, in source order, passing the same navigation
 * rights cache to each.
 */
using System.Collections.Generic;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Services.Associations.Structure;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.Front.UI.Models.Shared.Abstraction;
using CalreVik.Front.UI.Models.Shared.Metadata.Structure;

namespace CalreVik.Front.UI.Models.Shared.Metadata.Association
{
    /// <summary>
    /// View model for <see cref="AssociationDefinitionFieldCategoryStructure"/>
    /// </summary>
    public class AssociationDefinitionFieldCategoryStructureViewModel : FieldCategoryStructureViewModel
    {
        /// <summary>
        /// Class constructor.
        /// </summary>
        public AssociationDefinitionFieldCategoryStructureViewModel()
        {
            // Both members are created here, so Load can call FieldCategory.Load and Fields.Add
            // without null checks.
            Fields = new List<FieldActionViewModel>();
            FieldCategory = new FieldCategoryInStructureViewModel();
        }

        /// <summary>
        /// Loads the specified association definition field category structure.
        /// </summary>
        /// <param name="associationDefinitionFieldCategoryStructure">The metadata field category structure.</param>
        /// <param name="navigationRights">The navigation rights cache.</param>
        public void Load(AssociationDefinitionFieldCategoryStructure associationDefinitionFieldCategoryStructure, INavigationRightsCache navigationRights)
        {
            // A null category or a null field list is skipped, which keeps the empty defaults from
            // the constructor.
            if (associationDefinitionFieldCategoryStructure.FieldCategory != null)
            {
                FieldCategory.Load(associationDefinitionFieldCategoryStructure.FieldCategory);
            }

            if (associationDefinitionFieldCategoryStructure.Fields != null)
            {
                foreach (Field field in associationDefinitionFieldCategoryStructure.Fields)
                {
                    var fieldViewModel = new FieldActionViewModel();
                    fieldViewModel.Load(field, navigationRights);
                    // Fields are added to the existing list rather than replacing it, so a second
                    // Load on the same instance lists every field again.
                    Fields.Add(fieldViewModel);
                }
            }
        }
    }
}
