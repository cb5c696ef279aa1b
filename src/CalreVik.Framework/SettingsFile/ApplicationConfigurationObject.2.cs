/*
 * Holds the two string-keyed sections, connection strings and settings, that
 * JsonConfigurationProvider reads through IOptions. SettingDictionary is a plain string-keyed
 * dictionary that passes its serialization constructor through to the base.
 */
using System;
using System.Collections.Generic;


namespace CalreVik.Framework.SettingsFile
{
    [Serializable]
    public class SettingDictionary<TValue> : Dictionary<string, TValue>, ISettingDictionary<TValue>
    {
        public SettingDictionary() : base() { }
        protected SettingDictionary(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
    }
    public class ApplicationConfigurationObject
    {
        public ISettingDictionary<string> ConnectionStrings { get; } = new SettingDictionary<string>();
        public ISettingDictionary<string> Settings { get; } = new SettingDictionary<string>();
    }
}
