namespace CalreVik.Framework.UIComponentModel;

/// <summary>
///     Used to create a select list items for the value list choice select2
/// </summary>
public class ValueListChoiceSelectListItem
{
    /// <summary>
    ///     ValueListChoice Label
    /// </summary>
    public string ValueListChoiceLabel { get; set; }

    /// <summary>
    ///     ValueListChoice Id
    /// </summary>
    public long ValueListChoiceId { get; set; }

    /// <summary>
    ///     Is ValueListChoice selected or not
    /// </summary>
    public bool Selected { get; set; }

    /// <summary>
    ///     DisplayOrder of the ValueListChoice
    /// </summary>
    public int? DisplayOrder { get; set; }

    /// <summary>
    ///    Picture Key of the ValueListChoice (null if the value list choice has no picture associated)
    /// </summary>
    public string? PictureKey { get; set; }
}
