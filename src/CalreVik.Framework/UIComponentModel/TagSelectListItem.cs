namespace CalreVik.Framework.UIComponentModel;

/// <summary>
///     Used to create a select list items for the tag select2
/// </summary>
public class TagSelectListItem
{
    /// <summary>
    ///     Tag Label
    /// </summary>
    public string TagLabel { get; set; }

    /// <summary>
    ///     Tag Id
    /// </summary>
    public long TagId { get; set; }

    /// <summary>
    ///     Is tag selected or not
    /// </summary>
    public bool Selected { get; set; }

    /// <summary>
    /// Tag priority
    /// </summary>
    public int? Priority { get; set; }

    /// <summary>
    /// Tag color
    /// </summary>
    public string? Color { get; set; }
}
