using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Services.Abstractions;
using CalreVik.BLL.Services.Globalization.Attributes;

namespace CalreVik.BLL.Services.Security.DomainGroupManagement;

/// <summary>
/// Single and multiple deletions have separate codes so the message can match the request. Error
/// has no LocalizedDescription, so it carries no localized message.
/// </summary>
public enum DomainGroupManagementResultEnum
{
    /// <summary>
    /// DomainGroup removal has been successful.
    /// </summary>
    [LocalizedDescription("UI.Administration.DomainGroupAction", "deleteDomainGroupSuccessMessage")]
    DeleteSuccess = 0,

    /// <summary>
    /// An domaingroup has been added successfully.
    /// </summary>
    [LocalizedDescription("UI.Administration.DomainGroupAction", "messageAddDomainGroupSuccess")]
    AddSuccess = 1,

    /// <summary>
    /// An domaingroup has been updated successfully.
    /// </summary>
    [LocalizedDescription("UI.Administration.DomainGroupAction", "messageUpdateDomainGroupSuccess")]
    UpdateSuccess = 2,

    /// <summary>
    /// The domain group already exists or has been deleted but is still in the database.
    /// </summary>
    [LocalizedDescription("UI.Administration.DomainGroupAction", "messageDomainGroupAlreadyExists")]
    AlreadyExist = 3,

    /// <summary>
    /// Something wrong happened during the communication with the database.
    /// </summary>
    [LocalizedDescription("UI.Administration.DomainGroupAction", "deleteDomainGroupErrorMessage")]
    DeleteError = 4,

    /// <summary>
    /// Something wrong happened during domaingroup removal.
    /// </summary>
    [LocalizedDescription("UI.Administration.DomainGroupAction", "deletesDomainGroupsErrorMessage")]
    DeleteErrorMultiple = 5,

    /// <summary>
    /// domain group list removal has been successful.
    /// </summary>
    [LocalizedDescription("UI.Administration.DomainGroupAction", "deleteDomainGroupsListSuccessMessage")]
    DeleteSuccessMultiple = 6,

    /// <summary>
    /// Something wrong happened during the communication with DB.
    /// </summary>
    Error = 7,
}
/// <summary>
/// Domain group operations; the list delete returns one result per id, so failures stay apart.
/// </summary>
public interface IDomainGroupManagementService
{
    /// <summary>
    /// Get all domains linked to a given domain group
    /// </summary>
    IList<Domain> GetAllSubDomains(long domainGroupId);
    /// <summary>
    /// Get all DomainsGroups containing the given domain
    /// </summary>
    IList<DomainGroup> GetDomainsGroupsContainingDomain(long domainId);
    /// <summary>
    /// Delete a given domain group
    /// </summary>
    DomainGroupManagementResult DomainGroupDelete(long domainGroupId);
    /// <summary>
    /// Delete multiple domain groups
    /// </summary>
    IEnumerable<DomainGroupManagementResult> DomainGroupsListDelete(List<long> domainGroupsIds);
    /// <summary>
    /// Save the domain group
    /// </summary>
    DomainGroupManagementResult Save(IParameterElementModel domainActionViewModel);
}
