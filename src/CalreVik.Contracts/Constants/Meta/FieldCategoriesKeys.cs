/*
 * Names the two field categories, General and Internal, as string constants.
 */
namespace CalreVik.Contracts.Constants.Meta;

public class FieldCategoriesKeys
{
    public const string General = "General";
    public const string Internal = "Internal";
}
