// Stand-in for Microsoft.Identity.Web.UI (not served by the registry here).
// The package adds the "MicrosoftIdentity" area with its sign-in/sign-out pages for the Azure AD
// sign-in service, which is not rebuilt here: the MVC builder is handed back unchanged.
using Microsoft.Extensions.DependencyInjection;

namespace Microsoft.Identity.Web.UI
{
    public static class MicrosoftIdentityUIExtensions
    {
        public static IMvcBuilder AddMicrosoftIdentityUI(this IMvcBuilder builder)
        {
            return builder;
        }
    }
}
