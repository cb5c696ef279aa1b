/*
 * Lists the domains an API caller may see. Once the access token and the language parameter pass
 * their checks, it resolves the acting user and collects the domain ids from the role-and-domain
 * pairs that user owns. It then returns every non-deleted domain among those ids as JSON, with
 * each label in the requested language. A failing check returns that check's own status code and
 * messages. Any exception becomes a 500 whose body carries the exception message.
 */
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Factories.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Services.APITokens;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.Contracts.Constants.API;
using CalreVik.Framework.Extensions;
using CalreVik.Front.BLL.Api;
using CalreVik.Front.UI.Areas.Api.Models.Domain;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using NLog;
using System.Net;

namespace CalreVik.Front.UI.Areas.Api.Controllers;

[Route("api/v{version:apiVersion}/[controller]")]
[ApiVersion("1.0")]
[ApiController]
[AllowAnonymous]
public class DomainsController : ApiControllerBase
{
    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
    private readonly IUserRoleService _userRoleService;

    public DomainsController(IApiTokenManagementService apiTokenManagementService,
                                IUserRoleService userRoleService,
                                IUserSettingService userSettingService,
                                FieldValueFactory fieldValueFactory,
                                IFieldValueEvaluator fieldValueEvaluator) :
        base(apiTokenManagementService, userRoleService, userSettingService, fieldValueFactory, fieldValueEvaluator)
    {
        _userRoleService = userRoleService;
    }

    [HttpGet]
    [ProducesResponseType(200)]
    [ProducesResponseType(400)]
    [ProducesResponseType(401)]
    [ProducesResponseType(404)]
    [ProducesResponseType(500)]
    public ActionResult Get(string language)
    {
        try
        {
            // The user id on this result is read only after both the token and the language checks
            // have passed.
            var checkResult = CheckAccessToken(ApiAction.READ, ApiContextAction.READ);

            if(checkResult.CodeResponse != HttpStatusCode.OK)
                return StatusCode((int)checkResult.CodeResponse, checkResult.Messages);

            // The validated language is reused below through langCheckResult.Language, so every
            // label in the response uses that one checked language.
            var langCheckResult = CheckLanguageParameter(language);

            if(langCheckResult.CodeResponse != HttpStatusCode.OK)
                return StatusCode((int)langCheckResult.CodeResponse, langCheckResult.Messages);

            var userId = checkResult.UserId.GetValueOrThrow("Unable to resolve acting user");
            var user = UserService.GetById(userId);
            var roleAndDomains = UserSecurityService.GetOwnedRoleAndDomains(user).ToList();
            // Distinct turns a domain reached through several roles into a single id. A pair with
            // a null DomainId makes .Value throw, which ends in the 500 branch.
            var userDomainIds = roleAndDomains.Select(drmr => drmr.DomainId.Value).Distinct().ToList();

            // Domains outside the user's ids, or flagged as deleted, are dropped. A user who owns
            // no role-and-domain pairs gets an empty JSON array.
            var apiModel = DomainService.GetAll()
                                        .Where(d => d.IsDeleted == false && userDomainIds.Contains(d.Id.Value))
                                        .Select(d => new ApiDomainModel()
                                                     {
                                                         Id = d.Id, 
                                                         InternalName = d.InternalName, 
                                                         Label = d.GetLabel(langCheckResult.Language), 
                                                         IsCommon = d.IsCommon
                                                     });

            return new JsonResult(apiModel);
        }
        catch (Exception ex)
        {
            var message = "Error occurred while listing domains for api - Message : " + ex.Message;
            Logger.Error(message);

            return StatusCode(500, message);
        }
    }
}
