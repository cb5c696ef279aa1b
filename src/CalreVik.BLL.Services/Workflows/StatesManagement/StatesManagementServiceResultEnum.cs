using CalreVik.BLL.Services.Globalization.Attributes;

namespace CalreVik.BLL.Services.Workflows.StatesManagement;

/// <summary>
/// Localized state outcomes; AssignedToMetadata reports a state that is assigned to metadata.
/// </summary>
public enum StatesManagementServiceResultEnum
{
    /// <summary>
    /// State has been created properly.
    /// </summary>
    [LocalizedDescription("Enum.EnumStateWorkflowManagementResult", "addStateSuccess")]
    AddSuccess = 0,

    /// <summary>
    /// A technical error occurred during the state creation.
    /// </summary>
    [LocalizedDescription("Enum.EnumStateWorkflowManagementResult", "addStateError")]
    AddError = 1,

    /// <summary>
    /// State has been modified properly.
    /// </summary>
    [LocalizedDescription("Enum.EnumStateWorkflowManagementResult", "updateStateSuccess")]
    UpdateSuccess = 2,

    /// <summary>
    /// A technical error occurred during the state modification.
    /// </summary>
    [LocalizedDescription("Enum.EnumStateWorkflowManagementResult", "updateStateError")]
    UpdateError = 3,

    /// <summary>
    /// State has been deleted properly.
    /// </summary>
    [LocalizedDescription("Enum.EnumStateWorkflowManagementResult", "deleteStateSuccess")]
    DeleteSuccess = 4,

    /// <summary>
    /// A technical error occurred during the state deletion.
    /// </summary>
    [LocalizedDescription("Enum.EnumStateWorkflowManagementResult", "deleteStateError")]
    DeleteError = 5,

    /// <summary>
    /// state already exists.
    /// </summary>
    [LocalizedDescription("Enum.EnumStateWorkflowManagementResult", "alreadyExist")]
    AlreadyExist = 6,

    /// <summary>
    /// The state is assigned to metadata.
    /// </summary>
    [LocalizedDescription("Enum.EnumStateWorkflowManagementResult", "assignedToMetadata")]
    AssignedToMetadata = 7,
}
