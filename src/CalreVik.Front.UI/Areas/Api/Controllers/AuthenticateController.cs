/*
 * Exchanges a login and password, passed as query values on an anonymous GET, for an API token.
 * Blank credentials are rejected before any lookup. Otherwise the authentication service checks
 * them, and on success the token service issues a token for the matched user with the "ApiAccess"
 * purpose. Every other outcome returns a translated 401.
 */
using Autofac;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Contracts.Constants.Globalization;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Front.BLL.Authentication;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace CalreVik.Front.UI.Areas.Api.Controllers;

[Route("api/[controller]")]
[ApiController]
public class AuthenticateController : ControllerBase
{
    private readonly IUserTokenService _userTokenService;
    private readonly IUserAuthenticationService _userAuthenticationService;
    
    public AuthenticateController(IUserTokenService userTokenService, IUserAuthenticationService userAuthenticationService)
    {
        _userTokenService = userTokenService;
        _userAuthenticationService = userAuthenticationService;
    }

    /// <summary>
    /// Get the token API for a user
    /// </summary>
    /// <returns>the token</returns>
    [HttpGet]
    [AllowAnonymous]
    public IActionResult Authenticate(string login, string pwd)
    {
        // Resolved from the static container on each call, not injected; it supplies every message
        // text below.
        var translationService = DependencyLocator.Container.Resolve<IUITranslationProvider>();

        // A null or empty login or password returns 400 without calling the authentication
        // service.
        if (string.IsNullOrEmpty(login) || string.IsNullOrEmpty(pwd))
        {
            return BadRequest(new
            {
                Message = translationService.GetLabel(TranslationsKeys.KeyedElementsGroups.APIMessages, "invalidLoginOrPassword")
            });
        }

        //Try to log the user
        UserAuthenticationResult result = _userAuthenticationService.GetByLoginAndPassword(login, pwd);

        // Only Success yields a token; every other result value falls through to the 401 below.
        if (result.Result == AuthenticationResultEnum.Success)
        {
            return Ok(new
            {
                token = _userTokenService.GenerateToken(result.User, "ApiAccess")
            });
        }

        //Error message
        ModelState.AddModelError(translationService.GetLabel(TranslationsKeys.KeyedElementsGroups.APIMessages, "unAuthorizedLabel"), translationService.GetLabel(TranslationsKeys.KeyedElementsGroups.APIMessages, "unableToFindUser"));
        // The ModelState entry's key and message are both translated labels, so the 401 body
        // carries both texts.
        return Unauthorized(ModelState);
    }
}
