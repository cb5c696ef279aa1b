namespace CalreVik.Front.UI.Models.Search.FullText
{
    /// <summary>
    /// Item filter full text search
    /// </summary>
    public class ItemFilterFullTextSearchViewModel
    {
        /// <summary>
        /// Checked starts false, so every filter item is unselected until the caller marks it.
        /// </summary>
        public ItemFilterFullTextSearchViewModel(long id, string label)
        {
            ItemId = id;
            ItemLabel = label;
        }

        /// <summary>
        /// Item label
        /// </summary>
        public string ItemLabel { get; set; }

        /// <summary>
        /// Item id
        /// </summary>
        public long ItemId { get; set; }

        /// <summary>
        /// True if checked, false otherwise
        /// </summary>
        public bool Checked { get; set; }
    }
}
