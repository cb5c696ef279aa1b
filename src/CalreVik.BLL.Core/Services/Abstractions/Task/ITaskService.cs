using System.Collections.Generic;

namespace CalreVik.BLL.Core.Services.Abstractions.Task
{
    /// <summary>
    /// Task service.
    /// </summary>
    public interface ITaskService
    {
        /// <summary>
        /// Gets all.
        /// </summary>
        /// <returns>List of all tasks.</returns>
        IEnumerable<Entities.Tasks.Task> GetAll();

        /// <summary>
        /// Gets a specific task for the specified identifier.
        /// </summary>
        /// <param name="id">The id of the task.</param>
        /// <param name="allowNonExisting">If the missing task should be ignored and return <c>null</c>.</param>
        /// <returns>The matching task.</returns>
        Entities.Tasks.Task GetById(long id, bool allowNonExisting = true);

        /// <summary>
        /// Gets a list of tasks matching the specifed identifiers.
        /// </summary>
        /// <param name="taskIds">The ids of the tasks.</param>
        /// <param name="excludeDeleted">Determines if deleted tasks should be excluded.</param>
        /// <returns>The list of matching tasks.</returns>
        List<Entities.Tasks.Task> GetByIds(List<long> taskIds, bool excludeDeleted = true);

        /// <summary>
        /// Saves a task.
        /// </summary>
        /// <param name="task">The task to save.</param>
        void Save(Entities.Tasks.Task task);

        /// <summary>
        /// Saves a task list.
        /// </summary>
        /// <param name="tasks">The list of tasks to save.</param>
        void SaveList(IList<Entities.Tasks.Task> tasks);

        /// <summary>
        /// Deletes a task.
        /// </summary>
        /// <param name="task">The task to delete.</param>
        void DeletePhysical(Entities.Tasks.Task task);

        /// <summary>
        /// Deletes a task by identifier.
        /// </summary>
        /// <param name="taskId">The identifier of the task to delete.</param>
        void DeletePhysical(long taskId);

        /// <summary>
        /// Deletes a list of tasks.
        /// </summary>
        /// <param name="tasks">The list of tasks to be deleted.</param>
        void DeleteListPhysical(IList<Entities.Tasks.Task> tasks);

        /// <summary>
        /// Gets tasks for metadata id.
        /// </summary>
        /// <param name="metadataId">The metadata id.</param>
        /// <returns>A list of tasks for a given metadata id.</returns>
        List<Entities.Tasks.Task> GetTasksForMetadataId(long metadataId);

        /// <summary>
        /// Gets tasks for role ids.
        /// </summary>
        /// <param name="roleIds">The role ids.</param>
        /// <returns>A list of tasks for a given role id.</returns>
        Dictionary<long, List<Entities.Tasks.Task>> GetTasksForRoleIds(List<long> roleIds);

        /// <summary>
        /// Gets non deleted tasks created by user.
        /// </summary>
        /// <param name="userId">The user id.</param>
        /// <returns>A list of non deleted tasks created by a given user.</returns>
        List<Entities.Tasks.Task> GetNonDeletedTasksCreatedByUser(long userId);

        /// <summary>
        /// Gets all non-deleted tasks.
        /// </summary>
        /// <returns>List of tasks.</returns>
        IEnumerable<Entities.Tasks.Task> GetAllNonDeleted();

        /// <summary>
        /// Gets all non-closed tasks for metadataId.
        /// </summary>
        /// <param name="metadataId">The metadata id.</param>
        /// <returns>List of tasks.</returns>
        List<Entities.Tasks.Task> GetNonClosedTasksForMetadataId(long metadataId);

        /// <summary>
        /// Gets all non-closed tasks.
        /// </summary>
        /// <returns>List of tasks.</returns>
        List<Entities.Tasks.Task> GetNonClosedTasks();
    }
}
