/*
 * Lists five origin labels; AdvancedModule's value is "Advanced module" with a space, unlike
 * AreaKeys.AdvancedModule.
 */
namespace CalreVik.Contracts.Constants.Meta
{
    public static class MetadataOriginKeys
    {
        public const string Portal = "Portal";
        public const string AdvancedModule = "Advanced module";
        public const string Connector = "Connector";
        public const string API = "API";
        public const string CSV = "CSV";
    }
}
