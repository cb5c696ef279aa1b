namespace CalreVik.Front.BLL.Export
{
    /// <summary>
    ///     Hold context of the export function
    /// </summary>
    public enum ExportContextEnum
    {
        /// <summary>
        /// Screen or grid that starts an export; values carry no explicit numbers, so the order
        /// sets them.
        /// </summary>
        AdvancedModuleGrid,
        SimpleSearch,
        AdvancedSearch,
        AnalysisReport,
        ImpactAnalysis,
        DashboardStatisticsGrid,
        TagGrid,
        AdvancedModuleSheet,
        PortalSheet,
        AiSearch
    }

    /// <summary>
    ///     Entity to export
    /// </summary>
    public enum ExportEntityEnum
    {
        /// <summary>
        ///     Export a list of metadata instance
        /// </summary>
        MetadataList,

        /// <summary>
        ///     Export a list of association instance
        /// </summary>
        AssociationList
    }
}
