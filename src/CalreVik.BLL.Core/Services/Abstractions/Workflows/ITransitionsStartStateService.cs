/*
 * Declares a contract over TransitionsStartState entities: generic read, delete and save members,
 * lookups by transition id or by one or several state ids, a merge of start state ids for one
 * transition, and cache clearing.
 */
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using System.Collections.Generic;

namespace CalreVik.BLL.Core.Services.Abstractions.Workflows
{
    public interface ITransitionsStartStateService : IDataReadService<TransitionsStartState>, IPhysicalDeleteService<TransitionsStartState>, IDataSaveService<TransitionsStartState>
    {
        IEnumerable<TransitionsStartState> GetByTransitionId(long id);
        IEnumerable<TransitionsStartState> GetByStateId(long id);
        IEnumerable<TransitionsStartState> GetByStatesIds(IList<long> ids);
        void MergeListStartStates(long transitionId, IList<long> startStatesIds);

        void ClearCache();
    }
}
