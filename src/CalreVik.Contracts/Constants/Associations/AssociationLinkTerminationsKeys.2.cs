/*
 * String keys for association link ends; Child/Parent, Source/Target and Neutral match
 * AssociationLinkTypesKeys by name.
 */
namespace CalreVik.Contracts.Constants.Associations;

public static class AssociationLinkTerminationsKeys
{
    public const string Child = "Child";
    public const string Parent = "Parent";
    public const string Source = "Source";
    public const string Target = "Target";
    public const string Neutral = "Neutral";
}
