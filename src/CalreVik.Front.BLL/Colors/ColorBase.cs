/*
 * Returns the theme's main color, read from the UICustomization_ThemeMainColor application
 * setting, and serves as the base class that gives color services this fallback value.
 */
using CalreVik.BLL.Core.Services.Abstractions.Settings;

namespace CalreVik.Front.BLL.Colors
{
    public class ColorBase : IColorBase
    {
        readonly IApplicationSettingService _applicationSettingService;

        public ColorBase(IApplicationSettingService applicationSettingService)
        {
            _applicationSettingService = applicationSettingService;
        }
        public string GetThemeColor()
        {
            return  _applicationSettingService.GetSettingValue("UICustomization_ThemeMainColor", true);
        }
    }
}
