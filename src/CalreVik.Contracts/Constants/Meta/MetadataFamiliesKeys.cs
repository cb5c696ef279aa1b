/*
 * Names the two metadata families, Technical and Functional.
 */
namespace CalreVik.Contracts.Constants.Meta;

public class MetadataFamiliesKeys
{
    public const string Technical = "Technical";
    /// <summary>
    /// Same text as MetadataCategoriesKeys.Functional, so a bare string can't tell a family from a
    /// category.
    /// </summary>
    public const string Functional = "Functional";
}
