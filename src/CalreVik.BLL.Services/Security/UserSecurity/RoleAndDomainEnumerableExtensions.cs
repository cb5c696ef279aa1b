using CalreVik.BLL.Core.Entities.Domains;

namespace CalreVik.BLL.Services.Security.UserSecurity
{
    public static class RoleAndDomainEnumerableExtensions
    {
        /// <summary>
        /// The domains of the pairs, each once, in the order they first appear.
        /// </summary>
        public static IEnumerable<Domain> SelectDomains(this IEnumerable<RoleAndDomain> roleAndDomains)
        {
            return roleAndDomains.Where(rd => rd.DomainId.HasValue).Select(rd => rd.DomainId.Value).Distinct()
                .Select(id => roleAndDomains.First(rd => rd.DomainId == id).Domain);
        }

        /// <summary>
        /// The role ids of the pairs, each once.
        /// </summary>
        public static IEnumerable<long> SelectRoleIds(this IEnumerable<RoleAndDomain> roleAndDomains)
        {
            return roleAndDomains.Where(rd => rd.RoleId.HasValue).Select(rd => rd.RoleId.Value).Distinct();
        }

        /// <summary>
        /// Short text of the pairs for logs and the administration page, e.g. "2 : (role 1, domain 3), (role 2, domain 3)".
        /// </summary>
        public static string StringSummary(this IEnumerable<RoleAndDomain> roleAndDomains)
        {
            if (roleAndDomains == null)
            {
                return "none";
            }
            var list = roleAndDomains.ToList();
            return list.Count + " : " + string.Join(", ", list.Select(rd => rd.ToString()));
        }
    }
}
