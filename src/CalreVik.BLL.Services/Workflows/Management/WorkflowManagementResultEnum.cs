using CalreVik.BLL.Services.Globalization.Attributes;

namespace CalreVik.BLL.Services.Workflows.Management;

/// <summary>
/// Localized outcomes for workflows. A workflow needs at least one metadata type. Deletion is
/// refused while it is used in metadata. Two workflows may not share the same event trigger and
/// metadata type.
/// </summary>
public enum WorkflowManagementResultEnum
{
    /// <summary>
    /// Workflow has been created properly.
    /// </summary>
    [LocalizedDescription("Enum.EnumWorkflowManagementResult", "addWorkflowSuccess")]
    AddSuccess = 0,

    /// <summary>
    /// A technical error occurred during the Workflow creation.
    /// </summary>
    [LocalizedDescription("Enum.EnumWorkflowManagementResult", "addWorkflowError")]
    AddError = 1,

    /// <summary>
    /// Workflow has been modified properly.
    /// </summary>
    [LocalizedDescription("Enum.EnumWorkflowManagementResult", "updateWorkflowSuccess")]
    UpdateSuccess = 2,

    /// <summary>
    /// A technical error occurred during the Workflow modification.
    /// </summary>
    [LocalizedDescription("Enum.EnumWorkflowManagementResult", "updateWorkflowError")]
    UpdateError = 3,

    /// <summary>
    /// Workflow has been deleted properly.
    /// </summary>
    [LocalizedDescription("Enum.EnumWorkflowManagementResult", "deleteWorkflowSuccess")]
    DeleteSuccess = 4,

    /// <summary>
    /// A technical error occurred during the Workflow deletion.
    /// </summary>
    [LocalizedDescription("Enum.EnumWorkflowManagementResult", "deleteWorkflowError")]
    DeleteError = 5,

    /// <summary>
    /// Workflow already exists.
    /// </summary>
    [LocalizedDescription("Enum.EnumWorkflowManagementResult", "alreadyExist")]
    AlreadyExist = 6,

    /// <summary>
    /// All the workflow need at least one metadata type to be affected 
    /// </summary>
    [LocalizedDescription("Enum.EnumWorkflowManagementResult", "atLeastOneAffectationRequired")]
    AtLeastOneAffectationRequired = 7,
    
    /// <summary>
    /// Error when deleting because workflow used in metadata 
    /// </summary>
    [LocalizedDescription("Enum.EnumWorkflowManagementResult", "assignedToMetadata")]
    AssignedToMetadata = 8,
    
    /// <summary>
    /// Cannot create two workflow with the same event trigger and the same metadata type 
    /// </summary>
    [LocalizedDescription("Enum.EnumWorkflowManagementResult", "updateWorkflowError")]
    DuplicateEventTriggersMetadataTypes = 9,
}
