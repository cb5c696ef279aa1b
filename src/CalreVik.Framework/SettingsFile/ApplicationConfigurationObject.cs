using System.Collections.Generic;

namespace CalreVik.Framework.SettingsFile;

/// <summary>
///     Configuration of the application
/// </summary>
public class ApplicationConfigurationObject
{
    /// <summary>
    /// Each section is created empty and exposed read-only, so callers fill the dictionaries but
    /// cannot replace them; keys are compared with the default ordinal, case-sensitive comparer.
    /// </summary>
    public ISettingDictionary<string> ConnectionStrings { get; } = new SettingDictionary<string>();
    public ISettingDictionary<string> Settings { get; } = new SettingDictionary<string>();
    public ISettingDictionary<string> AiSearch { get; } = new SettingDictionary<string>();  
}

/// <summary>
///     Entry in Settings file (Settings or Connection String)
/// </summary>
[System.Serializable]
public class SettingDictionary<TValue> : Dictionary<string, TValue>, ISettingDictionary<TValue>;
