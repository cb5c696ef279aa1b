/*
 * Builds display strings for who created and who last updated a trackable element, and when. Load
 * runs the same helper once for the creation data and once for the update data. The helper looks
 * up the user, reads that user's time zone setting and converts the time. Load then formats the
 * converted time with the given culture.
 */
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Settings.Abstractions;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Core.Utilities.DataTypes;
using System;
using System.Linq;

namespace CalreVik.Front.UI.Areas.Api.Models.Field
{
    public class ApiTrackingFieldsModel
    {
        public string? CreationUser { get; set; }
        public string? CreationTime { get; set; }
        public string? UpdateUser { get; set; }
        public string? UpdateTime { get; set; }    
        public ApiTrackingFieldsModel()
        {
        }
        public void Load(ITrackableElement trackableElement, IUserService userService,IUserSettingService userSettingService,
            ISettingDefinition settingDefinitionTimeZone, System.Globalization.CultureInfo cultureInfo)
        {
            (var creationUser, var creationTime) = LoadUserActionAndTimeAction(trackableElement.CreationUserId,
                trackableElement.CreationTime, userService,userSettingService,settingDefinitionTimeZone);
            this.CreationUser = creationUser;
            // A null time gives a null string rather than an empty one.
            this.CreationTime = creationTime?.ToString(cultureInfo);
            (var updateUser, var updateTime) = LoadUserActionAndTimeAction(trackableElement.UpdateUserId,
                trackableElement.UpdateTime, userService, userSettingService, settingDefinitionTimeZone);
            this.UpdateUser = updateUser;
            this.UpdateTime = updateTime?.ToString(cultureInfo);

        }

        /// <summary>
        /// Returns an empty name and a null time when the ID is null or no user is found; the time
        /// is also null when actionTime is null.
        /// </summary>
        private (string,DateTime?) LoadUserActionAndTimeAction(long? userId, DateTime? actionTime,
            IUserService userService, IUserSettingService userSettingService, ISettingDefinition settingDefinitionTimeZone)
        {
            if (userId != null)
            {
                var user = userService.GetById(userId.Value);
                if (user != null)
                {
                    var userSettings = userSettingService.GetForUser(userId);
                    // The time zone is the acting user's own setting, matched by the definition's
                    // ID; if that setting is missing, the null is passed to the conversion as is.
                    var userTimeZone = userSettings.FirstOrDefault(f => f.SettingDefinitionId == settingDefinitionTimeZone.Id)?.SettingRawValue;

                    // The name puts the last name first, separated from the first name by one
                    // space.
                    var action = $"{user.LastName} {user.FirstName}";
                    if (actionTime != null)
                    {
                        actionTime = DataTypeConversionManager.ConvertToSpecificTimeZone(actionTime, userTimeZone);                     
                    }
                   
                    return (action, actionTime);
                }
            }
            return (string.Empty, null);
        }
    }
}
