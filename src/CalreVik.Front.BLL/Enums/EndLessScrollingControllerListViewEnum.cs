/*
 * Identifies the list views using endless scrolling: full-text search, analysis report and data
 * marketplace search.
 */
namespace CalreVik.Front.BLL.Enums
{
    public enum EndLessScrollingControllerListViewEnum
    {
        FullTextSearch,
        AnalysisReport,
        DataMarketplaceSearch,
    }
}
