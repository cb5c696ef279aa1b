/*
 * Builds the settings model for one category: Load copies the category's name, label and
 * description, then pairs each setting definition with its stored value and appends each resulting
 * item to the inherited Settings list.
 */
using CalreVik.BLL.Core.Entities.Settings;
using CalreVik.BLL.Core.Entities.Settings.Abstractions;
using CalreVik.Front.UI.Areas.Common.Models.Settings;
using CalreVik.Front.UI.Models;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace CalreVik.Front.UI.Areas.Administration.Models.ApplicationSettings
{
    public class SettingsListByCategoryModel : SettingsListModel
    {
        public string CategoryName { get; set; }
        public string CategoryLabel { get; set; }
        public string CategoryComment { get; set; }

        public string MenuEntry { get; set; }
        public string ResetLink { get; set; }

        public void Load(SettingCategory category, List<ISettingDefinition> settingsDefinition, List<ApplicationSetting> settingsValue)
        {
            CategoryName = category.InternalName;
            CategoryLabel = category.GetLabel();
            CategoryComment = category.GetDescription();

            foreach (var settingDefinition in settingsDefinition)
            {
                SettingItemModel settingItem = new SettingItemModel();

                // If no stored value matches, null is passed on; if several match, only the first
                // is used.
                var setting = settingsValue.FirstOrDefault(s => s.SettingDefinitionId == settingDefinition.Id);

                settingItem.Load(settingDefinition, setting);

                // Items keep the definitions' order; calling Load again adds duplicates, because
                // nothing clears the list.
                Settings.Add(settingItem);
            }
        }
    }
}
