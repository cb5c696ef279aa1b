/*
 * Declares the metadata instance service, combining generic reads with the workflow-applicable
 * contract. Its queries work by metadata type, state, domain, uid, deletion id or criteria object.
 * It also offers paged or filtered MetadataInstancesList results for the grid, API, statistics and
 * data marketplace. Saves take an explicit saveInAiSearch flag, and bulk saves double as bulk
 * deletes through deleteOperation.
 */
using CalreVik.BLL.Core.Collections.MetadataInstances;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Entities.API;
using CalreVik.BLL.Core.Entities.DynamicGrid;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using CalreVik.BLL.Core.Services.Abstractions.Workflows;
using CalreVik.DAL.Criteria;

namespace CalreVik.BLL.Core.Services.Abstractions;

public interface IMetadataInstanceService : IDataReadService<MetadataInstance>, IWorkflowApplicableService<MetadataInstance>
{
    void DeletePhysical(MetadataInstance metadataInstance);
    void DeleteListPhysical(IList<MetadataInstance> metadataInstances);
    MetadataInstance GetDeletedById(long id);
    /// <summary>
    /// saveInAiSearch has no default; deleteOperation defaults to false, refreshUncrossedTable to
    /// true and deleteUserId to null. Returns the FieldValue list rather than the instances.
    /// </summary>
    List<FieldValue> BulkSaveList(IList<MetadataInstance> metadataInstances, bool saveInAiSearch, bool deleteOperation = false, bool refreshUncrossedTable = true, long? deleteUserId = null);
    List<MetadataInstance> GetAllAsList();
    /// <summary>
    /// metadataTypeId is nullable; domainFieldId and nonDeletedBeforeDateTime are optional and
    /// default to null.
    /// </summary>
    IList<MetadataInstance> GetForSingleMetadataType(long? metadataTypeId, IList<long> stateIds,
        IList<long> domainIds, long? domainFieldId = null, DateTime? nonDeletedBeforeDateTime = null);
    /// <summary>
    /// excludeDeleted defaults to true, so deleted instances come back only when false is passed.
    /// </summary>
    IList<MetadataInstance> GetAllForMetadataType(long metadataTypeId, bool excludeDeleted = true);

    MetadataInstancesList GetFilteredMetadataListForDataMarketplace(FilteredDataMarketplaceParameter parameters);

    /// <summary>
    /// Explicitly includes deleted instances, unlike GetByIdsFromDataBase, whose excludeDeleted
    /// defaults to true.
    /// </summary>
    List<MetadataInstance> GetByIdsFromDataBaseWithDeletedInstances(List<long> metadataIds);
    MetadataInstance GetByIdFromDataBase(long id);
    List<MetadataInstance> GetByIdsFromDataBase(IEnumerable<long> ids, bool excludeDeleted = true);
    IList<MetadataInstance> GetAllFor(MetadataCriteria metadataCriteria);
    /// <summary>
    /// This and the API, statistics and marketplace queries take a dedicated parameter object and
    /// return a MetadataInstancesList rather than a raw list.
    /// </summary>
    MetadataInstancesList GetFilteredAndSortedMetadataList(MetadataInstanceListParameters parameters);

    MetadataInstancesList GetMetadataListForApi(MetadataInstanceListForApiParameters parameters);
    MetadataInstancesList GetMetadataListForStatistics(MetadataInstanceListForStatisticsParameters parameters);

    /// <summary>
    /// Returns the IWorkflowApplicable abstraction, so results can be used wherever the workflow
    /// layer expects it.
    /// </summary>
    IList<IWorkflowApplicable> GetAllForWorkflow(MetadataWorkflowCriteria metadataWorkflowCriteria);
    
    IList<MetadataInstance> GetListForTypes(IList<long> metadataTypeIds);
    IList<MetadataInstance> GetAllMetadataInstancesWithoutFieldValues();
    IList<MetadataInstance> GetAllBySqlQuery();

    List<MetadataInstance> GetByMetadataUid(string metadataUid);
    long GetNumberOfMetadata();

    /// <summary>
    /// saveInAiSearch must be passed explicitly, as in BulkSaveList.
    /// </summary>
    void Save(MetadataInstance metadataInstance, bool saveInAiSearch);

    List<MetadataInstance> GetAllDeletedFromDate(DateTime date);
    List<MetadataInstance> GetByDeletionId(long deletionId);
    List<MetadataInstance> GetByStateIds(List<long> stateIds);
}
