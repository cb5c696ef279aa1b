/*
 * Declares upserting a workflow transition with its start state ids, action ids and role ids, and
 * deleting a transition by id.
 */
using CalreVik.BLL.Services.Abstractions.Workflows;

namespace CalreVik.BLL.Services.Workflows.TransitionsManagement;

public interface ITransitionsManagementService
{
    TransitionsManagementServiceResult UpsertTransition(ITransitionActionViewModel transitionModel,
        IList<long> startStatesIds, IList<long> actionsIds, IList<long> rolesIds);

    TransitionsManagementServiceResult DeleteTransition(long transitionId);
}
