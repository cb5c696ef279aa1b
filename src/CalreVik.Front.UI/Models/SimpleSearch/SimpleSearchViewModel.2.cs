#region Using directives

using CalreVik.BLL.Core.Entities.Tags;
using CalreVik.Front.BLL.MVC.Models;

#endregion

namespace CalreVik.Front.UI.Models.SimpleSearch
{
    /// <summary>
    /// Simple search page
    /// </summary>
    public class SimpleSearchViewModel : CalreVikViewModelBase
    {
        /// <summary>
        /// Instantiates a new instance of SimpleSearchViewModel
        /// </summary>
        public SimpleSearchViewModel() 
        {
            // Area is left empty because SimpleSearch is a root-level controller. The top bar and
            // advanced-search button are hidden, and tags are shown below the search bar.
            DisplayingHelp = true;

            AreaLabel = "";
            ControllerLabel = "SimpleSearch";
            ActionLabel = "Index";

            DisplayingTagsBelowSearchBar = true;

            // Highlights the Portal menu entry while this page is shown.
            ActiveMenuPath = "Portal";
            DisplayingAdvancedSearchButton = false;
            DisplayingTopBar = false;
        }
                
        /// <summary>
        /// Active menu path
        /// </summary>
        public string ActiveMenuPath { get; set; }
    }
}
