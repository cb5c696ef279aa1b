namespace CalreVik.Framework.UIComponentModel;

/// <summary>
///     Used to create a select list items for the domain select2
/// </summary>
public class DomainSelectListItem
{
    /// <summary>
    ///     Domain Label
    /// </summary>
    public string DomainLabel { get; set; }

    /// <summary>
    ///     Domain Id
    /// </summary>
    public long DomainId { get; set; }

    /// <summary>
    /// True if user has access to the portal for this domain, false otherwise
    /// </summary>
    public bool HasPortalAccess { get; set; }
}
