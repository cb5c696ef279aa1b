using CalreVik.Front.BLL.Enums;
using CalreVik.Front.UI.Areas.Common.Models.Metadata;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.Front.UI.Models.Result
{
    /// <summary>
    /// One result tab. The constructor creates four of the id lists. TechnologyIds and RankingIds
    /// are not created and stay null until assigned.
    /// </summary>
    [Serializable]
    public class ElementResultTabItemViewModel
    {
        public EndLessScrollingControllerListViewEnum EndLessScrollingControllerEnum { get; set; }

        public ResultViewEnum ResultView { get; set; }

        /// <summary>
        /// If set at true, enable the impact analysis mode from the result display
        /// </summary>
        public bool AISearchEnabled { get; set; }

        /// <summary>
        /// Tab header that is used to menu generation
        /// </summary>
        public string Header { get; set; }

        /// <summary>
        /// Tells if the tab is the one created from the Text Result List ("Result" page)
        /// </summary>
        public bool IsForAll { get; set; }

        /// <summary>
        /// Collection of Metadatas short summary displayed from a fulltext search
        /// </summary>
        public MetadataBlockFilterableResultViewModel MetadataBlock { get; set; }

        /// <summary>
        /// Represent the domain on which the metadata list is displayed (computed data from the MenuKey)
        /// </summary>
        public string MenuKey { get; set; }

        /// <summary>
        /// Option used to filter the result on metadatatype type
        /// </summary>
        public int? GroupByFilterEnumId { get; set; }

        public long IndexHeader { get; set; }

        public List<long> DomainIds
        {
            get;
            set;
        }

        public List<long> TagIds
        {
            get;
            set;
        }

        public List<long> MetadataTypeIds
        {
            get;
            set;
        }

        /// <summary>
        /// Holds nullable ids, so an entry may be null. Keep this type in step with
        /// FilterResultViewModel.TechnologiesFilter.
        /// </summary>
        public List<long?> TechnologyIds
        {
            get;
            set;
        }

        public List<long?> RankingIds
        {
            get;
            set;
        }

        /// <summary>
        /// Maps a metadata type id to a list of field ids.
        /// </summary>
        public Dictionary<long, List<long>> MetadataTypeMainLabelFields
        {
            get;
            set;
        }

        /// <summary>
        /// If true, it means that an endless scroll on results was performed
        /// </summary>
        public bool IsSearchMoreAction
        {
            get;
            set;
        }

        public string MetadataSearchText
        {
            get;
            set;
        }

        /// <summary>
        /// TechnologyIds and RankingIds are deliberately absent here. Check them for null before
        /// use.
        /// </summary>
        public ElementResultTabItemViewModel()
        {
            this.MetadataTypeMainLabelFields = new Dictionary<long, List<long>>();
            this.DomainIds = new List<long>();
            this.TagIds = new List<long>();
            this.MetadataTypeIds = new List<long>();
        }
    }
}
