/*
 * Declares a contract over StatesMetadataVisibilityOption entities. It takes read, delete and save
 * members from generic interfaces, and adds lookups by one or several state ids, a merge of
 * visibility option ids for one state, and cache clearing.
 */
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using System.Collections.Generic;

namespace CalreVik.BLL.Core.Services.Abstractions.Workflows
{
    public interface IStatesMetadataVisibilityOptionService : IDataReadService<StatesMetadataVisibilityOption>, IPhysicalDeleteService<StatesMetadataVisibilityOption>, IDataSaveService<StatesMetadataVisibilityOption>
    {
        IEnumerable<StatesMetadataVisibilityOption> GetByStateId(long stateId);
        IEnumerable<StatesMetadataVisibilityOption> GetByStatesIds(IList<long> ids);
        void MergeListVisibilityOptions(long stateId, IList<long> visibilityOptionsIds);

        void ClearCache();
    }
}
