/*
 * Statistic context names: several are labels with spaces ("Advanced Module", "API Read") and
 * others come from nameof, so values must be compared as written. They differ from like-named
 * route constants, for example AdvancedModule is "Advanced Module" here but "AdvancedModule" in
 * AreaKeys, and DataMarketplace is "Data Marketplace" here.
 */
namespace CalreVik.Contracts.Constants.Statistic;

/// <summary>
/// Contains the different type of statistic contexts.
/// </summary>
public static class ContextKeys
{
    public const string Portal = nameof(Portal);
    public const string AdvancedModule = "Advanced Module";
    public const string Management = nameof(Management);
    public const string Administration = nameof(Administration);
    public const string Import = "Import";
    public const string ImpactAnalysis = "Impact Analysis";
    public const string AnalysisReport = "Analysis Report";
    public const string Search = "Search";
    public const string DataMarketplaceSearch = "Data Marketplace Search";
    public const string AdvancedSearch = "Advanced Search";
    public const string Documentation = nameof(Documentation);
    public const string ApiRead = "API Read";
    public const string ApiWrite = "API Write";
    public const string ApiSearch = "API Search";
    public const string DataMarketplace = "Data Marketplace";
}
