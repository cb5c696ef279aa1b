/*
 * Field category entry for structure views. Load copies the category's id, its label (stored in
 * InternalName), its description, its user-updatable flag and its visibility flag, and it keeps no
 * field list.
 */
using CalreVik.BLL.Core.Entities.Meta;

namespace CalreVik.Front.UI.Models.Shared.Metadata.Structure
{
    public class FieldCategoryInStructureViewModel
    {
        public long Id { get; set; }

        public string InternalName { get; set; }

        public string InternalDescription { get; set; }

        public bool UserUpdate { get; set; }

        public bool IsVisible { get; set; }
        
        public void Load(FieldCategory fieldCategory)
        {
            Id = fieldCategory.Id.Value;
            InternalName = fieldCategory.GetLabel();
            InternalDescription = fieldCategory.GetDescription();
            UserUpdate = fieldCategory.UserUpdatable;
            IsVisible = fieldCategory.IsVisible;
        }
    }
}
