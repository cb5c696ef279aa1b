/*
 * Service contract for AssociationInstance entities. It inherits GetAll and GetById from
 * IDataReadService, Save and SaveList from IDataSaveService, and the workflow members of
 * IWorkflowApplicableService. To these it adds physical deletion, bulk saving and a set of queries
 * that take id lists, criteria objects or a whole AssociationDefinition. Several methods carry
 * "FromDataBase" in their names, and the count method returns a long.
 */
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Entities.Security;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using CalreVik.BLL.Core.Services.Abstractions.Workflows;
using CalreVik.Contracts.DTO.Associations;
using CalreVik.DAL.Criteria;
using CalreVik.Framework.IoC;

namespace CalreVik.BLL.Core.Services.Abstractions.Associations
{
    [Contract]
    public interface IAssociationInstanceService : IWorkflowApplicableService<AssociationInstance>, IDataReadService<AssociationInstance>, IDataSaveService<AssociationInstance>
    {
        void DeletePhysical(AssociationInstance association);
        void DeleteListPhysical(IList<AssociationInstance> associations);

        void BulkSaveList(IList<AssociationInstance> associations);

        IList<AssociationInstance> GetForMultipleAssociationDefinition(IList<long> associationDefinitionIds);

        IList<AssociationInstance> GetForPortalMenu(IList<long> associationDefinitionIds, IList<long> linkTerminationIds,
            IList<long> metadataInstanceIds, IList<long> exclusiveMetadataTypeIds);

        /// <summary>
        /// deletionId is optional and defaults to null, so a call with only the id list passes null
        /// for it.
        /// </summary>
        List<AssociationInstance> GetByIdsFromDataBase(List<long> ids, long? deletionId = null);

        List<AssociationInstance> GetByIdsFromDataBaseWithDeletedInstances(List<long> ids);

        IList<AssociationInstance> GetAllFor(AssociationCriteria associationCriteria);

        IList<AssociationInstance> GetAllForAssociationDefinition(AssociationDefinition associationDefinition);

        /// <summary>
        /// Returns the wider IWorkflowApplicable type rather than AssociationInstance, matching the
        /// criteria type it takes.
        /// </summary>
        IList<IWorkflowApplicable> GetAllForWorkflow(AssociationWorkflowCriteria associationWorkflowCriteria);

        long GetCountFromDataBase();

        List<AssociationInstance> GetByAssociationDefinitionsAndDeletionId(List<long> associationDefinitionIds, long deletionId);
    }
}
