/*
 * Authorization filter for API calls that lets a request through only if it carries an
 * Authorization header whose value the user token service verifies. Both services are resolved
 * from the global container on each call rather than injected. On failure it adds a translated
 * error to ModelState and short-circuits with a 401 whose body is that ModelState.
 */
using System;
using System.Linq;
using Autofac;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Contracts.Constants.Globalization;
using CalreVik.Framework.DependencyInjection;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;

namespace CalreVik.Front.BLL.MVC.RightManagement
{
    public class ApiTokenAuthenticationFilter : Attribute, IAuthorizationFilter
    {
        public void OnAuthorization(AuthorizationFilterContext context)
        {
            var userTokenService = DependencyLocator.Container.Resolve<IUserTokenService>();
            var translationProvider = DependencyLocator.Container.Resolve<IUITranslationProvider>();

            var IsApiAuth = context.HttpContext.Request.Headers.ContainsKey("Authorization");
            if (IsApiAuth)
            {
                var ApiToken = context.HttpContext.Request.Headers
                    .First(x => x.Key == "Authorization").Value;

                if (!userTokenService.VerifyApiToken(ApiToken))
                {
                    // A missing header and a failed verification both end in the same unauthorized
                    // result below.
                    IsApiAuth = false;
                }
            }

            if (!IsApiAuth)
            {
                context.ModelState
                    .AddModelError(
                    translationProvider.GetLabel(TranslationsKeys.KeyedElementsGroups.APIMessages, "unAuthorizedLabel")
                    , translationProvider.GetLabel(TranslationsKeys.KeyedElementsGroups.APIMessages, "unAuthorizedMessage"));
                context.Result = new UnauthorizedObjectResult(context.ModelState);
            }
        }
    }
}
