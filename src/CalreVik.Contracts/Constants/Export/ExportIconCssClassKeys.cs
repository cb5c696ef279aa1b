/*
 * Maps export sources to space-separated CSS class lists for their icons. The names mostly mirror
 * ExportContextTypeKeys, but DashboardStatistics and Tags differ from DashboardStatisticsGrid and
 * TagGrid.
 */
namespace CalreVik.Contracts.Constants.Export;

public static class ExportIconCssClassKeys
{
	public const string SimpleSearch = "fas fa-search";

	/// <summary>
	/// The trailing mt-0 is an extra class applied together with the icon classes.
	/// </summary>
	public const string AdvancedSearch = "fas fa-sliders-h mt-0";

	public const string AnalysisReport = "far fa-th-list";

	public const string ImpactAnalysis = "far fa-diagram-project";

	public const string Association = "fa fa-link";

	public const string AdvancedModuleGrid = "fas fa-list";

	public const string DashboardStatistics = "fas fa-home";

	public const string Tags = "far fa-tag";

	public const string DataMarketplaceSearch = "fa-kit fa-solid-store-magnifying-glass";

	public const string DataMarketplaceFilter = "fas fa-store";

	public const string OssieModel = "far fa-sitemap";

	public const string Api = "far fa-gear-api";
}
