/*
 * Answers /health with 200 and the text Alive; the route is excluded from the generated API
 * description.
 */
using CalreVik.Connectivity.Api.Services;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace CalreVik.Connectivity.Api.Controllers
{
    [ApiController]
    public class HealthCheckController : ControllerBase
    {
        [Route("/health")]
        [ApiExplorerSettings(IgnoreApi = true)]
        public ActionResult IsAlive()
        {
            return Ok("Alive");
        }
    }
}
