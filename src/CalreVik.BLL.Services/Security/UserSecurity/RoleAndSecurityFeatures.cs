using CalreVik.BLL.Core.Entities.Features;
using CalreVik.BLL.Core.Entities.Security;

namespace CalreVik.BLL.Services.Security.UserSecurity
{
    /// <summary>
    /// A role with the security-related application features it grants.
    /// </summary>
    public class RoleAndSecurityFeatures
    {
        public Role Role { get; set; }
        public List<ApplicationFeature> ApplicationFeatures { get; set; }
    }
}
