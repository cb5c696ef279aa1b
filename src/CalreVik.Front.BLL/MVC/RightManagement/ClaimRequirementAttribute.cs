/*
 * Attribute that makes an action require one claim, given as a type and a value, checked on each
 * request by ClaimRequirementFilter.
 */
using Microsoft.AspNetCore.Mvc;
using System.Security.Claims;

namespace CalreVik.Front.BLL.MVC.RightManagement
{
    public class ClaimRequirementAttribute : TypeFilterAttribute
    {
        public ClaimRequirementAttribute(string claimType, string claimValue)
            : base(typeof(ClaimRequirementFilter))
        {
            Arguments = new object[] { new Claim(claimType, claimValue) };
        }
    }
}
