/*
 * Page model for the utilization screen: the constructor sets the inherited navigation labels,
 * help and profile button display and action tracking under the Administration context, and starts
 * an empty display-mode list.
 */
using CalreVik.Front.BLL.MVC.Models;
using CalreVik.Front.UI.Areas.Administration.Models.ListsOfValues.EditorTemplates;

namespace CalreVik.Front.UI.Areas.Administration.Models.Utilization
{
    public class UtilizationViewModel : CalreVikViewModelBase
    {
        public UtilizationViewModel() : base()
        {
            DisplayModes = new();
            ControllerLabel = "Utilization";
            ActionLabel = "Index";
            AreaLabel = "Administration";

            DisplayingHelp = true;
            DisplayingUserProfileButton = true;

            ActiveActionTracking = true;
            ActionTrackingContext = "Administration";
        }

        public List<DropDownListViewModel> DisplayModes { get; set; }
        public long DisplayModeSelected { get; set; }
    }
}
