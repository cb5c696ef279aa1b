/*
 * Compares an initial and a new settings list by key and sorts the differences into new, updated
 * and removed lists. BuildComparison must run before the lists are read or LogStats reports
 * anything. Each call clears and rebuilds the lists. Keys match with ordinal, case-sensitive ==,
 * unlike the case-insensitive settings collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NLog;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;

namespace CalreVik.BLL.Core.Comparers.Settings
{
    public class SettingsListComparer
    {
        private readonly IEnumerable<ISetting> _initialSettings;
        private readonly IEnumerable<ISetting> _newSettings;
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        public SettingsListComparer(IEnumerable<ISetting> initialSettings, IEnumerable<ISetting> newSettings)
        {
            _initialSettings = initialSettings ?? throw new ArgumentNullException(nameof(initialSettings));
            _newSettings = newSettings ?? throw new ArgumentNullException(nameof(newSettings));
            UpdatedSettings = new List<ISetting>();
            RemovedSettings = new List<ISetting>();
            NewSettings = new List<ISetting>();
        }

        public IList<ISetting> UpdatedSettings { get; }
        public List<ISetting> RemovedSettings { get; private set; }
        public List<ISetting> NewSettings { get; }

        public void BuildComparison()
        {
            RemovedSettings.Clear();
            UpdatedSettings.Clear();
            NewSettings.Clear();
      
            // Example: with initial {A, B} and new {B, C}, C is new, A is removed, and B counts as
            // updated only if its value differs.
            foreach (var newSetting in _newSettings)
            {
                // This is a linear search for each new setting; if the initial list repeats a key,
                // the first match wins.
                var initialSetting = _initialSettings.FirstOrDefault(s => s.SettingKey == newSetting.SettingKey);

                // A setting with the same key and an equal value lands in none of the lists.
                if (initialSetting == null || !initialSetting.CompareStringValue(newSetting.GetStringValue()))
                {
                    if (initialSetting != null)
                    {
                        // Copying the Id makes the update target the existing record; note that
                        // this changes the caller's own setting object.
                        newSetting.Id = initialSetting.Id;
                        UpdatedSettings.Add(newSetting);
                    }
                    else
                    {
                        NewSettings.Add(newSetting);
                    }
                }
            }

            // This assigns a new list instance, so a caller still holding the previous
            // RemovedSettings list keeps the old contents.
            RemovedSettings = _initialSettings.Where(e => _newSettings.All(n => e.SettingKey != n.SettingKey)).ToList();
        }

        public void LogStats()
        {
            // Counts that are empty are not logged.
            if (NewSettings.Any())
            {
                Logger.Debug(NewSettings.Count + " new settings will be created");
            }
            if (UpdatedSettings.Any())
            {
                Logger.Debug(UpdatedSettings.Count + " existing settings will be updated");
            }
            if (RemovedSettings.Any())
            {
                Logger.Debug(RemovedSettings.Count + " settings will be removed");
            }
        }

    }
}
