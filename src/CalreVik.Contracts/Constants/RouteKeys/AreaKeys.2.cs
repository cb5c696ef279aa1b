/*
 * Lists area names; each value equals its constant name except ImportArea, whose value is just
 * Import. Dashboard and ImpactAnalysis share their text with the same-named ControllerKeys
 * constants.
 */
namespace CalreVik.Contracts.Constants.RouteKeys
{
    public static class AreaKeys
    {
        public const string Dashboard = "Dashboard";
        public const string Portal = "Portal";
        public const string AdvancedModule = "AdvancedModule";
        public const string Organization = "Organization";
        public const string Documentation = "Documentation";
        public const string ImportArea = "Import";
        public const string Administration = "Administration";
        public const string ImpactAnalysis = "ImpactAnalysis";
        public const string Technical = "Technical";
    }
}
