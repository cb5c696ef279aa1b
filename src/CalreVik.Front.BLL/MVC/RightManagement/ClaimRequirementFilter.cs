/*
 * Authorization filter that forbids the request unless the current user carries the claim set by
 * ClaimRequirementAttribute.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using System.Linq;
using System.Security.Claims;

namespace CalreVik.Front.BLL.MVC.RightManagement
{
    public class ClaimRequirementFilter : IAuthorizationFilter
    {
        private readonly Claim _claim;
        public ClaimRequirementFilter(Claim claim)
        {
            _claim = claim;
        }

        public void OnAuthorization(AuthorizationFilterContext context)
        {
            // Type and value are both compared with ordinal, case-sensitive string equality; one
            // matching claim is enough.
            bool hasClaim = context.HttpContext.User.Claims.Any(c => c.Type == _claim.Type && c.Value == _claim.Value);
            if (!hasClaim)
            {
                context.Result = new ForbidResult();
            }

        }
    }
}
