using CalreVik.BLL.Services.Security;

namespace CalreVik.BLL.Services.Tasks.TaskRight;

/// <summary>
/// Right checks for tasks are evaluated against one domain, so the same user may get different
/// answers per domain.
/// </summary>
public interface ITaskRightService
{
    /// <summary>
    /// Gets whether the user has right to create and assign task
    /// </summary>
    /// <param name="userRights"></param>
    /// <returns>true if user has rights</returns>
    bool UserHasCreateAndAssignRight(UserRights userRights, long domainId);


    /// <summary>
    /// Gets whether the user has right to read tasks
    /// </summary>
    /// <param name="userRights"></param>
    /// <returns>true if user has rights</returns>
    bool UserHasReadTasksRight(UserRights userRights, long domainId);
}
