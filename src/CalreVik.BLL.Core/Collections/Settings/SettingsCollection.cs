/*
 * Holds settings keyed by SettingKey, ignoring case, and offers string and typed reads. The
 * sequence constructor first builds the dictionary through the parameterless constructor. Load
 * then feeds each entry through AddOrUpdate, so duplicate keys resolve last-wins instead of
 * throwing. Every read goes through GetSetting, which throws or returns null according to
 * allowMissing. The value helpers pass that null through as a null result.
 */
using System;
using System.Collections.Generic;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.Exceptions.Functional;

namespace CalreVik.BLL.Core.Collections.Settings
{
    public class SettingsCollection<TSetting>
        where TSetting : ISetting
    {
        private readonly IDictionary<string, TSetting> _settingCollection;

        public SettingsCollection()
        {
            _settingCollection = new Dictionary<string, TSetting>(StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Chaining to this() must come first; without it _settingCollection would still be null
        /// when Load runs.
        /// </summary>
        public SettingsCollection(IEnumerable<TSetting> settingCollection) : this()
        {

            if (settingCollection is null)
            {
                throw new ArgumentNullException(nameof(settingCollection));
            }

            Load(settingCollection);
		
            
        }

        internal void Load(IEnumerable<TSetting> settingList)
        {
            foreach (TSetting setting in settingList)
            {
                AddOrUpdate(setting);
            }
        }

        /// <summary>
        /// Gives null only when the setting is absent and allowMissing is true; otherwise returns
        /// the setting's own string form.
        /// </summary>
        public string GetSettingValue(string settingKey, bool allowMissing = false)
        {
            TSetting setting = GetSetting(settingKey, allowMissing);

            if (setting is null)
            {
                return null;
            }

            return setting.GetStringValue();
        }

        /// <summary>
        /// The nullable return lets a missing setting yield null instead of default(TOut), such as
        /// 0 for int, which would look like a real value.
        /// </summary>
        public TOut? GetSettingValueAs<TOut>(string settingKey, bool allowMissing = false) where TOut : struct
        {
            TSetting setting = GetSetting(settingKey, allowMissing);

            if (setting is null)
            {
                return null;
            }

            return setting.GetValueAs<TOut>();
        }

        /// <summary>
        /// Retourne un paramètre en fonction du Id
        /// </summary>
        public TSetting GetSetting(string settingKey, bool allowMissing = false)
        {
            // A null key makes TryGetValue throw ArgumentNullException whatever allowMissing says.
            _settingCollection.TryGetValue(settingKey, out var setting);

            if (setting is null && !allowMissing)
            {
                throw new MissingElementException(settingKey, typeof(TSetting), $"Unable to find setting of type {typeof(TSetting).Name} with key {settingKey}");
            }

            return setting;
        }

        /// <summary>
        /// Vérifie si le paramètre existe déjà
        /// </summary>
        public bool Contains(string settingKey)
        {
            return GetSetting(settingKey, true) is not null;
        }

        public int Count => _settingCollection.Count;

        public IEnumerable<TSetting> GetList()
        {
            return _settingCollection.Values;
        }

        /// <summary>
        /// This check duplicates what Dictionary.Add would enforce, but throws a plain Exception
        /// naming the key. Because of the comparer, an existing "Theme" blocks "theme".
        /// </summary>
        internal void Add(TSetting setting)
        {
            if (_settingCollection.ContainsKey(setting.SettingKey))
            {
                throw new Exception("Attempt to insert a duplicate key in collection : " + setting.SettingKey);
            }

            _settingCollection.Add(setting.SettingKey, setting);
        }


        public void Remove(TSetting setting)
        {
            // Removal is by key, not by instance, so whatever setting is stored under that key
            // goes.
            _settingCollection.Remove(setting.SettingKey);
        }

        public void AddOrUpdate(TSetting setting)
        {
            // For example, with "Theme" stored as dark, an incoming "THEME" set to light first
            // removes the old entry and is then stored under the key "THEME".
            if (Contains(setting.SettingKey))
            {
                Remove(setting);
            }

            Add(setting);
        }

        public void DeleteSettingValue(string settingKey)
        {
            // The guard is not required, because Remove on an absent key just returns false.
            if (_settingCollection.ContainsKey(settingKey))
            {
                _settingCollection.Remove(settingKey);
            }
        }




    }
}
