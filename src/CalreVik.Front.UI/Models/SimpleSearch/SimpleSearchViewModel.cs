/*
 * Sets up the shared page base for the simple search page, pointing it at the SimpleSearch
 * controller's Index action: help shown, tags under a compact search bar, no top bar and no
 * advanced search button, and the left menu collapsed with its collapse button hidden.
 */
using CalreVik.BLL.Core.Authentication;
using CalreVik.Front.BLL.Enums;
using CalreVik.Front.BLL.MVC.Models;
using CalreVik.Front.UI.Controllers;
using Microsoft.AspNetCore.Http;

namespace CalreVik.Front.UI.Models.SimpleSearch
{
	public class SimpleSearchViewModel : CalreVikViewModelBase
    {
		public SimpleSearchViewModel(IHttpContextAccessor httpContextAccessor) : base(httpContextAccessor)
        {
			
			DisplayingHelp = true;
			AreaLabel = "";
			ControllerLabel = "SimpleSearch";
			ActionLabel= nameof(SimpleSearchController.Index);
			DisplayingTagsBelowSearchBar = true;
			DisplayingAdvancedSearchButton = false;
			DisplayingTopBar = false;
			ActiveMenuPath = "SimpleSearch";
            HideCollapseButton = true;
			LeftMenuIsCollapsed = true;
			SearchBarDisplayMode = SearchBarDisplayModeEnum.CompactSearchBar;
        }
        public string ActiveMenuPath { get; set; }

    }
}
