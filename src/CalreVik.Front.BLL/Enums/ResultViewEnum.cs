namespace CalreVik.Front.BLL.Enums
{
    /// <summary>
    /// Enumaration defining the differnet alternatives for the result view
    /// </summary>
    public enum ResultViewEnum
    {
        /// <summary>
        /// Implicit values start at 0, so GuidedSearch is the default of an unset field.
        /// </summary>
        GuidedSearch,
        AdvancedSearch,
        AnalysisReport,
        MarketplaceSearch
    }
}
