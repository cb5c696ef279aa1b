using CalreVik.BLL.Core.Entities.Tags;
using CalreVik.BLL.Services.Globalization.DataAnnotations;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace CalreVik.Front.UI.Areas.Administration.Models.Tags
{
    /// <summary>
    /// Tag grid Model
    /// </summary>
    public class TagGridViewModel
    {
        /// <summary>
        /// Indicates a tag is new or not.
        /// </summary>
        public bool IsNew => !Id.HasValue;

        /// <summary>
        /// Tag identifier
        /// </summary>
        public long? Id { get; set; }

        /// <summary>
        /// Internal name
        /// </summary>
        public string InternalName { get; set; }

        /// <summary>
        /// Labels
        /// </summary>
        [UIHint("TaglabelTextBox"), Required, MaxLength(20)]
        [LocalizedDisplayName("UI.Administration.TagsList", "nameLabel")]
        public string Label { get; set; }

        /// <summary>
        /// Description Internal
        /// </summary>
        public string InternalDescription { get; set; }

        /// <summary>
        /// Description
        /// </summary>
        public string DescriptionLabel { get; set; }

        /// <summary>
        /// Tag category identifier
        /// </summary>
        public long? TagCategoryId { get; set; }

        /// <summary>
        /// Color
        /// </summary>
        [UIHint("TagColorPicker")]
        public string Color { get; set; }

        /// <summary>
        /// Picture key
        /// </summary>
        public string PictureKey { get; set; }

        /// <summary>
        /// Priority
        /// </summary>
        [UIHint("PriorityNumericTextBox")]
        public int Priority { get; set; }

        /// <summary>
        /// Visibility
        /// </summary>
        [UIHint("VisibilityCheckBox")]
        [Editable(true, AllowInitialValue = true)]
        [DefaultValue(true)]
        public bool IsVisible { get; set; } = true;

        /// <summary>
        /// Creation time
        /// </summary>
        public DateTime? CreationTime { get; set; }

        /// <summary>
        /// Creation user Id
        /// </summary>
        public long? CreationUserId { get; set; }

        /// <summary>
        /// Update time
        /// </summary>
        public DateTime? UpdateTime { get; set; }

        /// <summary>
        /// Update user id
        /// </summary>
        public long? UpdateUserId { get; set; }

        /// <summary>
        /// Delete time
        /// </summary>
        public DateTime? DeleteTime { get; set; }

        /// <summary>
        /// Delete user id
        /// </summary>
        public long? DeleteUserId { get; set; }

        /// <summary>
        /// Number of metadata concerned by this tag
        /// </summary>
        [Editable(false)]
        public int MetadataCount { get; set; }

        /// <summary>
        /// Load method.
        /// </summary>
        /// <param name="tag"></param>
        public void Load(Tag tag)
        {
            // Copies audit and deletion fields as well, so the grid row matches the entity;
            // MetadataCount is not set here and keeps zero unless assigned separately.
            Id = tag.Id;
            TagCategoryId = tag.TagCategoryId;
            InternalName = tag.InternalName;
            // Label takes the localized label rather than InternalName, and this is the field
            // capped at 20 characters on edit.
            Label = tag.GetLabel();
            InternalDescription = tag.InternalDescription;
            DescriptionLabel = tag.GetDescription();
            PictureKey = tag.PictureKey;
            Color = tag.Color;
            Priority = tag.Priority;
            // Overwrites the default of true, which applies only to rows created in the grid.
            IsVisible = tag.IsVisible;
            CreationUserId = tag.CreationUserId;
            CreationTime = tag.CreationTime;
            UpdateUserId = tag.UpdateUserId;
            UpdateTime = tag.UpdateTime;
            DeleteUserId = tag.DeleteUserId;
            DeleteTime = tag.DeleteTime;
        }
    }
}
