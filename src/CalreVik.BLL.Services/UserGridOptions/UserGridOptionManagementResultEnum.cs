using CalreVik.BLL.Services.Globalization.Attributes;

namespace CalreVik.BLL.Services.UserGridOptions;

/// <summary>
/// Localized outcomes for grid options. The create codes use the addSuccess and addError keys
/// rather than keys named after create.
/// </summary>
public enum UserGridOptionManagementResultEnum
{
    /// <summary>
    /// The user grid options has been created properly.
    /// </summary>
    [LocalizedDescription("EnumUserGridOptionsResult", "addSuccess")]
    CreateSuccess = 0,

    /// <summary>
    /// A technical error occurred during the user grid options creation.
    /// </summary>
    [LocalizedDescription("EnumUserGridOptionsResult", "addError")]
    CreateError = 1,

    /// <summary>
    /// User grid options updated properly.
    /// </summary>
    [LocalizedDescription("EnumUserGridOptionsResult", "updateSuccess")]
    UpdateSuccess = 2,

    /// <summary>
    /// A technical error occurred during the user grid options update.
    /// </summary>
    [LocalizedDescription("EnumUserGridOptionsResult", "updateError")]
    UpdateError = 3,

    /// <summary>
    /// User grid options deleted properly.
    /// </summary>
    [LocalizedDescription("EnumUserGridOptionsResult", "deleteSuccess")]
    DeleteSuccess = 4,

    /// <summary>
    /// A technical error occurred during the user grid options deletion.
    /// </summary>
    [LocalizedDescription("EnumUserGridOptionsResult", "deleteError")]
    DeleteError = 5,
}
