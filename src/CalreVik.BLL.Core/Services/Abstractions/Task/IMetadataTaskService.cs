using CalreVik.BLL.Core.Entities.Tasks;
using System.Collections.Generic;

namespace CalreVik.BLL.Core.Services.Abstractions.Task
{
    /// <summary>
    /// MetadataTask service.
    /// </summary>
    public interface IMetadataTaskService
    {
        /// <summary>
        /// Gets all.
        /// </summary>
        /// <returns>List of MetadataTasks.</returns>
        IEnumerable<MetadataTask> GetAll();

        /// <summary>
        /// Gets a specific metadataTask for the specified identifier.
        /// </summary>
        /// <param name="id">The id of the metadataTask.</param>
        /// <param name="allowNonExisting">If a missing metadataTask should be ignored and return <c>null</c>.</param>
        /// <returns>The MetadataTask.</returns>
        MetadataTask GetById(long id, bool allowNonExisting = true);

        /// <summary>
        /// Saves a metadataTask.
        /// </summary>
        /// <param name="metadataTask">The metadataTask to save.</param>
        void Save(MetadataTask metadataTask);

        /// <summary>
        /// Saves a metadataTask list.
        /// </summary>
        /// <param name="metadataTasks">The metadataTask list to save.</param>
        void SaveList(IList<MetadataTask> metadataTasks);

        /// <summary>
        /// Deletes a metadataTask.
        /// </summary>
        /// <param name="metadataTask">The metadataTask to delete.</param>
        void DeletePhysical(MetadataTask metadataTask);

        /// <summary>
        /// Deletes a metadataTask by identifier.
        /// </summary>
        /// <param name="metadataTaskId">The identifier of the metadataTask to delete.</param>
        void DeletePhysical(long metadataTaskId);

        /// <summary>
        /// Deletes a list of metadataTasks.
        /// </summary>
        /// <param name="metadataTasks">The metadataTask list to delete.</param>
        void DeleteListPhysical(IList<MetadataTask> metadataTasks);

        /// <summary>
        /// Gets metadata ids for tasks.
        /// </summary>
        /// <param name="allUserTaskIds">All user task ids.</param>
        /// <returns>Dictionary of metadata ids for tasks.</returns>
        Dictionary<long, List<long>> GetMetadataIdsForTasks(IEnumerable<long> allUserTaskIds);

        /// <summary>
        /// Gets metadata task for task.
        /// </summary>
        /// <param name="taskId">Task id.</param>
        /// <returns>A metadata task for a given task id.</returns>
        MetadataTask GetMetadataTaskForTask(long taskId);

        /// <summary>
        /// Gets all metadata tasks for tasks.
        /// </summary>
        /// <param name="taskIds">Task ids.</param>
        /// <returns>A list or metadata tasks for a given task ids.</returns>
        List<MetadataTask> GetAllMetadataTasksForTasks(IEnumerable<long> taskIds);

        /// <summary>
        /// Gets by task id.
        /// </summary>
        /// <param name="taskId">The task id.</param>
        /// <returns>A metadata task identified by the task id.</returns>
        MetadataTask GetByTaskId(long taskId);
    }
}
