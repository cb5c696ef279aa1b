/*
 * Grid row for a field category. Load copies the id, translated label and description, visibility,
 * display order and the deletable flag from the entity.
 */
using CalreVik.BLL.Core.Entities.Meta;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace CalreVik.Front.UI.Areas.Administration.Models.FieldCategories
{
    public class FieldCategoryGridViewModel
    {     
        public long? Id { get; set; }

        public string? Label { get; set; }

        public string? Description { get; set; }

        public string? PictureKey { get; set; }

        /// <summary>
        /// Editable, and rendered with the VisibilityCheckBox template. DefaultValue(true) is only
        /// metadata and does not set the property, which starts as false.
        /// </summary>
        [Editable(true, AllowInitialValue = true)]
        [UIHint("VisibilityCheckBox")]
        [DefaultValue(true)]
        public bool IsVisible { get; set; }

        public bool UserUpdatable { get; set; }

        public bool UserDeletable { get; set; }

        public int? DisplayOrder { get; set; }

        public void Load(FieldCategory? fieldCategory)
        {
            // A null category or a missing id throws here, so only saved categories can be loaded.
            Id = fieldCategory.Id.Value;
            Label = fieldCategory.GetLabel();
            Description = fieldCategory.GetDescription();
            IsVisible = fieldCategory.IsVisible;
            DisplayOrder = fieldCategory.DisplayOrder;
            UserDeletable = fieldCategory.UserDeletable;
        }
    }
}
