using CalreVik.BLL.Services.Globalization.Attributes;

namespace CalreVik.BLL.Services.Meta.MetadataInstances
{
    /// <summary>
    /// Grouping orders for metadata lists. The values are numbered from 1 explicitly, so 0 is not a
    /// defined member. A default-initialized value therefore matches no grouping. The numbers
    /// should stay fixed if they are stored.
    /// </summary>
    public enum MetadataGroupingTypesEnum
    {
        /// <summary>
        /// Grouping by metadata types name
        /// </summary>
        [LocalizedDescription("Enum.EnumMetadataInstanceGroupingTypes", "groupByMetadataTypesName")]
        MetadataType = 1,

        /// <summary>
        /// Grouping by alphabetic 
        /// </summary>
        [LocalizedDescription("Enum.EnumMetadataInstanceGroupingTypes", "groupByAlphabeticalName")]
        Alphabetic = 2,

        /// <summary>
        /// Grouping by creation date in tool 
        /// </summary>
        [LocalizedDescription("Enum.EnumMetadataInstanceGroupingTypes", "groupByCreationDateInTool")]
        CreationDateInTool = 3,

        /// <summary>
        /// Grouping by update date in tool  
        /// </summary>
        [LocalizedDescription("Enum.EnumMetadataInstanceGroupingTypes", "groupByUpdateDateInTool")]
        UpdateDateInTool = 4,

        /// <summary>
        /// Grouping by number of visualization (in meta)
        /// </summary>
        [LocalizedDescription("Enum.EnumMetadataInstanceGroupingTypes", "groupByNumberOfVisualization")]
        NumberOfViewInMeta = 5,

        /// <summary>
        /// Grouping by ranking
        /// </summary>
        [LocalizedDescription("Enum.EnumMetadataInstanceGroupingTypes", "groupByRanking")]
        Ranking = 6,

        /// <summary>
        /// Grouping by relevance in search (only in search results)
        /// </summary>
        [LocalizedDescription("Enum.EnumMetadataInstanceGroupingTypes", "groupByRelevanceName")]
        SearchRelevance = 7,
    }
}
