using Microsoft.AspNetCore.Mvc;

namespace CalreVik.Front.BLL.MVC.RightManagement
{
    /// <summary>
    /// Identifies if user has licence access for authentication AND/OR specific modules
    /// </summary>
    public class AuthenticationRequirementAttribute : TypeFilterAttribute
    {
        public AuthenticationRequirementAttribute(params Connectivity.Common.Enums.ExternalAuthenticationTypeEnum[] authenticationKeys)
            : base(typeof(AuthenticationRequirementFilter))
        {
            // Wrapped as one argument. With no keys given the array is empty, so only the
            // application licence is checked.
            Arguments = new object[] { authenticationKeys };
        }
    }

}
