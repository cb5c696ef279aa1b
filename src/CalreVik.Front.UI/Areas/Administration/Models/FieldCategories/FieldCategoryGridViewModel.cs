/*
 * Holds one field category row for a grid, filled from the entity by Load.
 */
using CalreVik.BLL.Core.Entities.Meta;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace CalreVik.Front.UI.Areas.Administration.Models.FieldCategories
{
	public class FieldCategoryGridViewModel
    {
        public long? Id { get; set; }

        public string Label { get; set; }

        public string Description { get; set; }

        public string? PictureKey { get; set; }

        /// <summary>
        /// The property is rendered with the VisibilityCheckBox editor template, is marked
        /// editable, and declares true as its default.
        /// </summary>
        [UIHint("VisibilityCheckBox")]
        [Editable(true, AllowInitialValue = true)]
        [DefaultValue(true)]
        public bool IsVisible { get; set; }

        public bool UserUpdatable { get; set; }

        public bool UserDeletable { get; set; }

        public int? DisplayOrder { get; set; }

        /// <summary>
        /// Id!.Value throws InvalidOperationException when the category has no Id, so only
        /// categories that have an Id can be loaded.
        /// </summary>
        public void Load(FieldCategory fieldCategory)
        {
            Id = fieldCategory.Id!.Value;
            Label = fieldCategory.GetLabel();
            Description = fieldCategory.GetDescription();
            IsVisible = fieldCategory.IsVisible;
            DisplayOrder = fieldCategory.DisplayOrder;
            UserDeletable = fieldCategory.UserDeletable;
        }
    }
}
