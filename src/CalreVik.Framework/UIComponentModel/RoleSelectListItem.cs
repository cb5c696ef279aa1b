namespace CalreVik.Framework.UIComponentModel;

/// <summary>
///     Used to create a select list items for the role select2
/// </summary>
public class RoleSelectListItem
{
    /// <summary>
    ///     Role Label
    /// </summary>
    public string RoleLabel { get; set; }

    /// <summary>
    ///     Role Id
    /// </summary>
    public long RoleId { get; set; }

    /// <summary>
    /// True if user has access to the portal for this role, false otherwise
    /// </summary>
    public bool HasPortalAccess { get; set; }
}
