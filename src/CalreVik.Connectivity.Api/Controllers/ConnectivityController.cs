using CalreVik.Connectivity.Api.Dto;
using CalreVik.Connectivity.Api.Services;
using CalreVik.Connectivity.Api.Swagger;
using CalreVik.Connectivity.Common.Enums;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Net.Http.Headers;
using Swashbuckle.AspNetCore.Filters;
using System;
using System.Net.Mime;
using CalreVik.Connectivity.Api.Settings;

namespace CalreVik.Connectivity.Api.Controllers
{
    /// <summary>
    /// Every action needs a token; the connector type in the route is bound to ConnectorTypeEnum.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [Produces("application/json")]
    [ProducesResponseType(typeof(ProblemDetails), StatusCodes.Status500InternalServerError)]
    [Authorize]
    public class ConnectivityController : ControllerBase
    {
        private readonly IConnectivityService _connectivityService;

        public ConnectivityController(IConnectivityService connectivityService)
        {
            _connectivityService = connectivityService;
        }

        /// <summary>
        /// Checks if the connection can be made by an type of connector
        /// </summary>
        /// <param name="connectorType"> see <see cref="ConnectorTypeEnum"/></param>
        /// <param name="testConnectionRequest"> see <see cref="TestConnectionRequest"/></param>
        /// <returns> see<see cref="TestConnectionResponse"/></returns>
        [HttpPost("TestConnection/{connectorType}")]
        [ProducesResponseType(StatusCodes.Status200OK)]
        [ProducesResponseType(StatusCodes.Status400BadRequest)]
        [SwaggerRequestExample(typeof(TestConnectionRequest), typeof(DiscoverElementsRequestExample))]
        public ActionResult<TestConnectionResponse> TestConnection(ConnectorTypeEnum connectorType, [FromBody] TestConnectionRequest testConnectionRequest)
            => _connectivityService.TestConnection(connectorType, testConnectionRequest);

        /// <summary>
        /// Discovers the model in order to build an XSD
        /// </summary>
        /// <param name="connectorType"> see <see cref="ConnectorTypeEnum"/></param>
        /// <param name="discoverElementsRequest"> see <see cref="DiscoverElementsRequest"/></param>
        /// <returns> see <see cref="DiscoverElementsResponse"/></returns>
        [HttpPost("Discover/{connectorType}")]
        [ProducesResponseType(StatusCodes.Status200OK)]
        [ProducesResponseType(StatusCodes.Status400BadRequest)]
        [SwaggerRequestExample(typeof(DiscoverElementsRequest), typeof(DiscoverElementsRequestExample))]
        public ActionResult<DiscoverElementsResponse> Discover(ConnectorTypeEnum connectorType, [FromBody] DiscoverElementsRequest discoverElementsRequest)
            => _connectivityService.DiscoverElements(connectorType, discoverElementsRequest);


        /// <summary>
        /// Discovers the model in order to build an XSD
        /// </summary>
        /// <param name="connectorType"> see <see cref="ConnectorTypeEnum"/></param>
        /// <param name="ExtendDiscoverElementsRequest"> see <see cref="ExtendDiscoverElementsRequest"/></param>
        /// <returns> see <see cref="ExtendDiscoverElementsResponse"/></returns>
        [HttpPost("ExtendDiscover/{connectorType}")]
        [ProducesResponseType(StatusCodes.Status200OK)]
        [ProducesResponseType(StatusCodes.Status400BadRequest)]
        [SwaggerRequestExample(typeof(ExtendDiscoverElementsRequest), typeof(ExtendDiscoverElementsRequestExample))]
        public ActionResult<ExtendDiscoverElementsResponse> ExtendDiscover(ConnectorTypeEnum connectorType, [FromBody] ExtendDiscoverElementsRequest ExtendDiscoverElementsRequest)
            => _connectivityService.ExtendDiscoverElements(connectorType, ExtendDiscoverElementsRequest);

        /// <summary>
        /// Executes a connectivity
        /// </summary>
        /// <param name="connectorType"> see <see cref="ConnectorTypeEnum"/></param>
        /// <param name="execConnectivityRequest"> see <see cref="ExecConnectivityRequest"/></param>
        /// <returns> <see cref="Guid"/></returns>
        [HttpPost("{connectorType}")]
        [ProducesResponseType(StatusCodes.Status200OK)]
        [ProducesResponseType(StatusCodes.Status400BadRequest)]
        [SwaggerRequestExample(typeof(ExecConnectivityRequest), typeof(ExecConnectivityRequestExample))]
        public ActionResult<Guid> Exec(ConnectorTypeEnum connectorType, [FromBody] ExecConnectivityRequest execConnectivityRequest)
        {
            // Only the target name, parameters and filters are passed on, so asyncExec keeps its
            // default of true and the call returns the execution id without waiting. A null body
            // would fail here with a NullReferenceException.
            return _connectivityService.ExecuteConnectivity(connectorType, execConnectivityRequest.TargetName, execConnectivityRequest.ConnectivityParameters, execConnectivityRequest.Filters);
        }

        /// <summary>
        /// Downloads the result of an execution
        /// </summary>
        /// <param name="id">execution id</param>
        /// <returns></returns>
        [HttpGet("{id}")]
        [Produces(MediaTypeNames.Application.Octet, MediaTypeNames.Application.Json)]
        [ProducesResponseType(StatusCodes.Status200OK)]
        [ProducesResponseType(StatusCodes.Status404NotFound)]
        public ActionResult DownloadResult(Guid id)
        {

            var memryFile = _connectivityService.GetConnectivityResult(id);

            // An unknown id or a missing result gives 404.
            if (memryFile == null) return NotFound();

            // The result stream goes back as an octet-stream download under the stored file name.
            var fileResult = new FileStreamResult(memryFile.FileContent, new MediaTypeHeaderValue(MediaTypeNames.Application.Octet))
            {
                FileDownloadName = memryFile.Filename
            };

            return fileResult;
        }

        /// <summary>
        /// Notify the server that the result of an execution have been processed downloaded by the client
        /// </summary>
        /// <param name="id">execution id</param>
        /// <returns></returns>
        [HttpDelete("{id}")]
        [ProducesResponseType(StatusCodes.Status204NoContent)]
        public ActionResult CleanResult(Guid id)
        {
            // The boolean result is ignored, so the client always gets 204, whether or not
            // anything was removed.
            _connectivityService.CleanResult(id);
            return NoContent();
        }


        /// <summary>
        /// Abort the connectivity
        /// </summary>
        /// <param name="id"><see cref="Guid"/>></param>
        /// <returns></returns>
        [HttpDelete("Abort/{id}")]
        [ProducesResponseType(StatusCodes.Status204NoContent)]
        public ActionResult Abort(Guid id)
        {
            // Always answers 204; the service decides what happens when the id is unknown.
            _connectivityService.AbortConnectivity(id);
            return NoContent();
        }

        /// <summary>
        /// Get processes status
        /// </summary>
        /// <param name="id"></param>
        /// <returns><see cref="ConnectivityStatusResponse"/></returns>
        [HttpGet("[action]/{id}")]
        [ProducesResponseType(StatusCodes.Status200OK)]
        public ActionResult<ConnectivityStatusResponse> Status(Guid id) => _connectivityService.GetStatus(id);

        /// <summary>
        /// Notify the server that the technical log have been process and downloaded by the client
        /// </summary>
        /// <param name="id">execution id</param>
        /// <returns></returns>
        [HttpDelete("TechnicalLog/{id}")]
        [ProducesResponseType(StatusCodes.Status204NoContent)]
        public ActionResult CleanTechnicalLog(Guid id)
        {
            // The boolean result is ignored and 204 is always returned.
            _connectivityService.CleanLogFile(id);
            return NoContent();
        }

        /// <summary>
        /// Downloads the technical log of an execution
        /// </summary>
        /// <param name="id">execution id</param>
        /// <returns></returns>
        [HttpGet("TechnicalLog/{id}")]
        [Produces(MediaTypeNames.Application.Octet, MediaTypeNames.Application.Json)]
        [ProducesResponseType(StatusCodes.Status200OK)]
        [ProducesResponseType(StatusCodes.Status404NotFound)]
        public ActionResult DownloadTechnicalLog(Guid id)
        {

            var memryFile = _connectivityService.GetConnectivityLogFile(id);

            // No log for this id gives 404.
            if (memryFile == null) return NotFound();

            var fileResult = new FileStreamResult(memryFile.FileContent, new MediaTypeHeaderValue(MediaTypeNames.Application.Octet))
            {
                FileDownloadName = memryFile.Filename
            };

            return fileResult;
        }
    }
}
