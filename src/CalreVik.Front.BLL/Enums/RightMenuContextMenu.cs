/*
 * Two contexts: Dashboard (0, the default) and ResultView (1).
 */
namespace CalreVik.Front.BLL.Enums;

public enum RightMenuContextMenu
{
    Dashboard,
    ResultView
}
