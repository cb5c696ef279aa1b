#region Using directives


#endregion

namespace CalreVik.Front.UI.Models.Search.FullText
{
    /// <summary>
    /// View model to manage the filters in the search facility ( related to TreeViewModel )
    /// </summary>
    public class FullTextSearchFilterViewModel
    {
        /// <summary>
        /// Initializes a new instance of the FullTextSearchFilterViewModel class
        /// </summary>
        public FullTextSearchFilterViewModel()
        {
        }
               
        /// <summary>
        /// Filter id
        /// </summary>
        public long FilterId { get; set; }

        /// <summary>
        /// Filter name
        /// </summary>
        public string FilterName { get; set; }

        /// <summary>
        /// Filter data area
        /// </summary>
        public string FilterDataArea { get; set; }

        /// <summary>
        /// Filter id by type
        /// </summary>
        public string FilterIdByType { get; set; }
    }
}
