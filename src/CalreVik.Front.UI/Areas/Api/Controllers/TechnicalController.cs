/*
 * Offers one administrative API action that empties every cache through ICacheUtils. The caller
 * must pass the base class token check in the ADMIN_WRITE context. The caller must then own, in
 * any domain, a role that allows the "Administration_Advanced" application feature. Otherwise the
 * token check's code or a 403 is returned. Exceptions are logged and answered as 500 with their
 * message.
 */
using CalreVik.Front.BLL.Api.Result;
using Microsoft.AspNetCore.Authorization;
using CalreVik.Framework.Cache;
using CalreVik.Framework.Extensions;
using Microsoft.AspNetCore.Mvc;
using System.Linq;
using System.Net;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.APITokens;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Core.Factories.Meta;
using CalreVik.BLL.Services.FieldValues;

namespace CalreVik.Front.UI.Areas.Api.Controllers
{
    [Route("api/v{version:apiVersion}/[controller]")]
    [ApiVersion("1.0")]
    [ApiController]
    [AllowAnonymous]
    public class TechnicalController : ApiControllerBase
    {
        /// <summary>
        /// Used only by ClearCache, whose CleanupAll call is the action's sole effect.
        /// </summary>
        private readonly ICacheUtils _cacheUtils;
        private readonly IUserTokenService _userTokenService;
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

        public TechnicalController(
            IUserTokenService userTokenService,
            ICacheUtils cacheUtils,
            IApiTokenManagementService apiTokenManagementService,
            IUserRoleService userRoleService,
            IUserSettingService userSettingService,
            FieldValueFactory fieldValueFactory,
            IFieldValueEvaluator fieldValueEvaluator
        )
            : base(
                  apiTokenManagementService,
                  userRoleService,
                  userSettingService,
                  fieldValueFactory,
                  fieldValueEvaluator
            )
        {
            _userTokenService = userTokenService;
            _cacheUtils = cacheUtils;
        }

        [HttpGet("clearCache")]
        [ProducesResponseType(200)]
        [ProducesResponseType(401)]
        [ProducesResponseType(403)]
        [ProducesResponseType(500)]
        public IActionResult ClearCache()
        {
            try
            {
                // Token verification
                var checkTokenResult = CheckAccessToken(
                    CalreVik.Contracts.Constants.API.ApiAction.READ, 
                    CalreVik.Front.BLL.Api.ApiContextAction.ADMIN_WRITE
                );
               
                // A failing token check returns its own code and messages unchanged, before any
                // rights are computed.
                if (checkTokenResult.CodeResponse != HttpStatusCode.OK)
                {
                    return StatusCode((int)checkTokenResult.CodeResponse, checkTokenResult.Messages);
                }
                // The cache is cleared only after both the token and the feature right pass; a
                // denied caller leaves it untouched.
                if (UserHasTechnicalRights(checkTokenResult.UserId.Value))
                {
                    _cacheUtils.CleanupAll();
                    string message = "cache cleaned";
                    return StatusCode(200, message);
                    
                }

                else
                {
                    string message = "Access denied";
                    return StatusCode(403, message);
                }
            }
            catch (System.Exception ex)
            {
                // The exception message is both logged and returned to the caller as the 500 body.
                string error = $"Error occurred while the clear cache for api - Message : {ex.Message}";
                Logger.Error(error);
                return StatusCode(500, error);
            }
        }

        /// <summary>
        /// Unlike the schedule checks, roles are not filtered by domain: a role owned in any domain
        /// that allows "Administration_Advanced" is enough. Example: a user whose only such role is
        /// held in domain 7 still gets the right.
        /// </summary>
        private bool UserHasTechnicalRights(long userId)
        {
            Logger.Debug("Calculating role by domain rights for " + userId);

            var applicationFeature = ApplicationFeatureService.GetByInternalName("Administration_Advanced");

            var user = UserService.GetById(userId, allowNonExisting: false);
            var userRoleAndDomains = UserSecurityService.GetOwnedRoleAndDomains(user).ToList();
            var userRoleIds = userRoleAndDomains.Select(r => r.RoleId.Value).ToList();
            var allowedApplicationFeatureIds = UserSecurityService.GetAllowedApplicationFeatures(userRoleIds).Select(af => af.Id.GetValueOrThrow(null)).Distinct().ToList();
            return allowedApplicationFeatureIds.Contains(applicationFeature.Id.Value);
        }
        
    }
}
