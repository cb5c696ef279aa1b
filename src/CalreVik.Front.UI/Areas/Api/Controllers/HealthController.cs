/*
 * Provides a liveness probe: IsAlive answers 200 with the text Alive and checks no access token,
 * since the class allows anonymous access and the action makes no check.
 */
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.APITokens;
using CalreVik.Front.BLL.Api;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using CalreVik.BLL.Core.Factories.Meta;

namespace CalreVik.Front.UI.Areas.Api.Controllers;

[Route("api/v{version:apiVersion}/[controller]")]
[ApiVersion("1.0")]
[ApiController]
[AllowAnonymous]
public class HealthController : ApiControllerBase
{
    /// <summary>
    /// Takes the same dependencies as the other API controllers only to satisfy the base
    /// constructor. None of them are used in this controller.
    /// </summary>
    public HealthController(IApiTokenManagementService apiTokenManagementService,
                                IUserRoleService userRoleService,
                                IUserSettingService userSettingService,
                                FieldValueFactory fieldValueFactory,
                                IFieldValueEvaluator fieldValueEvaluator) :
        base(apiTokenManagementService, userRoleService, userSettingService, fieldValueFactory, fieldValueEvaluator)
    {
    }

    [HttpGet]
    [Route("IsAlive")]
    public ActionResult IsAlive()
    {
        return Ok("Alive");
    }
}
