using CalreVik.BLL.Services.Globalization.Attributes;

namespace CalreVik.BLL.Services.Tags.Results;

/// <summary>
/// The values are implicit from 0, so reordering or inserting members changes the stored value of
/// every later member.
/// </summary>
public enum TagResultEnum
{
    /// <summary>
    /// Tag has been successfully added
    /// </summary>
    [LocalizedDescription("Enum.EnumTagManagementResult", "addSuccess")]
    AddSuccess,

    /// <summary>
    /// Tag has been successfully updated
    /// </summary>
    [LocalizedDescription("Enum.EnumTagManagementResult", "updateSuccess")]
    UpdateSuccess,

    /// <summary>
    /// A tag with the same name or code already exists
    /// </summary>
    [LocalizedDescription("Enum.EnumTagManagementResult", "alreadyExist")]
    AlreadyExist,

    /// <summary>
    /// Tag has been successfully deleted
    /// </summary>
    [LocalizedDescription("Enum.EnumTagManagementResult", "deleteSuccess")]
    DeleteSuccess,

    /// <summary>
    /// List of tags has been successfully deleted
    /// </summary>
    [LocalizedDescription("Enum.EnumTagManagementResult", "deleteListSuccess")]
    DeleteListSuccess,

    /// <summary>
    /// Tag has failed to be added
    /// </summary>
    [LocalizedDescription("Enum.EnumTagManagementResult", "addError")]
    AddError,

    /// <summary>
    /// Tag has failed to be updated
    /// </summary>
    [LocalizedDescription("Enum.EnumTagManagementResult", "updateError")]
    UpdateError,

    /// <summary>
    /// Tag has failed to be deleted
    /// </summary>
    [LocalizedDescription("Enum.EnumTagManagementResult", "deleteError")]
    DeleteError,

    /// <summary>
    /// List of tags has failed to be deleted
    /// </summary>
    [LocalizedDescription("Enum.EnumTagManagementResult", "deleteListError")]
    DeleteListError,

    /// <summary>
    /// An error has occured
    /// </summary>
    [LocalizedDescription("Enum.EnumTagManagementResult", "error")]
    Error
}
