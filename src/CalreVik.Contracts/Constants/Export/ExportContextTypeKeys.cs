/*
 * Names the places from which an export can be started. Through nameof, each value equals its
 * member name, so renaming a member changes the stored string.
 */
namespace CalreVik.Contracts.Constants.Export;

public static class ExportContextTypeKeys
{
	public const string SimpleSearch = nameof(SimpleSearch);

	public const string AdvancedSearch = nameof(AdvancedSearch);

	public const string AnalysisReport = nameof(AnalysisReport);

	public const string ImpactAnalysis = nameof(ImpactAnalysis);

	public const string AdvancedModuleGrid = nameof(AdvancedModuleGrid);

	public const string DashboardStatisticsGrid = nameof(DashboardStatisticsGrid);

	public const string TagGrid = nameof(TagGrid);

	/// <summary>
	/// AdvancedModuleSheet and PortalSheet have no matching entry in ExportIconCssClassKeys.
	/// </summary>
	public const string AdvancedModuleSheet = nameof(AdvancedModuleSheet);

	public const string PortalSheet = nameof(PortalSheet);

	public const string DataMarketplaceSearch = nameof(DataMarketplaceSearch);

	public const string DataMarketplaceFilter = nameof(DataMarketplaceFilter);

	public const string Api = nameof(Api);
}
