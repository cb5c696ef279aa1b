/*
 * Attribute applying ClaimRequirementFilter, passing it a Claim built from the given type and
 * value.
 */
using System.Security.Claims;
using Microsoft.AspNetCore.Mvc;

namespace CalreVik.Front.BLL.MVC.RightManagement
{
    public class ClaimRequirementAttribute : TypeFilterAttribute
    {
        public ClaimRequirementAttribute(string claimType, string claimValue) : base(typeof(ClaimRequirementFilter))
        {
            Arguments = new object[] { new Claim(claimType, claimValue) };
        }
    }
}
