using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;

namespace CalreVik.BLL.Core.Entities.Settings.Abstractions
{
    /// <summary>
    /// Usage a setting definition belongs to (application settings, user settings, schedules ...).
    /// </summary>
    public interface ISettingUsage : IParameterElement
    {
    }
}
