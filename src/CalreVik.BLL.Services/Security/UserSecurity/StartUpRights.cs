using CalreVik.BLL.Core.Entities.Domains;

namespace CalreVik.BLL.Services.Security.UserSecurity
{
    /// <summary>
    /// Domain, roles and portal domains a user starts a session with.
    /// </summary>
    public class StartUpRights
    {
        public Domain Domain { get; set; }
        public List<long> RoleIds { get; set; }
        public List<long> PortalDomainIds { get; set; }
    }
}
