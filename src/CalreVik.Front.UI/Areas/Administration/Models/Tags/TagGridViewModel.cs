/*
 * Grid row and editor model for a tag. Load copies a Tag including its audit fields and reads the
 * label and description through GetLabel(null) and GetDescription(null). The attributes drive grid
 * editing: UIHint names the editor templates, Label is required and capped at 20 characters, and
 * MetadataCount is marked not editable.
 */
using CalreVik.BLL.Core.Entities.Tags;
using CalreVik.BLL.Services.Globalization.DataAnnotations;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace CalreVik.Front.UI.Areas.Administration.Models.Tags;

#region Using Directives
#endregion

public class TagGridViewModel
{
    public long? Id { get; set; }

    public string InternalName { get; set; }

    /// <summary>
    /// Label is the only field validated here; Required rejects an empty label and MaxLength(20)
    /// rejects longer ones.
    /// </summary>
    [UIHint("TaglabelTextBox")]
    [Required]
    [MaxLength(20)]
    [LocalizedDisplayName("UI.Administration.TagsList", "nameLabel")]
    public string Label { get; set; }

    public string InternalDescription { get; set; }

    public string DescriptionLabel { get; set; }

    public long? TagCategoryId { get; set; }

    /// <summary>
    /// The initializer and DefaultValue both make new tags visible, and AllowInitialValue lets the
    /// value be given when the tag is created.
    /// </summary>
    [UIHint("VisibilityCheckBox")]
    [Editable(true, AllowInitialValue = true)]
    [DefaultValue(true)]
    public bool IsVisible { get; set; } = true;

    [UIHint("TagColorPicker")]
    public string Color { get; set; }

    public string PictureKey { get; set; }

    [UIHint("PriorityNumericTextBox")]
    public int Priority { get; set; }

    public DateTime? CreationTime { get; set; }

    public long? CreationUserId { get; set; }

    public DateTime? UpdateTime { get; set; }

    public long? UpdateUserId { get; set; }

    public DateTime? DeleteTime { get; set; }

    public long? DeleteUserId { get; set; }

    /// <summary>
    /// Load never sets this value, so it stays 0 unless something else fills it.
    /// </summary>
    [Editable(false)]
    public int MetadataCount { get; set; }

    /// <summary>
    /// Same rule as for roles: no id means the tag is not yet saved.
    /// </summary>
    public bool IsNew
    {
        get { return !Id.HasValue; }
    }

    #region Loading

    public void Load(Tag tag)
    {
        Id = tag.Id;
        TagCategoryId = tag.TagCategoryId;
        InternalName = tag.InternalName;
        Label = tag.GetLabel(null);
        InternalDescription = tag.InternalDescription;
        DescriptionLabel = tag.GetDescription(null);
        PictureKey = tag.PictureKey;
        Color = tag.Color;
        Priority = tag.Priority;
        IsVisible = tag.IsVisible;
        CreationUserId = tag.CreationUserId;
        CreationTime = tag.CreationTime;
        UpdateUserId = tag.UpdateUserId;
        UpdateTime = tag.UpdateTime;
        DeleteUserId = tag.DeleteUserId;
        DeleteTime = tag.DeleteTime;
    }
    #endregion
}
