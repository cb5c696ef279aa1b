/*
 * Holds the id lists that MetadataFilterService.ApplyFilter narrows by, where an empty list
 * disables that criterion.
 */
namespace CalreVik.BLL.Services.MetadataFilter
{
    public class MetadataFilterParameter
    {
        public List<long> TagIdsFilter { get; set; }
        public List<long> DomainIdsFilter { get; set; }
        public List<long> MetadataTypeIdsFilter { get; set; }
        public List<long?> RankingIdsFilter { get; set; }
        public List<long?> TechnologyIdsFilter { get; set; }

        /// <summary>
        /// Lists start empty so ApplyFilter can call Any() without null checks.
        /// </summary>
        public MetadataFilterParameter()
        {
            TagIdsFilter = new List<long> { };
            DomainIdsFilter = new List<long> { };
            MetadataTypeIdsFilter = new List<long> { };
            RankingIdsFilter = new List<long?> { };
            TechnologyIdsFilter = new List<long?> { };
        }
    }
}
