/*
 * Builds a filter parameter from optional id lists and applies it to an in-memory list of
 * MetadataFiltrable items. Each non-empty criterion narrows the result of the previous one in turn
 * (domain, type, tag, ranking, technology). An item therefore survives only if it matches every
 * active criterion. Tag ids are resolved to metadata ids through tag assignments before matching.
 */
using CalreVik.BLL.Core.Services.Abstractions.Tags;

namespace CalreVik.BLL.Services.MetadataFilter
{
    public class MetadataFilterService : IMetadataFilterService
    {
        private readonly ITagAssignmentService _tagAssignmentService;
        public MetadataFilterService(ITagAssignmentService tagAssignmentService)
        {
            _tagAssignmentService = tagAssignmentService;
        }

        /// <summary>
        /// A null argument keeps the constructor's empty list, which ApplyFilter treats as no
        /// filter. The three long lists are copied into new lists, while the ranking and technology
        /// lists are stored as the same references.
        /// </summary>
        public MetadataFilterParameter GenerateMetadataFilterParameter(List<long> tagIdsFilter, List<long> domainIdsFilter
            , List<long> metadataTypeIdsFilter, List<long?>? rankingIdsFilter = null, List<long?>? technologyIdsFilter = null)
        {
            MetadataFilterParameter mfp = new MetadataFilterParameter();

            if (tagIdsFilter != null)
            {
                mfp.TagIdsFilter = tagIdsFilter.Select(Convert.ToInt64).ToList();
            }

            if (domainIdsFilter != null)
            {
                mfp.DomainIdsFilter = domainIdsFilter.Select(Convert.ToInt64).ToList();
            }

            if (metadataTypeIdsFilter != null)
            {
                mfp.MetadataTypeIdsFilter = metadataTypeIdsFilter.Select(Convert.ToInt64).ToList();
            }

            if (rankingIdsFilter != null)
            {
                mfp.RankingIdsFilter = rankingIdsFilter;
            }

            if (technologyIdsFilter != null)
            {
                mfp.TechnologyIdsFilter = technologyIdsFilter;
            }


            return mfp;
        }
        /// <summary>
        /// With no active criterion, the input list itself is returned; otherwise a new list is
        /// returned. Ids within one criterion act as alternatives. Example: domains [1, 2] keep
        /// items in domain 1 or 2; then types [5] keep only those among them of type 5.
        /// </summary>
        public List<MetadataFiltrable> ApplyFilter(List<MetadataFiltrable> metadataInstances, MetadataFilterParameter metadataFilterParameter)
        {
            List<MetadataFiltrable> outputMetadataInstances = metadataInstances;

            if (metadataFilterParameter.DomainIdsFilter.Any())
            {
                // Items with no domain are dropped whenever any domain id is given.
                outputMetadataInstances = outputMetadataInstances.Where(mif => mif.DomainId != null
                    && metadataFilterParameter.DomainIdsFilter.Contains(mif.DomainId!.Value)).ToList();
            }

            if (metadataFilterParameter.MetadataTypeIdsFilter.Any())
            {
                outputMetadataInstances = outputMetadataInstances.Where(mif => metadataFilterParameter.MetadataTypeIdsFilter.Contains(mif.MetadataTypeId)).ToList();
            }

            if (metadataFilterParameter.TagIdsFilter.Any())
            {
                // One lookup covers all tag ids, so an item passes if it has any of the given
                // tags.
                var tagAssignments = _tagAssignmentService.GetByTagIds(metadataFilterParameter.TagIdsFilter);
                var metadataIds = tagAssignments.Select(ta => ta.MetadataId).Distinct().ToList();
                outputMetadataInstances = outputMetadataInstances.Where(mif => metadataIds.Contains(mif.MetadataId)).ToList();
            }

            if (metadataFilterParameter.RankingIdsFilter.Any())
            {
                // Because the list holds nullable ids, a null entry lets items with no ranking
                // through; the technology filter below works the same way.
                outputMetadataInstances = outputMetadataInstances.Where(mif => metadataFilterParameter.RankingIdsFilter.Contains(mif.RankingId)).ToList();
            }

            if (metadataFilterParameter.TechnologyIdsFilter.Any())
            {
                outputMetadataInstances = outputMetadataInstances.Where(mif => metadataFilterParameter.TechnologyIdsFilter.Contains(mif.TechnologyId)).ToList();
            }

            return outputMetadataInstances;
        }
    }

    /// <summary>
    /// A flat view of a metadata item that carries the ids ApplyFilter matches on, plus two labels
    /// that it does not read.
    /// </summary>
    public class MetadataFiltrable
    {
        public string? MetadataMainLabel { get; set; }
        public string? MetadataTypeLabel { get; set; }
        public long? MetadataId { get; set; }
        public long? DomainId { get; set; }
        public long MetadataTypeId { get; set; }
        public long? RankingId { get; set; }
        public long? TechnologyId { get; set; }
    }
}
