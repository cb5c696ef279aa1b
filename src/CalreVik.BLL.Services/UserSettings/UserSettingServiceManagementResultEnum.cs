using CalreVik.BLL.Services.Globalization.Attributes;

namespace CalreVik.BLL.Services.UserSettings;

/// <summary>
/// Localized outcomes for user settings. NotExist covers a missing setting; deletion has its own
/// success and error codes.
/// </summary>
public enum UserSettingServiceManagementResultEnum
{
    /// <summary>
    /// UserSetting has been created properly.
    /// </summary>
    [LocalizedDescription("Enum.UserSettings", "addSuccess")]
    CreateSuccess = 0,

    /// <summary>
    /// UserSetting has been modified properly.
    /// </summary>
    [LocalizedDescription("Enum.UserSettings", "updateSuccess")]
    UpdateSuccess = 1,

    /// <summary>
    /// UserSetting doesn't exist.
    /// </summary>
    [LocalizedDescription("Enum.UserSettings", "notExist")]
    NotExist = 2,

    /// <summary>
    /// A technical error occurred during the UserSetting creation or modification.
    /// </summary>
    [LocalizedDescription("Enum.UserSettings", "error")]
    Error = 3,

    /// <summary>
    /// UserSetting has been deleted properly.
    /// </summary>
    [LocalizedDescription("Enum.UserSettings", "successDelete")]
    SuccessDelete = 4,

    /// <summary>
    /// A technical error occurred during the UserSetting deletion.
    /// </summary>
    [LocalizedDescription("Enum.UserSettings", "errorDelete")]
    ErrorDelete = 5,
}
