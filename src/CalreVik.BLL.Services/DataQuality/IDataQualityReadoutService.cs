/*
 * Declares read queries over data quality. They cover histories for all sets, for a definition or
 * for one metadata, plus campaigns, dates and entries per campaign, thresholds and a
 * DataQualityStateEnum per metadata. Most queries that reach metadata take a list of
 * DomainRoleMetadataRights with them. A second interface, IDataQualityResultMapper, combines one
 * entry and its threshold into a DataQualityResult.
 */
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Services.DataQuality.Threshold;
using CalreVik.BLL.Services.Export.Entities;
using CalreVik.BLL.Services.Export.Mappers;
using CalreVik.BLL.Services.Meta.Criteria;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.Connectivity.Models.Cartography.Result;
using CalreVik.Contracts.Constants.DataQuality;

namespace CalreVik.BLL.Services.DataQuality;

public interface IDataQualityReadoutService
{
    bool DataQualityDefinitionExistForMetadataType(MetadataType metadataType);

    IEnumerable<DataQualityHistory> GetAllDataQualitySets();

    IEnumerable<DataQualityHistory> GetAllSetsForDefinition(AssociationDefinition qualityAssociationDefinition);

    IList<DataQualityHistory> GetAllDataQualitySetsForMetadata(MetadataInstance metadata, List<DomainRoleMetadataRights> userRights, long activeDomainId);

    /// <summary>
    /// Takes and returns DataQualityHistory sequences, so its output can be listed and passed to
    /// GetLastEntryByControl.
    /// </summary>
    IEnumerable<DataQualityHistory> MergeDifferentCampaigns(IEnumerable<DataQualityHistory> items);

    IList<DataQualityEntry> GetLastEntryByControl(IList<DataQualityHistory> dataQualityHistories);

    IEnumerable<MetadataInstance> GetAllCampaigns(IUserExtendedInfos user, long activeDomainId);

    /// <summary>
    /// campaignId is nullable here, while the entries query below requires both a campaign id and a
    /// date.
    /// </summary>
    IEnumerable<DateTime> GetAllDistinctDatesWithQualityValueForCampaignId(long? campaignId, List<DomainRoleMetadataRights> userRights);

    IEnumerable<DataQualityEntry> GetAllDataQualityEntriesForCampaignIdAndQualityDate(long campaignId, DateTime qualityDate, List<DomainRoleMetadataRights> userRights, IUserExtendedInfos user);

    DataQualityThresholdEntry GetThresholdForControlAndInformation(MetadataInstance control, MetadataInstance information);

    IList<AssociationInstance> GetAllThresholdAssociation(MetadataType metadataType, List<MetadataInstance> metadataInstancesWithEntries);

    DataQualityStateEnum GetDataQualityStateForMetadata(MetadataInstance metadataInstance, List<DomainRoleMetadataRights> userRights);

    DataQualityStateEnum GetDataQualityStateFromLastEntries(List<DataQualityEntry> lastEntries);

    /// <summary>
    /// The three state overloads start from different inputs: a metadata instance and rights, a
    /// list of last entries, or entries already grouped by a nullable long key together with that
    /// metadata's threshold associations.
    /// </summary>
    DataQualityStateEnum GetDataQualityStateForMetadata(IEnumerable<IGrouping<long?, DataQualityEntry>> dataQualityEntriesForMetadataAndControl,
        List<AssociationInstance> thresholdAssociationsForMetadata);

    IEnumerable<MetadataInstance> FindAllMetadataInstancesWithDataQuality(List<DomainRoleMetadataRights> userRights);

    IEnumerable<DataQualityEntry> GetDataQualitySetsForType(MetadataType metadataType);
    
    /// <summary>
    /// Unlike GetAllSetsForDefinition, returns an IList of DataQualityEntry rather than
    /// DataQualityHistory items.
    /// </summary>
    IList<DataQualityEntry> GetAllSetsForDefinitionFromDb(AssociationDefinition qualityAssociationDefinition);
}

public interface IDataQualityResultMapper
{
    DataQualityResult LoadDataQualityResult(DataQualityEntry entry, DataQualityThresholdEntry threshold);
}
