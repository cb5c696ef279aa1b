/*
 * Attribute applying RequireAuthenticationFilter, which takes no explicit arguments; all of its
 * dependencies come from injection.
 */
using Microsoft.AspNetCore.Mvc;

namespace CalreVik.Front.BLL.MVC.RightManagement
{
    public class RequireAuthenticationAttribute : TypeFilterAttribute
    {
        public RequireAuthenticationAttribute() : base(typeof(RequireAuthenticationFilter))
        {
            Arguments = new object[] { };
        }
    }
}
