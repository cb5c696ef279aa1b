/*
 * Contract holding controller, action and area labels as settable strings.
 */
namespace CalreVik.Front.BLL.MVC.Models;

public interface IHelpComponentViewModel
{
    string ControllerLabel { get; set; }
    string ActionLabel { get; set; }
    string AreaLabel { get; set; }
}
