using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Services.Abstractions;
using CalreVik.BLL.Services.Globalization.Attributes;

namespace CalreVik.BLL.Services.Security.DomainManagement;

/// <summary>
/// Undeletable, IsDeleted and UnauthorizedCommonDomainRenaming cover the cases the common domain
/// and soft deletion bring in. The numeric values are explicit, so keep them stable.
/// </summary>
public enum DomainManagementResultEnum
{
    /// <summary>
    /// Domain removal has been successful.
    /// </summary>
    [LocalizedDescription("UI.Administration.DomainDelete", "deleteDomainSuccessMessage")]
    DeleteSuccess = 0,

    /// <summary>
    /// domain list removal has been successful.
    /// </summary>
    [LocalizedDescription("UI.Administration.DomainDelete", "deleteDomainsSuccessMessage")]
    DeleteSuccessMultiple = 1,

    /// <summary>
    /// A domain has been added successfully.
    /// </summary>
    [LocalizedDescription("UI.Administration.DomainAction", "messageAddDomainSuccess")]
    AddSuccess = 2,
    
    /// <summary>
    /// A domain has been updated successfully.
    /// </summary>
    [LocalizedDescription("UI.Administration.DomainAction", "messageUpdateDomainSuccess")]
    UpdateSuccess = 3,

    /// <summary>
    /// Something wrong happened during the communication with the database.
    /// </summary>
    [LocalizedDescription("UI.Administration.DomainDelete", "deleteDomainErrorMessage")]
    DeleteError = 4,

    /// <summary>
    /// Something wrong happened during domain removal.
    /// </summary>
    [LocalizedDescription("UI.Administration.DomainDelete", "deleteDomainsErrorMessage")]
    DeleteErrorMultiple = 5,

    /// <summary>
    /// Something wrong happened during the communication with the database. 
    /// </summary>
    [LocalizedDescription("UI.Administration.DomainDelete", "errorCatchMessage")]
    Error = 6,

    /// <summary>
    /// The domain to delete is the common domain, so it can't be deleted.
    /// </summary>
    [LocalizedDescription("UI.Administration.DomainDelete", "undeletableDomainsError")]
    Undeletable = 7,

    /// <summary>
    /// A domain with the same name or/and the same code already exists.
    /// </summary>
    [LocalizedDescription("UI.Administration.DomainAction", "messageDomainAlreadyExists")]
    AlreadyExist = 8,

    /// <summary>
    /// The domain has already been deleted.
    /// </summary>
    [LocalizedDescription("UI.Administration.DomainDelete", "domainAlreadyDeleted")]
    IsDeleted = 9,
    
    /// <summary>
    /// An attempt to change the name of the Common domain has been detected.
    /// </summary>
    [LocalizedDescription("UI.Administration.DomainDelete", "unauthorizedCommonDomainRenaming")]
    UnauthorizedCommonDomainRenaming = 10,
}

/// <summary>
/// Domain deletion takes the acting user and an optional domain to transfer to; when it is null no
/// transfer domain is given.
/// </summary>
public interface IDomainManagementService
{


    /// <summary>
    /// Function to delete a domain
    /// </summary>
    /// <param name="domain">domain that we want to remove</param>
    /// <returns>return result of the deletion</returns>
    DomainManagementResult DomainDelete(Domain domain, long userId, Domain transferDomain = null);
    /// <summary>
    /// The same entry point both adds and updates, and returns AddSuccess or UpdateSuccess.
    /// </summary>
    DomainManagementResult Save(IParameterElementModel domainActionViewModel);
    /// <summary>
    /// The domain id is nullable, so the count can be asked for without naming a domain.
    /// </summary>
    public int GetNumberOfUsersByDomain(long? domainId);

}
