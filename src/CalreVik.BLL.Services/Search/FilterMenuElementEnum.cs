using CalreVik.BLL.Services.Globalization.Attributes;
using CalreVik.BLL.Services.Portal;

namespace CalreVik.BLL.Services.Search
{
    /// <summary>
    /// Enum describing the filter menu elements (used by simple search and impact analysis)
    /// </summary>
    public enum FilterMenuElementEnum
    {
        /// <summary>
        /// Values are numbered from 1; the numbers are explicit, so they must stay fixed if they
        /// are stored or exchanged.
        /// </summary>
        [LocalizedDescription("Enum.FilterMenuElementEnum", "metadataType")]
        MetadataType = 1,

        [LocalizedDescription("Enum.FilterMenuElementEnum", "domain")]
        Domain = 2,

        [LocalizedDescription("Enum.FilterMenuElementEnum", "tag")]
        Tag = 3,
        [LocalizedDescription("Enum.FilterMenuElementEnum", "ranking")]
        Ranking = 4,
        [LocalizedDescription("Enum.FilterMenuElementEnum", "technology")]
        Technology = 5
    }
}
