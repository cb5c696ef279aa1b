/*
 * Membership of domains in domain groups: CRUD and cache clearing on the association rows, plus
 * queries from a domain id to its associations, to a list of domain ids across groups, and to a
 * map of groups with their domains.
 */
using System.Collections.Generic;
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Core.Entities.Domains.Associations;
using CalreVik.BLL.Core.Entities.Features;

namespace CalreVik.BLL.Core.Services.Abstractions;

public interface IDomainInDomainGroupService
{
    IEnumerable<DomainInDomainGroup> GetAll();
    DomainInDomainGroup? GetById(long id, bool allowNonExisting = false);
    void ClearCache();
    void Save(DomainInDomainGroup domainInDomainGroup);
    void SaveList(IList<DomainInDomainGroup> domainInDomainGroups);
    void DeletePhysical(DomainInDomainGroup domainInDomainGroup);
    void DeleteListPhysical(IList<DomainInDomainGroup> domainInDomainGroups);
    IEnumerable<DomainInDomainGroup> GetDomainAssociationsForDomainId(long domainId);
    IEnumerable<Domain> GetDomainsIn(DomainGroup domainGroupId);
    List<long> GetAllDomainsAcrossDomainGroups(long domainId);
    /// <summary>
    /// The dictionary is keyed by DomainGroup objects, so lookups into it depend on how DomainGroup
    /// implements Equals and GetHashCode.
    /// </summary>
    Dictionary<DomainGroup, List<Domain>> GetDomainGroupsWithDomainForDomain(long domainId);
}
