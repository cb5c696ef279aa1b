using CalreVik.Connectivity.Api.Dto;
using CalreVik.Connectivity.Api.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Net.Http.Headers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mime;
using CalreVik.Connectivity.Api.Settings;

namespace CalreVik.Connectivity.Api.Controllers
{
    /// <summary>
    /// Every action needs a token, and unhandled errors are documented as 500 problem reports.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [Produces("application/json")]
    [ProducesResponseType(typeof(ProblemDetails), StatusCodes.Status500InternalServerError)]
    [Authorize]
    public class AdministrationController : ControllerBase
    {
        private readonly IConnectivityService _connectivityService;
        private readonly IAdministrationService _administrationService;

        public AdministrationController(IConnectivityService connectivityService, IAdministrationService administrationService)
        {
            _connectivityService = connectivityService;
            _administrationService = administrationService;
        }

        /// <summary>
        /// Get processes status
        /// </summary>
        /// <param name="processingStatus">see <see cref="ProcessingStatus"/>" </param>
        /// <returns><see cref="ConnectivityStatusResponse"/></returns>
        [HttpGet("[action]")]
        [ProducesResponseType(StatusCodes.Status200OK)]
        public ActionResult<ConnectivityStatusResponse[]> Status(ProcessingStatus? processingStatus)
        {
            IEnumerable<ConnectivityStatusResponse> connectivityStatusResponses = _connectivityService.GetStatuses(processingStatus);
            // A null sequence from the service passes through as a null value instead of an empty
            // array.
            return connectivityStatusResponses?.ToArray();
        }

        /// <summary>
        /// Lists the names of the technical log files
        /// </summary>
        /// <param name="minDate">minimum date of creation of log files</param>
        /// <param name="maxDate">maximum date of creation of log files</param>
        /// <returns>list of log files' name</returns>
        [HttpGet("TechnicalLogs")]
        [Produces("application/json")]
        [ProducesResponseType(StatusCodes.Status200OK)]
        public ActionResult<List<string>> ListTechnicalLogs(DateTime? minDate, DateTime? maxDate)
        {
            return _administrationService.GetLogFilesName(minDate, maxDate);
        }

        /// <summary>
        /// Downloads an archive of the technical logs
        /// </summary>
        /// <param name="logfilesName">list of logfiles' name to archive before download by the client</param>
        /// <returns></returns>
        [HttpPost("TechnicalLogs")]
        [Produces(MediaTypeNames.Application.Octet, MediaTypeNames.Application.Json)]
        [ProducesResponseType(StatusCodes.Status200OK)]
        [ProducesResponseType(StatusCodes.Status404NotFound)]
        public ActionResult DownloadTechnicalLogs(List<string> logfilesName)
        {
            // The null check turns a missing body into an exception, which the error endpoint
            // reports as a 500.
            if (logfilesName == null)
                throw new ArgumentNullException(nameof(logfilesName));

            var memryFile = _administrationService.GetArchiveOfLogFiles(logfilesName);

            // An archive that cannot be built gives 204 No Content, although 404 is the declared
            // response.
            if (memryFile == null) return NoContent();

            // The stream is handed to the file result, which sends it as an octet-stream
            // attachment under the archive's file name.
            var fileResult = new FileStreamResult(memryFile.FileContent, new MediaTypeHeaderValue(MediaTypeNames.Application.Octet))
            {
                FileDownloadName = memryFile.Filename
            };

            return fileResult;
        }

        /// <summary>
        /// Notify the server that the technical logs have been download by the client (cf. DownloadTechnicalLogs)
        /// </summary>
        /// <param name="logfilesName">list of logfiles' name to remove from their root directory and add to the archive directory</param>
        /// <returns></returns>
        [HttpDelete("TechnicalLogs")]
        [ProducesResponseType(StatusCodes.Status200OK)]
        [ProducesResponseType(StatusCodes.Status400BadRequest)]
        public ActionResult<List<string>> CleanTechnicalLogs(List<string> logfilesName)
        {
            // A missing list is refused with an exception before any files are moved.
            if (logfilesName == null)
                throw new ArgumentNullException(nameof(logfilesName));

            // The service returns a list of names from the request; which names it holds is
            // decided by the service.
            return _administrationService.CleanLogFiles(logfilesName);
        }
    }
}
