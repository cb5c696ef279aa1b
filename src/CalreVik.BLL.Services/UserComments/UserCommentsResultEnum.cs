using CalreVik.BLL.Services.Globalization.Attributes;

namespace CalreVik.BLL.Services.UserComments;

/// <summary>
/// Localized outcomes of comment operations; add, update, delete and restore each have a success
/// and an error code.
/// </summary>
public enum UserCommentsResultEnum
{

    /// <summary>
    /// UserComments has been created properly.
    /// </summary>
    [LocalizedDescription("Enum.EnumUserCommentManagementResult", "addSuccess")]
    AddSuccess = 0,

    /// <summary>
    /// A technical error occurred during the UserComments creation.
    /// </summary>
    [LocalizedDescription("Enum.EnumUserCommentManagementResult", "addError")]
    AddError = 1,

    /// <summary>
    /// UserComments has been modified properly.
    /// </summary>
    [LocalizedDescription("Enum.EnumUserCommentManagementResult", "updateSuccess")]
    UpdateSuccess = 2,

    /// <summary>
    /// A technical error occurred during the UserComments modification.
    /// </summary>
    [LocalizedDescription("Enum.EnumUserCommentManagementResult", "updateError")]
    UpdateError = 3,

    /// <summary>
    /// UserComments has been deleted properly.
    /// </summary>
    [LocalizedDescription("Enum.EnumUserCommentManagementResult", "deleteSuccess")]
    DeleteSuccess = 4,

    /// <summary>
    /// A technical error occurred during the UserComments deletion.
    /// </summary>
    [LocalizedDescription("Enum.EnumUserCommentManagementResult", "deleteError")]
    DeleteError = 5,

    /// <summary>
    /// Another error.
    /// </summary>
    [LocalizedDescription("Enum.EnumUserCommentManagementResult", "error")]
    Error = 6,

    /// <summary>
    /// UserComments has been restored properly.
    /// </summary>
    [LocalizedDescription("Enum.EnumUserCommentManagementResult", "restoreSuccess")]
    RestoreSuccess = 7,

    /// <summary>
    /// A technical error occurred during the UserComments restore.
    /// </summary>
    [LocalizedDescription("Enum.EnumUserCommentManagementResult", "restoreError")]
    RestoreError = 8,

    /// <summary>
    /// There is no right
    /// </summary>
    NotRight = 9,
}
