/*
 * Lists the seven metadata category names as constants whose values are spelled the same as their
 * names.
 */
namespace CalreVik.Contracts.Constants.Meta;

public class MetadataCategoriesKeys
{
    public const string Organizational = "Organizational";
    public const string Functional = "Functional";
    public const string Applicative = "Applicative";
    public const string DataQuality = "DataQuality";
    public const string GDPR = "GDPR";
    public const string Cartography = "Cartography";
    public const string Reporting = "Reporting";
}
