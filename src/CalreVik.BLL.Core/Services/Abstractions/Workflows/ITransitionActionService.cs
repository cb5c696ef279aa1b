/*
 * Declares a contract over TransitionAction entities: generic read, delete and save members, plus
 * a lookup by transition id, a merge of action ids for one transition, and cache clearing.
 */
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using System.Collections.Generic;

namespace CalreVik.BLL.Core.Services.Abstractions.Workflows
{
    public interface ITransitionActionService : IDataReadService<TransitionAction>, IPhysicalDeleteService<TransitionAction>, IDataSaveService<TransitionAction>
    {
        IEnumerable<TransitionAction> GetByTransitionId(long transitionId);
        void MergeListActions(long transitionId, IList<long> actionsIds);

        void ClearCache();
    }
}
