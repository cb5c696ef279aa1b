using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.BLL.Core.Managers.Filtering.Entities.Workflows;
using CalreVik.BLL.Core.Managers.Ordering.Entities.Workflows;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using CalreVik.BLL.Core.Validators.Abstractions.Common;
using CalreVik.Framework.Context.Abstractions;
using CalreVik.Contracts.DAL.Cache.Strategy.Workflows;
using CalreVik.Contracts.DAL.Cache;
using CalreVik.Contracts.DAL.Models;
using System.Collections.Generic;

namespace CalreVik.BLL.Core.Services.Abstractions.Workflows
{
    /// <summary>
    /// Service linking transitions to the actions they run.
    /// </summary>
    public interface ITransitionActionService : IDataReadService<TransitionAction>, IPhysicalDeleteService<TransitionAction>, IDataSaveService<TransitionAction>
    {
        IEnumerable<TransitionAction> GetByTransitionId(long transitionId);
        /// <summary>
        /// Makes the actions of the transition match the given action ids.
        /// </summary>
        void MergeListActions(long transitionId, IList<long> actionsIds);

        void ClearCache();
    }
}
