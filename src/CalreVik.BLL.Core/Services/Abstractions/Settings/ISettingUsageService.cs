using CalreVik.BLL.Core.Entities.Settings;
using CalreVik.BLL.Core.Services.Abstractions.Common;

namespace CalreVik.BLL.Core.Services.Abstractions.Settings
{
    /// <summary>
    /// Setting usage service.
    /// </summary>
    public interface ISettingUsageService : IParameterElementService<SettingUsage>, IFindExisting, IPhysicalDeleteService<SettingUsage>
    {
        /// <summary>
        /// Forces a reload of the setting usages cache.
        /// </summary>
        void ClearCache();
        /// <summary>
        /// Gets application settings usage.
        /// </summary>
        /// <returns>Application settings usage.</returns>
        SettingUsage GetApplicationSettingsUsage();

        /// <summary>
        /// Gets user settings usage.
        /// </summary>
        /// <returns>User settings usage.</returns>
        SettingUsage GetUserSettingsUsage();

        /// <summary>
        /// Gets connectivity settings usage.
        /// </summary>
        /// <returns>Connectivity settings usage.</returns>
        SettingUsage GetConnectivitySettingsUsage();
    }
}
