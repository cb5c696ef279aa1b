/*
 * Declares a contract over RoleRightWorkflowTransition entities. It offers load, save, physical
 * delete and cache clearing, queries by one or several transition ids or role ids, and a merge
 * that sets the role ids of one transition.
 */
using CalreVik.BLL.Core.Entities.Workflows;
using System.Collections.Generic;

namespace CalreVik.BLL.Core.Services.Abstractions.Workflows
{
    public interface IRoleRightWorkflowTransitionService
    {
        IEnumerable<CalreVik.BLL.Core.Entities.Workflows.RoleRightWorkflowTransition> GetAll();
        CalreVik.BLL.Core.Entities.Workflows.RoleRightWorkflowTransition GetById(long id, bool allowNonExisting = true, bool forceReload = false);
        void Save(CalreVik.BLL.Core.Entities.Workflows.RoleRightWorkflowTransition roleRightWorkflowTransition);
        void SaveList(IList<CalreVik.BLL.Core.Entities.Workflows.RoleRightWorkflowTransition> roleRightWorkflowTransitions);
        void DeletePhysical(CalreVik.BLL.Core.Entities.Workflows.RoleRightWorkflowTransition roleRightWorkflowTransition);
        void DeletePhysical(long roleRightWorkflowTransitionId);
        void DeleteListPhysical(IList<CalreVik.BLL.Core.Entities.Workflows.RoleRightWorkflowTransition> roleRightWorkflowTransitions);
        /// <summary>
        /// onlyAllowed defaults to false in both transition queries; callers pass true to narrow
        /// the result.
        /// </summary>
        IEnumerable<CalreVik.BLL.Core.Entities.Workflows.RoleRightWorkflowTransition> GetByTransitionId(long transitionId, bool onlyAllowed = false);
        IEnumerable<CalreVik.BLL.Core.Entities.Workflows.RoleRightWorkflowTransition> GetByTransitionsIds(List<long> transitionsIds, bool onlyAllowed = false);
        /// <summary>
        /// Takes bare role ids rather than entities, keyed by a single transition id.
        /// </summary>
        void MergeListRoles(long transitionId, IList<long> rolesIds);
        IEnumerable<CalreVik.BLL.Core.Entities.Workflows.RoleRightWorkflowTransition> GetByRoleId(long roleId);
        /// <summary>
        /// The role queries take no onlyAllowed flag, unlike the transition queries.
        /// </summary>
        IEnumerable<CalreVik.BLL.Core.Entities.Workflows.RoleRightWorkflowTransition> GetByRoleIds(List<long> roleIds);

        void ClearCache();
    }
}
