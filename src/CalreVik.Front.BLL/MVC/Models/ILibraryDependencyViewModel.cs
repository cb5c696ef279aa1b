/*
 * Contract with flags for using the Chart.js and GoJS libraries.
 */
namespace CalreVik.Front.BLL.MVC.Models;

public interface ILibraryDependencyViewModel
{
    bool UseChartJsLibrary { get; set; }
    bool UseGoJsLibrary { get; set; }
}
