/*
 * Names the two directions for walking an association hierarchy, with each value equal to its
 * member name.
 */
namespace CalreVik.Contracts.Constants.Associations;

public static class AssociationHierarchySearchDirectionKeys
{
	public const string TopToBottom = nameof(TopToBottom);

	public const string BottomToTop = nameof(BottomToTop);
}
