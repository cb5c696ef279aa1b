/*
 * Groups metadata type filter entries under one category identified by id and name. The
 * constructor sets both and starts the entry list empty, so callers add items to
 * MetadataTypeFilters.
 */
using System.Collections.Generic;

namespace CalreVik.Front.UI.Models.Search.FullText
{
    public class MetadataTypeCategoryFilterFullTextSearchViewModel
    {
        public string CategoryName { get; set; }

        public long CategoryId { get; set; }

        public List<ItemFilterFullTextSearchViewModel> MetadataTypeFilters { get; set; }

        public MetadataTypeCategoryFilterFullTextSearchViewModel(long id, string name)
        {
            this.CategoryId = id;
            this.CategoryName = name;
            this.MetadataTypeFilters = new List<ItemFilterFullTextSearchViewModel>();
        }
    }
}
