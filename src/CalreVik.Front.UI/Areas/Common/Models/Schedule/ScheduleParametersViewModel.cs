/*
 * Base for schedule parameter view models. Each constructor creates the settings list and passes
 * the HTTP context accessor on when given one. ScheduleFilters stays null until a caller sets it,
 * and DisplayFilter just stores a flag.
 */
using CalreVik.Front.BLL.MVC.Models;
using CalreVik.Front.UI.Areas.Common.Models.Settings;
using CalreVik.Front.UI.Areas.Import.Models.Schedule;
using Microsoft.AspNetCore.Http;

namespace CalreVik.Front.UI.Areas.Common.Models.Schedule
{
    public abstract class ScheduleParametersViewModel : CalreVikViewModelBase
    {
        private bool _displayFilter;
        protected ScheduleParametersViewModel(IHttpContextAccessor httpContextAccessor) : base(httpContextAccessor)
        {
            ScheduleParameters = new SettingsListModel(httpContextAccessor);
        }

        protected ScheduleParametersViewModel()
        {
            ScheduleParameters = new SettingsListModel();
        }

        public SettingsListModel ScheduleParameters { get; set; }

        public ScheduleFiltersImportViewModel ScheduleFilters { get; set; }

        /// <summary>
        /// Backed by a private field with no extra logic; it is false until set.
        /// </summary>
        public bool DisplayFilter
        {
            get { return _displayFilter; }
            set { _displayFilter = value; }
        }
    }
}
