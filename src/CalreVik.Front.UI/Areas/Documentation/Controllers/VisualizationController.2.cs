/*
 * Serves the Documentation area's Power BI pages: a landing view, an embed view for the configured
 * report, a Kendo grid feed listing the workspace's reports, and an embed view for one report
 * picked from that list. Each Power BI action follows the same order. It first gets an OAuth
 * access token through GetPowerBIAccessToken from the injected PowerBISettings and wraps it as a
 * Bearer credential for a PowerBIClient. It then reads report metadata, and for embed pages it
 * also requests a view-only embed token, which is passed to the view with the report's embed URL
 * and id.
 */
using CalreVik.Contracts.Constants.Licences;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.MVC.Models;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.UI.Areas.Documentation.Models;
using Microsoft.AspNetCore.Mvc;
using System.Net.Http;
using System;
using Microsoft.PowerBI.Api.V2;
using Microsoft.PowerBI.Api.V2.Models;
using Microsoft.Rest;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;

namespace CalreVik.Front.UI.Areas.Documentation.Controllers
{
    /// <summary>
    /// Besides the area routing, every action here is subject to the licence and feature
    /// requirement attributes on the class, and each action also requires authentication.
    /// </summary>
    [Area("Documentation")]
    [LicenceRequirement(LicenceModuleCode.DOC)]
    [FeatureRequirement("Documentation_Visualization")]
    public class VisualizationController : CalreVikControllerBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VisualizationController"/> class.
        /// </summary>
        public VisualizationController()
        {
        }

        [RequireAuthentication]
        public IActionResult Index()
        {
            // Only static page settings are set; the landing page makes no Power BI call, and only
            // this action turns on action tracking.
            var viewModel = new CalreVikViewModelBase
            {
                AreaLabel = "Documentation",
                ControllerLabel = "Visualization",
                ActionLabel = "Index",
                DisplayingHelp = true,
                DisplayingUserProfileButton = true,
                ActiveActionTracking = true,
                ActionTrackingContext = "Documentation"
            };

            return View(viewModel);
        }

        /// <summary>
        /// Gets the report.
        /// </summary>
        /// <param name="powerBISettings">The power bi settings.</param>
        /// <returns>An IActionResult.</returns>
        [RequireAuthentication]
        public async Task<IActionResult> Report([FromServices] PowerBISettings powerBISettings)
        {
            // The configured Power BI user name is shown on the page; the report itself comes from
            // the configured WorkspaceId and ReportId, not from the request.
            var result = new PowerBiEmbedConfigViewModel(ContextAccessor)
            {
                Username = powerBISettings.UserName
            };

            // Every call fetches a new access token; none is kept between requests.
            var accessToken = await this.GetPowerBIAccessToken(powerBISettings);
            var tokenCredentials = new TokenCredentials(accessToken, "Bearer");
            using (var client = new PowerBIClient(new Uri(powerBISettings.ApiUrl), tokenCredentials))
            {
                var workspaceId = powerBISettings.WorkspaceId;
                var reportId = powerBISettings.ReportId;
                // Report metadata supplies the embed URL and id; the embed token below is
                // generated for the same workspace and report.
                var report = await client.Reports.GetReportInGroupAsync(workspaceId, reportId);
                var reportList = await client.Reports.GetReportsAsync(workspaceId);
                // The "view" access level asks Power BI for a read-only embed token.
                var generateTokenRequestParameters = new GenerateTokenRequest("view");
                var tokenResponse = await client.Reports.GenerateTokenAsync(workspaceId, reportId, generateTokenRequestParameters);
                result.EmbedToken = tokenResponse;
                result.EmbedUrl = report.EmbedUrl;
                result.Id = report.Id;
            }

            return this.View(result);
        }

        /// <summary>
        /// Gets the reports list.
        /// </summary>
        /// <param name="powerBiSettings">The power bi settings.</param>
        /// <param name="request">The request.</param>
        /// <returns>An IActionResult.</returns>
        [RequireAuthentication]
        public async Task<IActionResult> GetReportsList([FromServices] PowerBISettings powerBiSettings, [DataSourceRequest] DataSourceRequest request)
        {
            List<ReportsGridViewModel> reportsList = new List<ReportsGridViewModel>();
            var accessToken = await this.GetPowerBIAccessToken(powerBiSettings);
            var tokenCredentials = new TokenCredentials(accessToken, "Bearer");
            using (var client = new PowerBIClient(new Uri(powerBiSettings.ApiUrl), tokenCredentials))
            {
                var workspaceId = powerBiSettings.WorkspaceId;
                var reports = await client.Reports.GetReportsAsync(workspaceId);
                // An empty workspace skips the loop, so the grid receives an empty result rather
                // than an error.
                if (reports.Value.Any())
                {
                    foreach (var report in reports.Value)
                    {
                        ReportsGridViewModel reportItem = new ReportsGridViewModel
                        {
                            DatasetId = report.DatasetId,
                            EmbedUrl = report.EmbedUrl,
                            Id = report.Id,
                            ReportName = report.Name,
                            WebUrl = report.EmbedUrl,
                            WorkspaceId = workspaceId
                        };
                        reportsList.Add(reportItem);
                    }
                }
            }

            // Kendo applies the grid's paging, sorting and filtering from request to the in-memory
            // list, so all reports are fetched from Power BI on every grid call.
            var result = await reportsList.ToDataSourceResultAsync(request);
            return Json(result);
        }

        /// <summary>
        /// Gets the report detail.
        /// </summary>
        /// <param name="reportId">The report id.</param>
        /// <param name="workspaceId">The workspace id.</param>
        /// <param name="powerBiSettings">The power bi settings.</param>
        /// <returns>An ActionResult.</returns>
        [RequireAuthentication]
        public async Task<ActionResult> ReportDetail([Bind(Prefix = "id")] string reportId, string workspaceId, [FromServices] PowerBISettings powerBiSettings)
        {
            var model = new PowerBiEmbedConfigViewModel(ContextAccessor)
            {
                Username = powerBiSettings.UserName,
                AreaLabel = "Documentation",
                ControllerLabel = "Visualization",
                ActionLabel = "ReportDetail",
                DisplayingHelp = true,
                DisplayingUserProfileButton = true
            };
            // The workspace id from the request must equal the configured one, ignoring case, or
            // the action returns 404; e.g. a link for any other workspace is refused before any
            // token is requested.
            if (!string.Equals(workspaceId, powerBiSettings.WorkspaceId, StringComparison.OrdinalIgnoreCase))
            {
                return NotFound();
            }

            var accessToken = await this.GetPowerBIAccessToken(powerBiSettings);
            var tokenCredentials = new TokenCredentials(accessToken, "Bearer");
            using (var client = new PowerBIClient(new Uri(powerBiSettings.ApiUrl), tokenCredentials))
            {
                // From here on the configured workspace id is used, not the request value, which
                // the check above only compared.
                var configuredWorkspaceId = powerBiSettings.WorkspaceId;
                // reportId is bound from the request value named "id" through the Bind prefix.
                var report = await client.Reports.GetReportInGroupAsync(configuredWorkspaceId, reportId);
                var generateTokenRequestParameters = new GenerateTokenRequest("view");
                var tokenResponse = await client.Reports.GenerateTokenAsync(configuredWorkspaceId, report.Id, generateTokenRequestParameters);
                model.EmbedToken = tokenResponse;
                model.EmbedUrl = report.EmbedUrl;
                model.Id = report.Id;
                model.ReportName = report.Name;
            }


            return View(model);
        }

        /// <summary>
        /// Exchanges the configured user name, password and application credentials for an access
        /// token at AuthorityUrl using the OAuth 2.0 resource owner password grant, returning the
        /// raw access_token string.
        /// </summary>
        private async Task<string> GetPowerBIAccessToken(PowerBISettings powerBISettings)
        {
            using (HttpClient client = new HttpClient())
            {
                var form = new Dictionary<string, string>();
                // The form fields follow the OAuth password grant: resource names the API the
                // token is for, and the openid scope is added.
                form["grant_type"] = "password";
                form["resource"] = powerBISettings.ResourceUrl;
                form["username"] = powerBISettings.UserName;
                form["password"] = powerBISettings.Password;
                form["client_id"] = powerBISettings.ApplicationId;
                form["client_secret"] = powerBISettings.ApplicationSecret;
                form["scope"] = "openid";
                client.DefaultRequestHeaders.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
                using (var formContent = new FormUrlEncodedContent(form))
                {
                    using (var response = await client.PostAsync(powerBISettings.AuthorityUrl, formContent))
                    {
                        // The body is parsed as JSON whatever the HTTP status; a non-JSON body
                        // makes JObject.Parse throw.
                        string content = await response.Content.ReadAsStringAsync();
                        var jobject = JObject.Parse(content);
                        var error = jobject.SelectToken("error");
                        // A failure is recognized by an "error" member in the response body, which
                        // is rethrown as a plain Exception carrying its text, e.g. an OAuth error
                        // code such as invalid_grant.
                        if (error != null)
                        { 
                            throw new Exception(error.Value<string>());  
                        }
    
                        return jobject.SelectToken("access_token").Value<string>();
                    }
                }
            }
        }
    }
}
