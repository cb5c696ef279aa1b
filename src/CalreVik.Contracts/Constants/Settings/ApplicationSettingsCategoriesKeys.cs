/*
 * Setting category names as string constants set by nameof, except BrowserExtensionUrlDetection, a
 * literal equal to its name. Technical and Help are concatenated into keys in
 * ApplicationSettingsKeys, so changing them changes those keys, for example
 * "App_Technical_ExecuteSeeding".
 */
namespace CalreVik.Contracts.Constants.Settings;

public static class ApplicationSettingsCategoriesKeys
{
    public const string Technical = nameof(Technical);
    public const string Smtp = nameof(Smtp);
    public const string Security = nameof(Security);
    public const string WebPortal = nameof(WebPortal);
    public const string ExternalConnections = nameof(ExternalConnections);
    public const string BrowserExtension = nameof(BrowserExtension);
    /// <summary>
    /// Being a literal, this member keeps its value if renamed, unlike the nameof members.
    /// </summary>
    public const string BrowserExtensionUrlDetection = "BrowserExtensionUrlDetection";
    public const string UICustomization = nameof(UICustomization);
    public const string Notifications = nameof(Notifications);
    public const string Menu = nameof(Menu);
    public const string ImpactAnalysis = nameof(ImpactAnalysis);
    public const string SeparatorLabels = nameof(SeparatorLabels);
    public const string Help = nameof(Help);
}
