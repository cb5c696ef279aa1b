using Autofac;
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Core.Entities.Security;
using CalreVik.BLL.Core.Entities.Security.Associations;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.Framework.DependencyInjection;
using Newtonsoft.Json;

namespace CalreVik.BLL.Services.Security.UserSecurity
{
    /// <summary>
    /// One role held by a user in one domain, granted directly or through a user group.
    /// Role and Domain are resolved through the services on each read; a pair read back from the
    /// rights cache kept in the session holds only its ids, and takes the services from the container.
    /// </summary>
    public class RoleAndDomain : IRoleDomainAssociation
    {
        private readonly IRoleService _roleService;
        private readonly IDomainService _domainService;

        public RoleAndDomain(IRoleService roleService, IDomainService domainService)
        {
            _roleService = roleService;
            _domainService = domainService;
        }

        public long? RoleId { get; set; }

        public long? DomainId { get; set; }

        [JsonIgnore]
        public Role Role => RoleId.HasValue ? (_roleService ?? DependencyLocator.Container.Resolve<IRoleService>()).GetById(RoleId.Value) : null;

        [JsonIgnore]
        public Domain Domain => DomainId.HasValue ? (_domainService ?? DependencyLocator.Container.Resolve<IDomainService>()).GetById(DomainId.Value) : null;

        /// <summary>
        /// A pair is usable only when both the role and the domain are set.
        /// </summary>
        public bool IsValid()
        {
            return RoleId.HasValue && DomainId.HasValue;
        }

        public override string ToString()
        {
            return $"(role {RoleId?.ToString() ?? "null"}, domain {DomainId?.ToString() ?? "null"})";
        }
    }

    /// <summary>
    /// Two pairs are equal when they hold the same role id and the same domain id.
    /// </summary>
    public class RoleAndDomainEqualityComparer : IEqualityComparer<RoleAndDomain>
    {
        public bool Equals(RoleAndDomain x, RoleAndDomain y)
        {
            if (ReferenceEquals(x, y)) return true;
            if (x == null || y == null) return false;
            return x.RoleId == y.RoleId && x.DomainId == y.DomainId;
        }

        public int GetHashCode(RoleAndDomain obj)
        {
            return HashCode.Combine(obj.RoleId, obj.DomainId);
        }
    }
}
