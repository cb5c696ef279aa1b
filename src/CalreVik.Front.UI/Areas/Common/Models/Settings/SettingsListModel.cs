/*
 * Holds the list of setting rows for a settings page; both constructors start it empty, and the
 * second also passes the HTTP context accessor to the base view model.
 */
using CalreVik.Front.BLL.MVC.Models;

namespace CalreVik.Front.UI.Areas.Common.Models.Settings
{
    public class SettingsListModel : CalreVikViewModelBase
    {
        public SettingsListModel()
        {
            Settings = new List<CalreVik.Front.BLL.Schedule.Settings.SettingItemModel>();
        }

        public SettingsListModel(Microsoft.AspNetCore.Http.IHttpContextAccessor httpContextAccessor) : base(httpContextAccessor)
        {
            Settings = new List<CalreVik.Front.BLL.Schedule.Settings.SettingItemModel>();
        }

        public List<CalreVik.Front.BLL.Schedule.Settings.SettingItemModel> Settings { get; set; }
    }
}
