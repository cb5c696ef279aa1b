namespace CalreVik.Contracts.Constants.Meta;

/// <summary>
/// Contains the names of metadata origin
/// </summary>
public static class MetadataOriginKeys
{
    public const string Portal = "Portal";
    /// <summary>
    /// This value is "Advanced module", with a space and a lowercase m. It is not equal to
    /// AreaKeys.AdvancedModule or ContextKeys.AdvancedModule.
    /// </summary>
    public const string AdvancedModule = "Advanced module";
    public const string Connector = "Connector";
    public const string API = "API";
    public const string CSV = "CSV";
}
