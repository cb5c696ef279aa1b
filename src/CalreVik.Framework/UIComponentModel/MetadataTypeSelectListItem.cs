namespace CalreVik.Framework.UIComponentModel;

/// <summary>
///     Used to create a select list items for the metadata type select2
/// </summary>
public class MetadataTypeSelectListItem
{
    /// <summary>
    ///     Metadata Type Id
    /// </summary>
    public long? MetadataTypeId { get; set; }

    /// <summary>
    ///     Metadata Type Label
    /// </summary>
    public string? MetadataTypeLabel { get; set; }

    /// <summary>
    /// Metadata type display order
    /// </summary>
    public long? MetadataTypeDisplayOrder { get; set; }

    /// <summary>
    ///     Metadata Category Id
    /// </summary>
    public long? MetadataCategoryId { get; set; }

    /// <summary>
    ///     Metadata Category Label
    /// </summary>
    public string? MetadataCategoryLabel { get; set; }

    /// <summary>
    /// Metadata category display order
    /// </summary>
    public long? MetadataCategoryDisplayOrder { get; set; }
}
