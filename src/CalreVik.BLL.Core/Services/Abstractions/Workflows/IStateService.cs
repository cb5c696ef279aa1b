/*
 * Declares a contract over workflow State entities. Read, physical delete and save members come
 * from shared generic interfaces. It adds lookups by workflow, expiration transition, metadata
 * type and id list, initial and final state queries, a label existence check and cache clearing.
 */
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using System.Collections.Generic;

namespace CalreVik.BLL.Core.Services.Abstractions.Workflows
{
    public interface IStateService : IDataReadService<State>, IPhysicalDeleteService<State>, IDataSaveService<State>
    {
        /// <summary>
        /// This overload deletes by ids rather than by entities.
        /// </summary>
        void DeleteListPhysical(IList<long> stateIds);
        IEnumerable<State> GetByWorkflowId(long workflowId, bool withDeleted = false);
        bool Exists(long workflowId, string label, long? currentId);
        State GetInitialState(long workflowId);
        IEnumerable<State> GetFinalStatesOfWorkflow(long workflowId);
        /// <summary>
        /// Two separate checks cover whether a state can be physically deleted and whether metadata
        /// is assigned to it.
        /// </summary>
        bool IsPhysicalDeletable(long stateId);
        bool IsAssignedToMetadata(long stateId);
        IEnumerable<State> GetByExpirationTransitionId(long transitionId);
        List<State> GetAllPossibleStateForMetadataType(long metadataTypeId);
        void ClearCache();
        List<State> GetByIds(List<long> stateIds);
        List<State> GetStatesWithAutomaticTransitions();
    }
}
