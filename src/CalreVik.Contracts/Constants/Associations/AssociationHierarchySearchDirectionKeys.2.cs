namespace CalreVik.Contracts.Constants.Associations;

/// <summary>
/// These values are matched as exact strings and give the direction a hierarchy walk takes.
/// </summary>
public static class AssociationHierarchySearchDirectionKeys
{
    public const string TopToBottom = "TopToBottom";  //usually declared as top to bottom
    public const string BottomToTop = "BottomToTop";  //usually declared as bottom to top
}
