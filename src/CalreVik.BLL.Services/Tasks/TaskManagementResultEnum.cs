using CalreVik.BLL.Services.Globalization.Attributes;

namespace CalreVik.BLL.Services.Tasks;

/// <summary>
/// Each value names a localized outcome message by resource set and key. The numeric values are
/// explicit, so keep them stable when adding members; Error sits between the success codes rather
/// than last.
/// </summary>
public enum TaskManagementResultEnum
{
    /// <summary>
    ///     Task has been created properly.
    /// </summary>
    [LocalizedDescription("TasksFeatureLabels", "messageAddTaskSuccess")]
    AddSuccess = 0,

    /// <summary>
    ///     Task has been modified properly.
    /// </summary>
    [LocalizedDescription("TasksFeatureLabels", "messageUpdateTaskSuccess")]
    UpdateSuccess = 1,

    /// <summary>
    ///     A technical error occurred during the task creation or modification.
    /// </summary>
    [LocalizedDescription("TasksFeatureLabels", "messageTaskError")]
    Error = 2,

    /// <summary>
    ///     Task has been deleted properly.
    /// </summary>
    [LocalizedDescription("TasksFeatureLabels", "messageDeleteTaskSuccess")]
    DeleteSuccess = 3,

    /// <summary>
    ///     The new task state has been set
    /// </summary>
    [LocalizedDescription("TasksFeatureLabels", "messageTransitionSuccess")]
    TransitionSuccess = 4,

    /// <summary>
    ///     The user or the role does not exist in MDM
    /// </summary>
    [LocalizedDescription("TasksFeatureLabels", "messageRoleOrUserNotFound")]
    RoleOrUserNotFound = 5,

    /// <summary>
    ///     Tasks have been deleted properly.
    /// </summary>
    [LocalizedDescription("TasksFeatureLabels", "messageDeleteListTaskSuccess")]
    DeleteListSuccess = 6,

    /// <summary>
    ///     The user has no right to delete task
    /// </summary>
    [LocalizedDescription("TasksFeatureLabels", "messageNoRightToDeleteTasks")]
    NoRightToDeleteTask = 7,
}
