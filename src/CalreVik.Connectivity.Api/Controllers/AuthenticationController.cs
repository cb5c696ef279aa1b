/*
 * Exchanges API credentials for a token through an anonymous endpoint: the body is checked against
 * model state, then passed to the token authentication service, which returns the token through an
 * out parameter.
 */
using CalreVik.Connectivity.Api.Dto;
using CalreVik.Connectivity.Api.Services.Authentication;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using NLog;

namespace CalreVik.Connectivity.Api.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    public class AuthenticationController : ControllerBase
    {

        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        private readonly ITokenAuthenticationService _authenticateService;

        public AuthenticationController(ITokenAuthenticationService authenticateService)
        {
            _authenticateService = authenticateService;
        }

        /// <summary>
        /// Anonymous because callers have no token yet.
        /// </summary>
        [AllowAnonymous]
        [HttpPost]
        [Route("request")]
        public IActionResult RequestToken([FromBody] TokenRequest request)
        {
            Logger.Info("Attempting to request the token in the Authentication controller");

            // Invalid bodies get 400 with the model errors before the service is called.
            if (!ModelState.IsValid)
            {
                Logger.Info("Api credentials model state provided for the token request is invalid");
                return BadRequest(ModelState);
            }

            if (_authenticateService.IsAuthenticated(request, out var token)){
                Logger.Info("Returning the genereated token for fruther api calls");
                return Ok(token);
            }

            // Failed authentication also returns 400, not 401, with one message for every failure.
            return BadRequest("Invalid Request or provided Api credentials");
        }
    }
}
