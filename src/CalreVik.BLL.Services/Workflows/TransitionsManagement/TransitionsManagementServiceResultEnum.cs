using CalreVik.BLL.Services.Globalization.Attributes;

namespace CalreVik.BLL.Services.Workflows.TransitionsManagement;

/// <summary>
/// Localized transition outcomes, paired as success and error per operation, plus AlreadyExist.
/// </summary>
public enum TransitionsManagementServiceResultEnum
{
    /// <summary>
    /// Transition has been created properly.
    /// </summary>
    [LocalizedDescription("Enum.EnumTransitionWorkflowManagementResult", "addTransitionSuccess")]
    AddSuccess = 0,

    /// <summary>
    /// A technical error occurred during the Transition creation.
    /// </summary>
    [LocalizedDescription("Enum.EnumTransitionWorkflowManagementResult", "addTransitionError")]
    AddError = 1,

    /// <summary>
    /// Transition has been modified properly.
    /// </summary>
    [LocalizedDescription("Enum.EnumTransitionWorkflowManagementResult", "updateTransitionSuccess")]
    UpdateSuccess = 2,

    /// <summary>
    /// A technical error occurred during the Transition modification.
    /// </summary>
    [LocalizedDescription("Enum.EnumTransitionWorkflowManagementResult", "updateTransitionError")]
    UpdateError = 3,

    /// <summary>
    /// Transition has been deleted properly.
    /// </summary>
    [LocalizedDescription("Enum.EnumTransitionWorkflowManagementResult", "deleteTransitionSuccess")]
    DeleteSuccess = 4,

    /// <summary>
    /// A technical error occurred during the Transition deletion.
    /// </summary>
    [LocalizedDescription("Enum.EnumTransitionWorkflowManagementResult", "deleteTransitionError")]
    DeleteError = 5,

    /// <summary>
    /// Transition already exists.
    /// </summary>
    [LocalizedDescription("Enum.EnumTransitionWorkflowManagementResult", "alreadyExist")]
    AlreadyExist = 6,
}
