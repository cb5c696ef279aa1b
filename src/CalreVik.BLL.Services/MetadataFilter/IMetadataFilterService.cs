using System.Collections.Generic;

namespace CalreVik.BLL.Services.MetadataFilter
{
    /// <summary>
    /// Builds filter declarations and applies them to lists of filterable instances.
    /// </summary>
    public interface IMetadataFilterService
    {
        /// <summary>
        /// Generate the filter declaration from the given filters
        /// </summary>
        /// <returns></returns>
        MetadataFilterParameter GenerateMetadataFilterParameter(List<long> tagIdsFilter,
                                                       List<long> domainIdsFilter,
                                                       List<long> metadataTypeIdsFilter,
                                                       List<long?> rankingIdsFilter = null,
                                                       List<long?> technologyIdsFilter = null);

        /// <summary>
        /// Aims at removing metadataInstances that do not respect filtering based on given parameters
        /// </summary>
        /// <param name="metadataInstances">
        /// The metadataInstances to filter
        /// </param>
        /// <param name="metadataFilterParameter">
        /// The different filters declaration
        /// </param>
        /// <returns></returns>
        List<MetadataFiltrable> ApplyFilter(List<MetadataFiltrable> metadataInstances, MetadataFilterParameter metadataFilterParameter);
    }
}
