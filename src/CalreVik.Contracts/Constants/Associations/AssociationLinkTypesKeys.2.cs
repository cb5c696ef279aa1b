/*
 * String keys for the three association link kinds; each value equals its name.
 */
namespace CalreVik.Contracts.Constants.Associations;

public static class AssociationLinkTypesKeys
{
    public const string ParentChild = "ParentChild";
    public const string SourceTarget = "SourceTarget";
    public const string Neutral = "Neutral";
}
