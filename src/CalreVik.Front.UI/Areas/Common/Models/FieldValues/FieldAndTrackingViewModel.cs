using Microsoft.AspNetCore.Http;
using CalreVik.Front.BLL.MVC.Models;

namespace CalreVik.Front.UI.Areas.Common.Models.FieldValues
{
    /// <summary>
    /// Both constructors run DefaultConstructor, so FieldValuesInfos and TrackingDetails are never
    /// null after construction.
    /// </summary>
    public class FieldAndTrackingViewModel:CalreVikViewModelBase
    {
        /// <summary>
        /// Gets or sets the field value infos.
        /// </summary>
        /// <value>
        /// The field value infos.
        /// </value>
        public FieldValuesInfoViewModel FieldValuesInfos { get; set; }

        /// <summary>
        /// Gets or sets the tracking details.
        /// </summary>
        /// <value>
        /// The tracking details.
        /// </value>
        public TrackingDetailsModel TrackingDetails { get; set; }

        public FieldAndTrackingViewModel(IHttpContextAccessor httpContextAccessor) : base(httpContextAccessor)
        {
            DefaultConstructor();
        }

        public FieldAndTrackingViewModel()
        {
            DefaultConstructor();
        }

        private void DefaultConstructor()
        {
            TrackingDetails = new TrackingDetailsModel();
            FieldValuesInfos = new FieldValuesInfoViewModel();
        }
    }
}
