/*
 * Eleven export contexts with implicit values 0 to 10; reordering them would change the number
 * each member stands for.
 */
namespace CalreVik.Front.BLL.Export;

    public enum ExportContextEnum
    {
        AdvancedModuleGrid,
        SimpleSearch,
        AdvancedSearch,
        AnalysisReport,
        ImpactAnalysis,
        DashboardStatisticsGrid,
        TagGrid,
        AdvancedModuleSheet,
        PortalSheet,
        DataMarketplaceSearch,
        DataMarketplaceFilter
    }
