/*
 * Turns the unhandled exception recorded by the exception handler middleware into a ProblemDetails
 * response: status 500 with the exception message as title, and the stack trace only in
 * Development. Functional code 10 becomes 400, and coded technical exceptions gain ErrorCode and
 * ErrorLabel extensions.
 */
using CalreVik.Connectivity.Api.Services;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Framework.Exceptions.Technical;
using Microsoft.AspNetCore.Diagnostics;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Hosting;
using System;

namespace CalreVik.Connectivity.Api.Controllers
{
    [ApiController]
    public class ErrorController : ControllerBase
    {
        [Route("/error")]
        [ApiExplorerSettings(IgnoreApi = true)]
        public ActionResult Error([FromServices] Microsoft.AspNetCore.Hosting.IWebHostEnvironment webHostEnvironment)
        {
            var problemDetails = new ProblemDetails();

            // Null when the route is requested without a prior exception, hence the
            // null-conditional reads that follow.
            var exceptionDetails = HttpContext.Features.Get<IExceptionHandlerPathFeature>();

            problemDetails.Instance = exceptionDetails?.Path;

            var exception = exceptionDetails?.Error;

            var isEnvDev = webHostEnvironment.IsDevelopment();

#pragma warning disable CA1062 // Valider les arguments des methodes publiques
            problemDetails.Status = StatusCodes.Status500InternalServerError;
            problemDetails.Detail = isEnvDev ? exception?.StackTrace : String.Empty;
            problemDetails.Title = exception?.Message;
#pragma warning restore CA1062 // Valider les arguments des methodes publiques

            // Only code 10 is mapped to 400; other functional codes keep 500.
            if (exception is FunctionalException e && e.Code == 10)
            {
                problemDetails.Title = "Bad request";
                problemDetails.Status = StatusCodes.Status400BadRequest;
            }
            else if (exception is TechnicalException ex)
            {
                if (ex.Code != null)
                {
                    problemDetails.Extensions.Add("ErrorCode", ex.Code.ToString());

                    // Enum.GetName returns null for a code with no matching member, leaving
                    // ErrorLabel null.
                    var errorCodeName = Enum.GetName(typeof(TechnicalExceptionCodesEnum), ex.Code);

                    problemDetails.Extensions.Add("ErrorLabel", errorCodeName);

                    var rootException = exception.GetBaseException();

                    // With no inner exception, GetBaseException returns the exception itself, so
                    // the same message appears on both lines.
                    problemDetails.Title = $"{exception.Message}{Environment.NewLine}{rootException?.Message}";
                }
            }

            // Status is set on every path above, so Value is never null here.
            return StatusCode(problemDetails.Status.Value, problemDetails);
        }
    }
}
