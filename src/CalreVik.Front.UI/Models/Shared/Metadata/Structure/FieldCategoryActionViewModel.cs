/*
 * Field category model used on field action pages. Load copies the category's id, its label
 * (stored in InternalName), its description and its user-updatable flag.
 */
using CalreVik.BLL.Core.Entities.Meta;
using System.Collections.Generic;

namespace CalreVik.Front.UI.Models.Shared.Metadata.Structure
{
    public class FieldCategoryActionViewModel
    {
        public FieldCategoryActionViewModel()
        {
            // Fields starts as an empty list, and Load leaves it untouched, so the category's
            // fields must be added separately.
            Fields = new List<FieldActionViewModel>();
        }

        public long Id { get; set; }

        public string InternalName { get; set; }

        public string InternalDescription { get; set; }

        public bool UserUpdate { get; set; }

        public List<FieldActionViewModel> Fields { get; set; }
        

        public void Load(FieldCategory fieldCategory)
        {
            Id = fieldCategory.Id.Value;
            InternalName = fieldCategory.GetLabel();
            InternalDescription = fieldCategory.GetDescription();
            UserUpdate = fieldCategory.UserUpdatable;
        }
    }
}
