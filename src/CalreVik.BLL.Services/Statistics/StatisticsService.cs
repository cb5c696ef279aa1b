using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.DataQuality;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.Contracts.Constants.DataQuality;
using static MoreLinq.Extensions.ExceptByExtension;
using NLog;

namespace CalreVik.BLL.Services.Statistics;

/// <summary>
/// Service to compute statistics for various elements of the system, including data quality.
/// </summary>
public class StatisticsService : ServiceWithContextBase, IStatisticsService
{
    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

    private readonly IDataQualityReadoutService _dataQualityReadoutService;

    private IDomain _activeDomain;

    /// <summary>
    /// Default Constructor
    /// </summary>
    /// <param name="dataQualityReadoutService"></param>
    /// <exception cref="ArgumentNullException"></exception>
    public StatisticsService(IDataQualityReadoutService dataQualityReadoutService)
    {
        _dataQualityReadoutService = dataQualityReadoutService ?? throw new ArgumentNullException(nameof(dataQualityReadoutService));
    }


    /// <summary>
    /// Compute the data quality statistics per metadata type.
    /// </summary>
    /// <param name="metadataType"></param>
    /// <param name="userRights"></param>
    /// <returns></returns>
    public DataQualityStatisticsResult GetDataQualityStatisticsForType(MetadataType metadataType, List<DomainRoleMetadataRights> userRights)
    {
        base.CheckContextInitialization();
        // Entries are read once and reused below, both for the filtered instance list and for the
        // per-metadata grouping, so the readout service is queried only once per call.
        List<DataQualityEntry> dataQualityEntries = _dataQualityReadoutService.GetDataQualitySetsForType(metadataType).ToList();
        // Several entries can observe the same instance, so instances are deduplicated by Id
        // before the read-rights filter; an instance is kept only if some right allows read for
        // its metadata type and domain.
        List<MetadataInstance> metadataInstancesWithDataQuality = dataQualityEntries
                                      .Select(d => d.ObservedMetadata)
                                      .DistinctBy(o => o.Id)
                                      .Where(m => userRights.Any(drmr => drmr.AllowRead && drmr.MetadataTypeId == m.MetadataTypeId && drmr.DomainId == m.GetDomainId()))
                                      .ToList();
        List<MetadataInstance> allMetadataInstanceWithDataQuality = _dataQualityReadoutService.FindAllMetadataInstancesWithDataQuality(userRights).ToList();


        // Instances whose Id appears in the filtered list are removed; the remainder is counted as
        // having no data quality entries for this type.
        IEnumerable<MetadataInstance> allMetadataInstanceWithoutDataQuality = allMetadataInstanceWithDataQuality
                                                                              .ExceptBy(metadataInstancesWithDataQuality, m => m.Id);

        // We have data quality entries.
        // Now, we need to get the data quality state for each of the metadata.
        DataQualityStatisticsResult statisticsResult = new()
        {
            NumberOfMetadataWithDataQuality = metadataInstancesWithDataQuality.Count,
            NumberOfMetadataWithoutDataQualityEntries = allMetadataInstanceWithoutDataQuality.Count()
        };

        // Associations are fetched once for all readable instances and filtered per instance
        // inside the loop.
        IList<AssociationInstance> allThresholdAssociations = _dataQualityReadoutService.GetAllThresholdAssociation(metadataType, metadataInstancesWithDataQuality);

        // Entries are grouped by observed instance so each instance counts at most once; an
        // instance with five entries adds at most one to Warning or Error.
        foreach (var metadataEntries in dataQualityEntries.GroupBy(dqe => dqe.ObservedMetadata.Id))
        {
            var metadata = metadataEntries.First().ObservedMetadata;
            // Same read-rights test as the filter above, so groups for instances the user cannot
            // read add nothing to the counts.
            if (userRights.Any(drmr => drmr.AllowRead && drmr.MetadataTypeId == metadata.MetadataTypeId && drmr.DomainId == metadata.GetDomainId()))
            {

                // compute the state based on all association on which this entity is involved as Observed.
                var associatedWithCurrentMetadata = allThresholdAssociations.Where(a => a.InstanceElements.Any(ie => ie.MetadataId == metadata.Id)).ToList();

                // get all the thresholds based on the current metadata
                var metadataBasedThresholds = metadataEntries.GroupBy(dqe => dqe.Control.Id);

                // evaluate on the thresholds + the associations
                // based on the state of the metadata (thresholds + associations) compute the data quality state
                DataQualityStateEnum dataQualityState = _dataQualityReadoutService.GetDataQualityStateForMetadata(metadataBasedThresholds, associatedWithCurrentMetadata);
                // Only Warning and Error are counted; any other state leaves both counters
                // unchanged.
                switch (dataQualityState)
                {
                    case DataQualityStateEnum.Warning:
                        statisticsResult.NumberOfMetadataWithDataQualityInWarning++;
                        break;
                    case DataQualityStateEnum.Bad:
                        statisticsResult.NumberOfMetadataWithDataQualityInError++;
                        break;
                }
            }
        }
        return statisticsResult;
    }

    /// <inheritdoc />
    public void SetContext(IDomain activeDomain)
    {
        // Marks the context as set; CheckContextInitialization in the statistics method depends on
        // this flag.
        base.IsContextSet = true;

        _activeDomain = activeDomain;
    }
}
