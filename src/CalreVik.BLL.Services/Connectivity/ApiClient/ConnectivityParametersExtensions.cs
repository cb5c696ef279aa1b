using CalreVik.BLL.Core.Entities.Settings.Abstractions;

namespace CalreVik.BLL.Services.Connectivity.ApiClient;

public static class ConnectivityParametersExtensions
{
    /// <summary>
    /// One connectivity parameter per setting, named by its definition's setting key.
    /// </summary>
    public static List<ConnectivityParameters> Map(this List<(ISettingDefinition SettingDefinition, string Value)> settings)
    {
        return settings.Select(s => new ConnectivityParameters(s.SettingDefinition.SettingKey, s.Value)).ToList();
    }
}
