namespace CalreVik.Front.UI.Models.Search.FullText
{
    using System.Collections.Generic;
    using BLL.MVC.Models;

    /// <summary>
    /// Category filter full text search view model
    /// </summary>
    public class MetadataTypeCategoryFilterFullTextSearchViewModel
    {
        /// <summary>
        /// The list of type filters starts empty, ready for the caller to add the filters in this
        /// category.
        /// </summary>
        public MetadataTypeCategoryFilterFullTextSearchViewModel(long id, string name)
        {
            CategoryId = id;
            CategoryName = name;
            MetadataTypeFilters = new List<ItemFilterFullTextSearchViewModel>();
        }

        /// <summary>
        /// Category name
        /// </summary>
        public string CategoryName { get; set; }

        /// <summary>
        /// Category id
        /// </summary>
        public long CategoryId { get; set; }

        /// <summary>
        /// List of metadata type filter in this category
        /// </summary>
        public List<ItemFilterFullTextSearchViewModel> MetadataTypeFilters { get; set; }
    }
}
