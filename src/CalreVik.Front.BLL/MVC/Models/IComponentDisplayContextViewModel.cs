/*
 * View model contract that combines the help and right menu data with flags for showing help,
 * tags, the profile and advanced search buttons, the top bar and the right menu, plus the search
 * bar mode.
 */
using CalreVik.Front.BLL.Enums;

namespace CalreVik.Front.BLL.MVC.Models;

public interface IComponentDisplayContextViewModel: IHelpComponentViewModel, IRightMenuComponentViewModel
{
    bool DisplayingHelp { get; set; }
    bool DisplayingTagsBelowSearchBar { get; set; }
    bool DisplayingUserProfileButton { get; set; }
    bool DisplayingAdvancedSearchButton { get; set; }
    bool DisplayingTopBar { get; set; }
    bool DisplayingRightMenu { get; set; }
    bool IsMarketplaceSearchBar { get; set; }
    SearchBarDisplayModeEnum SearchBarDisplayMode { get; set; }
}
