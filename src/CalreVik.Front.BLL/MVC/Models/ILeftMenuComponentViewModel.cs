/*
 * Contract holding the left menu's collapsed state and the collapse button's visibility.
 */
namespace CalreVik.Front.BLL.MVC.Models;

public interface ILeftMenuComponentViewModel
{
    bool LeftMenuIsCollapsed { get; set; }
    bool HideCollapseButton { get; set; }
}
