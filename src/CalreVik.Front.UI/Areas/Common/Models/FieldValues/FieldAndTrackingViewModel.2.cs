/*
 * Container that joins a field's value information with its tracking details, with both created
 * empty by the constructor.
 */
using CalreVik.Front.BLL.MVC.Models;
using CalreVik.Front.UI.Models.Shared.Metadata;

namespace CalreVik.Front.UI.Areas.Common.Models.FieldValues
{
    public class FieldAndTrackingViewModel : CalreVikViewModelBase
    {
        public FieldValuesInfoViewModel FieldValuesInfos { get; set; }

        public TrackingDetailsModel TrackingDetails { get; set; }

        public FieldAndTrackingViewModel()
        {
            TrackingDetails = new TrackingDetailsModel();
            FieldValuesInfos = new FieldValuesInfoViewModel();
        }
    }
}
