namespace CalreVik.Framework.SettingsFile
{
    /// <summary>
    /// Section of the settings file: entries by name
    /// </summary>
    public interface ISettingDictionary<TValue> : IDictionary<string, TValue>
    {
    }
}
