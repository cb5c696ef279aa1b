/*
 * Extends GenericPrincipal so that a user account and an active language travel with the identity
 * and roles. Both properties start null.
 */
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Users;
using System.Security.Principal;

namespace CalreVik.BLL.Core.Authentication
{
    public class CalreVikPrincipal : GenericPrincipal
    {
        public CalreVikPrincipal(IIdentity identity, string[] roles)
            : base(identity, roles) {  }

        public User UserAccount { get; set; }

        public Language ActiveLanguage { get; set; }
    }
}
