using CalreVik.BLL.Services.Globalization.Attributes;

namespace CalreVik.Front.BLL.Enums
{
    /// <summary>
    ///     Hold the custom tooltip's possible placements
    /// </summary>
    public enum CustomTooltipPositionEnum
    {
        /// <summary>
        /// Placement values for the custom tooltip; the order sets their underlying integer values.
        /// </summary>
        Bottom,
        Top,
        Right,
        Left
    }

    /// <summary>
    ///     Hold the endless scrolling's views
    /// </summary>
    public enum EndLessScrollingControllerListViewEnum
    {
        /// <summary>
        /// Views that load their lists by endless scrolling.
        /// </summary>
        FullTextSearch,
        AnalysisReport,
        AiSearch,
        DataMarketplaceSearch
    }

    /// <summary>
    ///     Hold the picture update result
    /// </summary>
    public enum PictureUpdateResult
    {
        /// <summary>
        /// Each value maps through LocalizedDescription to a localized message key under
        /// Enum.PictureUpdateResult.
        /// </summary>
        [LocalizedDescription("Enum.PictureUpdateResult", "NotAPicture")]
        NotAPicture,

        [LocalizedDescription("Enum.PictureUpdateResult", "InvalidExtension")]
        InvalidExtension,

        [LocalizedDescription("Enum.PictureUpdateResult", "InvalidSize")]
        InvalidSize,

        [LocalizedDescription("Enum.PictureUpdateResult", "InvalidResolution")]
        InvalidResolution,

        [LocalizedDescription("Enum.PictureUpdateResult", "InternalError")]
        InternalError,

        /// <summary>
        /// Success is last, so its integer value follows all failure cases; inserting a value
        /// before it shifts that number.
        /// </summary>
        [LocalizedDescription("Enum.PictureUpdateResult", "Success")]
        Success
    }

    /// <summary>
    ///     Hold views for impact analysis options depending of one search module
    /// </summary>
    public enum ResultViewEnum
    {
        /// <summary>
        /// Names the search module whose result view sets the impact analysis options.
        /// </summary>
        GuidedSearch,
        AdvancedSearch,
        AnalysisReport,
        AiSearch,
        MarketplaceSearch
    }

    /// <summary>
    /// Context of the right menu; IRightMenuComponentViewModel uses it to choose resources.
    /// </summary>
    public enum RightMenuContextMenu
    {
        Dashboard,
        ResultView,
        Organization,
        None
    }

    /// <summary>
    ///     Hold usage statistic's context
    /// </summary>
    public enum UsageStatisticContextEnum
    {
        /// <summary>
        /// Which measure a usage statistic counts.
        /// </summary>
        Users,
        Duration,
        Session
    }

    /// <summary>
    ///     Hold usage statistic's display mode
    /// </summary>
    public enum UsageStatisticDisplayModeEnum
    {
        /// <summary>
        /// Grouping period for usage statistics, each localized under
        /// Enum.DisplayModeUsageStatistics.
        /// </summary>
        [LocalizedDescription("Enum.DisplayModeUsageStatistics", "Day")]
        Day,

        [LocalizedDescription("Enum.DisplayModeUsageStatistics", "Week")]
        Week,

        [LocalizedDescription("Enum.DisplayModeUsageStatistics", "Month")]
        Month
    }
}
