using CalreVik.BLL.Core.Entities.Tasks;
using System.Collections.Generic;

namespace CalreVik.BLL.Core.Services.Abstractions.Task
{
    /// <summary>
    /// Assignment service.
    /// </summary>
    public interface IAssignmentService
    {
        /// <summary>
        /// Gets all.
        /// </summary>
        /// <returns>List of assignments.</returns>
        IEnumerable<Assignment> GetAll();

        /// <summary>
        /// Gets a specific assignment for the specified identifier.
        /// </summary>
        /// <param name="id">The id of the assignment.</param>
        /// <param name="allowNonExisting">If a missing assignment should be ignored and return <c>null</c>.</param>
        /// <returns>The assignment.</returns>
        Assignment GetById(long id, bool allowNonExisting = true);

        /// <summary>
        /// Saves a assignment.
        /// </summary>
        /// <param name="assignment">The assignment to save.</param>
        void Save(Assignment assignment);

        /// <summary>
        /// Saves a assignment list.
        /// </summary>
        /// <param name="assignments">The assignment list to save.</param>
        void SaveList(IList<Assignment> assignments);

        /// <summary>
        /// Deletes a assignment.
        /// </summary>
        /// <param name="assignment">The assignment to delete.</param>
        void DeletePhysical(Assignment assignment);

        /// <summary>
        /// Deletes a assignment by identifier.
        /// </summary>
        /// <param name="assignmentId">The identifier of the assignment to delete.</param>
        void DeletePhysical(long assignmentId);

        /// <summary>
        /// Deletes a list of assignment.
        /// </summary>
        /// <param name="assignments">The assignment list to delete.</param>
        void DeleteListPhysical(IList<Assignment> assignments);

        /// <summary>
        /// Gets current by task id.
        /// </summary>
        /// <param name="taskId">The task id.</param>
        /// <returns>Current assignment for task id.</returns>
        Assignment GetCurrentByTaskId(long taskId);

        /// <summary>
        /// Gets assigned task ids for user.
        /// </summary>
        /// <param name="userId">User id.</param>
        /// <returns>A list of assigned task ids for user.</returns>
        List<long> GetAssignedTaskIdsForUser(long userId);

        /// <summary>
        /// Gets assigned task ids for roles.
        /// </summary>
        /// <param name="roleIds">The role ids.</param>
        /// <returns>A list of task ids for role ids.</returns>
        List<long> GetAssignedTaskIdsForRoles(List<long> roleIds);
    }
}
