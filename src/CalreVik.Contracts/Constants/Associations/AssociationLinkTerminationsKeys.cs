/*
 * Lists the five end roles an association link can take. Through nameof, each value equals its
 * member name.
 */
namespace CalreVik.Contracts.Constants.Associations;

public static class AssociationLinkTerminationsKeys
{
	public const string Child = nameof(Child);

	public const string Parent = nameof(Parent);

	public const string Source = nameof(Source);

	public const string Target = nameof(Target);

	public const string Neutral = nameof(Neutral);
}
