/*
 * Lists eleven setting category names, each value equal to its constant name. Technical and
 * ImpactAnalysis share their text with keys in AreaKeys, but the classes are separate.
 */
namespace CalreVik.Contracts.Constants.Settings
{
    public static class ApplicationSettingsCategoriesKeys
    {
        public const string Technical = "Technical";
        public const string Smtp = "Smtp";
        public const string Security = "Security";
        public const string WebPortal = "WebPortal";
        public const string ExternalConnections = "ExternalConnections";
        public const string UICustomization = "UICustomization";
        public const string Notifications = "Notifications";
        public const string Menu = "Menu";
        public const string ImpactAnalysis = "ImpactAnalysis";
        public const string SeparatorLabels = "SeparatorLabels";
        public const string Help = "Help";
    }
}
