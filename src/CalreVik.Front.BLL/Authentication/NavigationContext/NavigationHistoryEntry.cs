namespace CalreVik.Front.BLL.Authentication.NavigationContext;

/// <summary>
/// One visited page of a tab's back-navigation history (kept in the session as JSON)
/// </summary>
public class NavigationHistoryEntry
{
    public string Url { get; set; }
}
