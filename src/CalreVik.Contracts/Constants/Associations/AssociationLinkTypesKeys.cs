/*
 * Names the three association link types, as strings equal to their member names.
 */
namespace CalreVik.Contracts.Constants.Associations;
public static class AssociationLinkTypesKeys
{
	public const string ParentChild = nameof(ParentChild);

	public const string SourceTarget = nameof(SourceTarget);

	public const string Neutral = nameof(Neutral);
}
