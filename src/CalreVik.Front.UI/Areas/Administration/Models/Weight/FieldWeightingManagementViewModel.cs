/*
 * Page model for field weighting management that adds nothing to its base view model.
 */
using CalreVik.Front.BLL.MVC.Models;

namespace CalreVik.Front.UI.Areas.Administration.Models.Weight
{
    public class FieldWeightingManagementViewModel : CalreVikViewModelBase
    {
        public FieldWeightingManagementViewModel()
        {
        }
    }
}
