/*
 * Lets a controller or action require the given external authentication types by having MVC build
 * an AuthenticationRequirementFilter with them.
 */
using CalreVik.Connectivity.Common.Enums;
using Microsoft.AspNetCore.Mvc;

namespace CalreVik.Front.BLL.MVC.RightManagement
{
    public class AuthenticationRequirementAttribute : TypeFilterAttribute
    {
        public AuthenticationRequirementAttribute(params ExternalAuthenticationTypeEnum[] authenticationKeys)
            : base(typeof(AuthenticationRequirementFilter))
        {
            // The whole array is passed as one argument, so the filter receives it as a single
            // array parameter.
            Arguments = new object[] { authenticationKeys };
        }
    }
}
