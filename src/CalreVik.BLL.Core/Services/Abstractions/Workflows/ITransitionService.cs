/*
 * Declares a contract over Transition entities. It adds to the generic read, delete and save
 * members lookups by workflow, by id list and by start state, the initial transition of a
 * workflow, a label check and cache clearing.
 */
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using System.Collections.Generic;

namespace CalreVik.BLL.Core.Services.Abstractions.Workflows
{
    public interface ITransitionService : IDataReadService<Transition>, IPhysicalDeleteService<Transition>, IDataSaveService<Transition>
    {
        IEnumerable<Transition> GetByWorkflowId(long workflowId);
        IEnumerable<Transition> GetNextTransitionsOfState(long stateId);
        IEnumerable<Transition> GetNextTransitionsOfStates(List<long> stateIds);
        Transition GetInitialTransitionOfWorkflow(long workflowId);
        IEnumerable<Transition> GetByIds(List<long> transitionIds);
        /// <summary>
        /// currentId is nullable, as in the matching check on IStateService.
        /// </summary>
        bool Exists(long workflowId, string label, long? currentId);

        void ClearCache();
    }
}
