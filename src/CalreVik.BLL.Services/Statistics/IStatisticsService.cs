using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Services.Security.UserSecurity;

namespace CalreVik.BLL.Services.Statistics;

/// <summary>
///     Service to provides statistics about the metadata elements.
/// </summary>
public interface IStatisticsService
{
    /// <summary>
    /// Statistics are limited by the rights passed in.
    /// </summary>
    DataQualityStatisticsResult GetDataQualityStatisticsForType(MetadataType metadataType, List<DomainRoleMetadataRights> userRights);

    /// <summary>
    /// Sets the domain that later statistics calls run against.
    /// </summary>
    void SetContext(IDomain domain);
}
