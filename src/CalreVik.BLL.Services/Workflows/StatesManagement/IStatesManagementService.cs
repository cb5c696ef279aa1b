/*
 * Declares upserting a workflow state with visibility option ids and an optional expiration
 * transition, and deleting a state by id.
 */
using CalreVik.BLL.Services.Abstractions.Workflows;

namespace CalreVik.BLL.Services.Workflows.StatesManagement;

public interface IStatesManagementService
{
    StatesManagementServiceResult UpsertState(IStateActionViewModel stateModel,
        IList<long> visibilityOptionsIds, long? expirationTransitionId);

    StatesManagementServiceResult DeleteState(long stateId);
}
