/*
 * Holds view models for settings pages. SettingsListByCategoryModel adds one category's internal
 * name, label and comment, and fills the inherited Settings collection with one item per setting
 * definition. SmtpTestResultModel carries a success flag with server, status and detail texts for
 * display.
 */
using System.Collections.Generic;
using CalreVik.BLL.Core.Entities.Settings;
using CalreVik.BLL.Core.Entities.Settings.Abstractions;
using CalreVik.Front.BLL.Schedule.Settings;
using CalreVik.Front.UI.Areas.Common.Models.Settings;
using Microsoft.AspNetCore.Http;
using System.Linq;
using System.Net.Mail;
using SettingItemModel = CalreVik.Front.BLL.Schedule.Settings.SettingItemModel;

namespace CalreVik.Front.UI.Areas.Administration.Models.ApplicationSettings
{
    public class SettingsListByCategoryModel : SettingsListModel
    {
        public SettingsListByCategoryModel(IHttpContextAccessor httpContextAccessor)
            : base(httpContextAccessor)
        {
        }

        public  SettingsListByCategoryModel()
        {
        }

        public string CategoryName { get; set; }

        public string CategoryLabel { get; set; }

        public string CategoryComment { get; set; }

        public string MenuEntry { get; set; }

        public string ResetLink { get; set; }


        /// <summary>
        /// Appends to Settings without clearing it first, so calling Load twice on the same model
        /// adds each item twice.
        /// </summary>
        public void Load(
            SettingCategory category,
            List<ISettingDefinition> settingsDefinition,
            List<ApplicationSetting> settingsValue)
        {
            CategoryName = category.InternalName;
            CategoryLabel = category.GetLabel();
            CategoryComment = category.GetDescription();


            foreach (var settingDefinition in settingsDefinition)
            {
                var scheduleSettingItem = new SettingItemModel();
                // Takes the first stored value whose SettingDefinitionId matches. When none
                // matches, null is passed to the item's Load. The search is linear: for example,
                // 20 definitions against 50 values cost up to 1,000 comparisons.
                ApplicationSetting settingValue = settingsValue.FirstOrDefault(s => s.SettingDefinitionId == settingDefinition.Id);
                scheduleSettingItem.Load(settingDefinition, settingValue);
                Settings.Add(scheduleSettingItem);
            }
        }
    }

    public class SmtpTestResultModel
    {
        public bool IsSuccess { get; set; }
        public string SmtpServerSettings { get; set; }
        public string StatusMessage { get; set; }
        public string Details { get; set; }
    }
}
