/*
 * Describes, as display strings, who created and last updated a trackable element and when. Load
 * runs the same helper for the creation pair and for the update pair. The helper resolves the user
 * and converts the time into that user's time-zone setting. Load then formats the time with the
 * given culture.
 */
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Settings.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Core.Utilities.DataTypes;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace CalreVik.Front.UI.Areas.Api.Models.Field
{
    public class ApiTrackingFieldsModel
    {
        public string? CreationUser { get; set; }

        public string? CreationTime { get; set; }

        public string? UpdateUser { get; set; }

        public string? UpdateTime { get; set; }

        public void Load(ITrackableElement trackableElement, IUserService userService, IUserSettingService userSettingService, ISettingDefinition settingDefinitionTimeZone, CultureInfo cultureInfo)
        {
            (string creationUser, DateTime? creationTime) = LoadUserActionAndTimeAction(trackableElement.CreationUserId, trackableElement.CreationTime, userService, userSettingService, settingDefinitionTimeZone);
            CreationUser = creationUser;
            // A null time, from a missing user or a missing time, leaves CreationTime null rather
            // than empty.
            CreationTime = creationTime?.ToString(cultureInfo);

            (string updateUser, DateTime? updateTime) = LoadUserActionAndTimeAction(trackableElement.UpdateUserId, trackableElement.UpdateTime, userService, userSettingService, settingDefinitionTimeZone);
            UpdateUser = updateUser;
            UpdateTime = updateTime?.ToString(cultureInfo);
        }

        /// <summary>
        /// Returns the user's name and converted time, or an empty name with no time when the id is
        /// missing or no user is found, so an unknown user also hides a known time.
        /// </summary>
        private (string, DateTime?) LoadUserActionAndTimeAction(long? userId, DateTime? actionTime, IUserService userService, IUserSettingService userSettingService, ISettingDefinition settingDefinitionTimeZone)
        {
            if (userId.HasValue)
            {
                CalreVik.BLL.Core.Entities.Users.User? user = userService.GetById(userId.Value, true, false);
                if (user != null)
                {
                    // The time zone used is the acting user's own setting, not the caller's.
                    List<CalreVik.BLL.Core.Entities.Users.UserSettings.UserSetting> forUser = userSettingService.GetForUser(userId);
                    string? sourceTimeZone = forUser.FirstOrDefault(f => f.SettingDefinitionId == settingDefinitionTimeZone.Id)?.SettingRawValue;
                    // Last name comes first: last name Doe and first name Jan give "Doe Jan".
                    var lastUserAction = user.LastName + " " + user.FirstName;
                    if (actionTime.HasValue)
                    {
                        actionTime = DataTypeConversionManager.ConvertToSpecificTimeZone(actionTime.Value, sourceTimeZone);
                    }

                    return (lastUserAction, actionTime);
                }
            }

            return (string.Empty, null);
        }
    }
}
