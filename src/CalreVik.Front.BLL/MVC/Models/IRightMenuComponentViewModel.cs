/*
 * Contract holding the right menu context, whose enum default is Dashboard.
 */
using CalreVik.Front.BLL.Enums;

namespace CalreVik.Front.BLL.MVC.Models;

public interface IRightMenuComponentViewModel
{
    RightMenuContextMenu RightMenuContext { get; set; }
}
