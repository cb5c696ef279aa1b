/*
 * Declares route area names as string constants, each equal to its member name through nameof
 * except ImportArea, whose value is "Import", and Empty; renaming a nameof member changes its
 * value.
 */
namespace CalreVik.Contracts.Constants.RouteKeys;

public static class AreaKeys
{
    public const string Dashboard = nameof(Dashboard);
    public const string Portal = nameof(Portal);
    public const string AdvancedModule = nameof(AdvancedModule);
    public const string Organization = nameof(Organization);
    public const string Documentation = nameof(Documentation);
    /// <summary>
    /// Unlike the nameof members, renaming ImportArea keeps its value "Import", which is the area
    /// segment used in the "/Import/..." paths of UIUrlsConsts.
    /// </summary>
    public const string ImportArea = "Import";
    public const string Administration = nameof(Administration);
    public const string ImpactAnalysis = nameof(ImpactAnalysis);
    public const string Technical = nameof(Technical);
    public const string Common = nameof(Common);
    public const string PersonalSpace = nameof(PersonalSpace);
    public const string DataMarketplace = nameof(DataMarketplace);
    public const string Empty = "";
}
