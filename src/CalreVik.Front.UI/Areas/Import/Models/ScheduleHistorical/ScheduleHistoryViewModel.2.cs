/*
 * Groups the data of a schedule history page: the schedule's base information, its state and its
 * settings list. The constructor creates the first two empty, while ScheduleParameters stays null
 * until a caller assigns it.
 */
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.Front.BLL.MVC.Models;
using CalreVik.Front.UI.Areas.Common.Models.Schedule;

namespace CalreVik.Front.UI.Areas.Import.Models.ScheduleHistorical
{
    public class ScheduleHistoryViewModel : CalreVikViewModelBase
    {
        public ScheduleHistoryViewModel()
        {
            ScheduleBaseInfos = new ScheduleBaseInfosViewModel();
            ScheduleState = new ScheduleStateViewModel();
        }

        #region MVC Properties

        public ScheduleBaseInfosViewModel ScheduleBaseInfos { get; set; }

        public ScheduleStateViewModel ScheduleState { get; set; }

        public ScheduleSettingsListModel ScheduleParameters { get; set; }

        #endregion
    }
}
