using CalreVik.BLL.Core.Entities.Tasks;
using CalreVik.BLL.Services.NavigationContext;

namespace CalreVik.BLL.Services.Tasks;

/// <summary>
/// Each operation takes the current user's cached rights so access is checked against them.
/// </summary>
public interface IMetadataTasksManagementService
{
    /// <summary>
    /// Function to save a metadata task
    /// </summary>
    /// <param name="taskId">id of the metadata task</param>
    /// <param name="metadataId">id of the metadata</param>
    /// <param name="name">name of the metadata task</param>
    /// <param name="description">description of the metadata task</param>
    /// <param name="assignment">assignee of the task</param>
    /// <param name="deadLine">max date limit</param>
    /// <param name="actionUserId">the author of the operation</param>
   /// <param name="navigationRightsCache">cached access of the current user</param>
    /// <returns>the result of the task save operation</returns>
    TaskManagementResult Save(
        long? taskId,
        long metadataId,
        string name,
        string description,
        string assignment,
        DateTime deadLine,
        long actionUserId,
        INavigationRightsCache navigationRightsCache);


    /// <summary>
    /// function to delete logically a task
    /// </summary>
    /// <param name="taskId">Task to delete identifier</param>
    /// <param name="navigationRightsCache">cached access of the current user</param>
    TaskManagementResult DeleteLogical(long taskId, INavigationRightsCache navigationRightsCache);

    /// <summary>
    /// Function to change the state of task
    /// </summary>
    /// <param name="taskId">id of the task</param>
    /// <param name="chosenNextState">the state that fit the operation</param>
    /// <param name="comment">comment saved on task</param>
    /// <param name="navigationRightsCache">cached access of the current user</param>
    /// <returns>the result of the task state operation</returns>
    TaskManagementResult MoveToChosenSate(
        long? taskId,
        TaskState chosenNextState,string comment,
        INavigationRightsCache navigationRightsCache);
    /// <summary>
    /// Deletes several tasks in one call, checked against the same rights cache.
    /// </summary>
    TaskManagementResult DeleteList(List<long> taskIds, INavigationRightsCache navigationRightsCache);
}
