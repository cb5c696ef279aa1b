namespace CalreVik.Framework.UIComponentModel;

/// <summary>
///     Used to create a select list items for the field select2
/// </summary>
public class FieldSelectListItem
{
    /// <summary>
    ///     Field Id
    /// </summary>
    public string? FieldId { get; set; }

    /// <summary>
    ///     Field Label
    /// </summary>
    public string? FieldLabel { get; set; }

    /// <summary>
    ///     Field display priority
    /// </summary>
    public long? FieldDisplayOrder { get; set; }
}
