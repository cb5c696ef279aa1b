/*
 * Joins a role to a domain by nullable ids, with get-only navigation objects and an IsValid check.
 */
using CalreVik.BLL.Core.Entities.Domains;

namespace CalreVik.BLL.Core.Entities.Security.Associations;

public interface IRoleDomainAssociation
{
    long? RoleId { get; set; }
    long? DomainId { get; set; }

    Role Role { get; }
    Domain Domain { get; }

    bool IsValid();
}
