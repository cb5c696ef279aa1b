using CalreVik.BLL.Core.Entities.Tasks;
using System.Collections.Generic;

namespace CalreVik.BLL.Core.Services.Abstractions.Task
{
    /// <summary>
    /// TaskState service.
    /// </summary>
    public interface ITaskStateService
    {
        /// <summary>
        /// Gets all.
        /// </summary>
        /// <returns>List of all TaskState objects.</returns>
        IEnumerable<TaskState> GetAll();

        /// <summary>
        /// Gets a specific taskStates for the specified identifier.
        /// </summary>
        /// <param name="id">The id of the taskState.</param>
        /// <param name="allowNonExisting">If the missing taskState should be ignored and return <c>null</c>.</param>
        /// <returns>The taskState.</returns>
        TaskState GetById(long id, bool allowNonExisting = true);

        /// <summary>
        /// Saves a taskState.
        /// </summary>
        /// <param name="taskState">The taskState to save.</param>
        void Save(TaskState taskState);

        /// <summary>
        /// Saves a list of taskStates.
        /// </summary>
        /// <param name="taskStates">The list of taskStates to save.</param>
        void SaveList(IList<TaskState> taskStates);

        /// <summary>
        /// Deletes a taskState.
        /// </summary>
        /// <param name="taskState">The taskState to delete.</param>
        void DeletePhysical(TaskState taskState);

        /// <summary>
        /// Deletes a taskState by identifier.
        /// </summary>
        /// <param name="taskStateId">The identifier of the taskState to delete.</param>
        void DeletePhysical(long taskStateId);

        /// <summary>
        /// Deletes a list of taskStates.
        /// </summary>
        /// <param name="taskStates">The list of taskStates to delete.</param>
        void DeleteListPhysical(IList<TaskState> taskStates);

        /// <summary>
        /// Gets starting state.
        /// </summary>
        /// <returns>The starting state of the task.</returns>
        TaskState GetStartingState();

        /// <summary>
        /// Gets a specific taskStates for the specified name.
        /// </summary>
        /// <param name="taskStateName">The taskState name.</param>
        /// <returns>The matching task state.</returns>
        TaskState GetByName(string taskStateName);
    }
}
