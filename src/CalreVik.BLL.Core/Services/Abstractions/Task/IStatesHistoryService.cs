using CalreVik.BLL.Core.Entities.Tasks;
using System.Collections.Generic;

namespace CalreVik.BLL.Core.Services.Abstractions.Task
{
    /// <summary>
    /// StatesHistory service.
    /// </summary>
    public interface IStatesHistoryService
    {
        /// <summary>
        /// Gets all.
        /// </summary>
        /// <returns>List of states histories.</returns>
        IEnumerable<StatesHistory> GetAll();

        /// <summary>
        /// Gets a specific statesHistory for the specified identifier.
        /// </summary>
        /// <param name="id">The id of the statesHistory.</param>
        /// <param name="allowNonExisting">If a missing statesHistory should be ignored and return <c>null</c>.</param>
        /// <returns>The statesHistory.</returns>
        StatesHistory GetById(long id, bool allowNonExisting = true);

        /// <summary>
        /// Saves a statesHistory.
        /// </summary>
        /// <param name="statesHistory">The statesHistory to save.</param>
        void Save(StatesHistory statesHistory);

        /// <summary>
        /// Saves a statesHistory list.
        /// </summary>
        /// <param name="statesHistorys">The statesHistory list to save.</param>
        void SaveList(IList<StatesHistory> statesHistorys);

        /// <summary>
        /// Deletes a statesHistory.
        /// </summary>
        /// <param name="statesHistory">The statesHistory to delete.</param>
        void DeletePhysical(StatesHistory statesHistory);

        /// <summary>
        /// Deletes a statesHistory by identifier.
        /// </summary>
        /// <param name="statesHistoryId">The identifier of the statesHistory to delete.</param>
        void DeletePhysical(long statesHistoryId);

        /// <summary>
        /// Deletes a list of statesHistorys.
        /// </summary>
        /// <param name="statesHistorys">The statesHistory list to delete.</param>
        void DeleteListPhysical(IList<StatesHistory> statesHistorys);

        /// <summary>
        /// Gets a specific statesHistory for the specified task id.
        /// </summary>
        /// <param name="taskId">Task id.</param>
        /// <returns>StatesHistory for a given task id.</returns>
        StatesHistory GetByTaskId(long taskId);

        /// <summary>
        /// Gets the states histories for task.
        /// </summary>
        /// <param name="taskId">The task id.</param>
        /// <returns>A list of states histories for a given task id.</returns>
        List<StatesHistory> GetStatesHistoriesForTask(long taskId);

        /// <summary>
        /// Gets the current state histories for tasks.
        /// </summary>
        /// <param name="taskIds">List of task ids.</param>
        /// <returns>Dictionary task id -> current state of task.</returns>
        Dictionary<long, StatesHistory> GetCurrentStateHistoriesForTasks(List<long> taskIds);
    }
}
