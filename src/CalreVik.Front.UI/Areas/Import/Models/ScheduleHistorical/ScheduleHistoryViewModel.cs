using CalreVik.Front.UI.Areas.Common.Models.Schedule;
using Microsoft.AspNetCore.Http;

namespace CalreVik.Front.UI.Areas.Import.Models.ScheduleHistorical
{
    /// <summary>
    /// Class model for schedule history view
    /// </summary>
    public class ScheduleHistoryViewModel : ScheduleParametersViewModel
    {
        /// <summary>
        /// Both constructors create empty base-info and state sub-models, so a view can read them
        /// before any caller fills them in.
        /// </summary>
        public ScheduleHistoryViewModel(IHttpContextAccessor httpContextAccessor) : base(httpContextAccessor)
        {
            DefaultConstructor();
        }

        /// <summary>
        /// The parameterless path gets the same non-null sub-models as the accessor path.
        /// </summary>
        public ScheduleHistoryViewModel()
        {
            DefaultConstructor();
        }

        private void DefaultConstructor()
        {
            ScheduleBaseInfos = new ScheduleBaseInfosViewModel();
            ScheduleState = new ScheduleStateViewModel();
        }

        /// <summary>
        /// Base Information of schedule
        /// </summary>
        public ScheduleBaseInfosViewModel ScheduleBaseInfos { get; set; }

        /// <summary>
        /// State of the schedule execution
        /// </summary>
        public ScheduleStateViewModel ScheduleState { get; set; }
    }
}
