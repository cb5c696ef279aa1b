/*
 * Metadata category names, each produced by nameof, so each string equals its field name.
 * ValueListChoicesKeys writes the same seven strings again as literals, so a category value and a
 * choice value can be compared directly.
 */
namespace CalreVik.Contracts.Constants.Meta
{
    public class MetadataCategoriesKeys
    {
        public const string Organizational = nameof(Organizational);
        public const string Functional = nameof(Functional);
        public const string Applicative = nameof(Applicative);
        public const string DataQuality = nameof(DataQuality);
        public const string GDPR = nameof(GDPR);
        public const string Cartography = nameof(Cartography);
        public const string Reporting = nameof(Reporting);
    }
}
