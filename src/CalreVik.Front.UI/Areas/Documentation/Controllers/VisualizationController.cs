/*
 * Embeds Power BI reports in the Documentation area. Each report action first gets an access token
 * from GetPowerBIAccessToken and wraps it as bearer credentials for a PowerBIClient. The client
 * then reads the report from the workspace and asks for a view-only embed token. The token, embed
 * URL and report id are copied into a view model for the page. GetReportsList instead turns every
 * report in the configured workspace into a grid row. All endpoints, ids and credentials come from
 * the PowerBISettings injected into each action, and each call gets its own token and client.
 */
using CalreVik.Contracts.Constants.Licences;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.MVC.Models;
using CalreVik.Front.BLL.MVC.RightManagement;
using Microsoft.AspNetCore.Mvc;
using Microsoft.PowerBI.Api;
using Microsoft.PowerBI.Api.Models;
using Microsoft.Rest;
using CalreVik.Front.UI.Areas.Documentation.Models;
using Newtonsoft.Json.Linq;
using Kendo.Mvc.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Kendo.Mvc.UI;

namespace CalreVik.Front.UI.Areas.Documentation.Controllers
{
    /// <summary>
    /// The area, licence module and feature requirement apply to every action of the controller
    /// together.
    /// </summary>
    [Area("Documentation")]
    [LicenceRequirement(LicenceModuleCode.MetadataProcess)]
    [FeatureRequirement("Documentation_Visualization")]
    public class VisualizationController : CalreVikControllerBase
    {
        #region Constructors

        public VisualizationController()
        {
        }

        #endregion

        #region Public Methods

        [RequireAuthentication]
        public IActionResult Index()
        {
            // The index page only carries page labels and tracking flags, and makes no Power BI
            // call.
            CalreVikViewModelBase model = new CalreVikViewModelBase(ContextAccessor)
            {
                AreaLabel = "Documentation",
                ControllerLabel = "Visualization",
                ActionLabel = "Index",
                DisplayingHelp = true,
                DisplayingUserProfileButton = true,
                ActiveActionTracking = true,
                ActionTrackingContext = "Documentation",
            };

            return View(model);
        }

        /// <summary>
        /// Renders the report whose workspace and report id are fixed in the settings, unlike
        /// ReportDetail, which takes both from the request.
        /// </summary>
        [RequireAuthentication]
        public async Task<IActionResult> Report([FromServices] PowerBISettings powerBISettings)
        {
            var result = new PowerBiEmbedConfigViewModel(ContextAccessor)
            {
                Username = powerBISettings.UserName
            };

            // A new token is fetched on every request, and an error from the authority is thrown
            // here before any Power BI client is created.
            var accessToken = await GetPowerBIAccessToken(powerBISettings);
            var tokenCredentials = new TokenCredentials(accessToken, "Bearer");

            using (var client = new PowerBIClient(new Uri(powerBISettings.ApiUrl), tokenCredentials))
            {
                // Guid.Parse throws if the configured id is not a valid GUID, so a bad setting
                // fails the page before any report is read.
                var workspaceId = Guid.Parse(powerBISettings.WorkspaceId);
                var reportId = Guid.Parse(powerBISettings.ReportId);

                var report = await client.Reports.GetReportInGroupAsync(workspaceId, reportId);
                var reports = await client.Reports.GetReportsAsync(workspaceId);

                // The "view" access level limits the embed token to displaying the report.
                var generateTokenRequestParameters = new GenerateTokenRequest(accessLevel: "view");
                var embedToken = await client.Reports.GenerateTokenAsync(workspaceId, reportId, generateTokenRequestParameters);

                result.EmbedToken = embedToken;
                result.EmbedUrl = report.EmbedUrl;
                result.Id = report.Id.ToString();
            }

            return View(result);
        }

        [RequireAuthentication]
        public async Task<IActionResult> GetReportsList([FromServices] PowerBISettings powerBiSettings, [DataSourceRequest] DataSourceRequest request)
        {
            // If the workspace has no reports, the loop is skipped and the grid gets an empty
            // result instead of an error.
            List<ReportsGridViewModel> reportsList = new List<ReportsGridViewModel>();
            Reports response;
            var accessToken = await GetPowerBIAccessToken(powerBiSettings);
            var tokenCredentials = new TokenCredentials(accessToken, "Bearer");
            using (var client = new PowerBIClient(new Uri(powerBiSettings.ApiUrl), tokenCredentials))
            {
                var workspaceId = Guid.Parse(powerBiSettings.WorkspaceId);
                response = await client.Reports.GetReportsAsync(workspaceId);
                if (response.Value.Any())
                {
                    foreach (var item in response.Value)
                    {
                        var reportsGridItem = new ReportsGridViewModel()
                        {
                            DatasetId = item.DatasetId,
                            EmbedUrl = item.EmbedUrl,
                            Id = item.Id.ToString(),
                            ReportName = item.Name,
                            WebUrl = item.EmbedUrl,
                            WorkspaceId = workspaceId.ToString(),
                        };
                        reportsList.Add(reportsGridItem);
                    }
                }
            }
            // The whole workspace list is built first, then the grid's paging, sorting and
            // filtering are applied to it in memory.
            return Json(await reportsList.ToDataSourceResultAsync(request));
        }

        [RequireAuthentication]
        public async Task<ActionResult> ReportDetail(string reportId, string workspaceId, [FromServices] PowerBISettings powerBiSettings)
        {
            // The page labels here are set on the same model that will carry the embed data.
            PowerBiEmbedConfigViewModel model = new PowerBiEmbedConfigViewModel(ContextAccessor)
            {
                Username = powerBiSettings.UserName,
                AreaLabel = "Documentation",
                ControllerLabel = "Visualization",
                ActionLabel = "ReportDetail",
                DisplayingHelp = true,
                DisplayingUserProfileButton = true,
            };

            string accessToken = await GetPowerBIAccessToken(powerBiSettings);

            TokenCredentials tokenCredentials = new TokenCredentials(accessToken, "Bearer");
            // Both ids come from the request, so a missing or malformed value throws here before
            // any Power BI call.
            var workspaceIdGuid = Guid.Parse(workspaceId);
            var reportIdGuid = Guid.Parse(reportId);
            // The ISO name of the default language is sent to the view along with the embed data.
            var language = LanguageService.GetDefaultLanguage();
            using (PowerBIClient client = new PowerBIClient(new Uri(powerBiSettings.ApiUrl), tokenCredentials))
            {
                var report = await client.Reports.GetReportInGroupAsync(workspaceIdGuid, reportIdGuid);

                var generateTokenRequestParameters = new GenerateTokenRequest(accessLevel: "view");
                var embedToken = await client.Reports.GenerateTokenAsync(workspaceIdGuid, reportIdGuid, generateTokenRequestParameters);

                model.EmbedToken = embedToken;
                model.EmbedUrl = report.EmbedUrl;
                model.Id = report.Id.ToString();
                model.ReportName = report.Name;
                model.Language = language.ISOName;
            }

            return View(model);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Posts a password-grant form built from the settings to the authority URL, then reads the
        /// JSON reply for either an error or an access token.
        /// </summary>
        private async Task<string> GetPowerBIAccessToken(PowerBISettings powerBISettings)
        {
            using (var client = new System.Net.Http.HttpClient())
            {
                var form = new Dictionary<string, string>();
                form["grant_type"] = "password";
                form["resource"] = powerBISettings.ResourceUrl;
                form["username"] = powerBISettings.UserName;
                form["password"] = powerBISettings.Password;
                form["client_id"] = powerBISettings.ApplicationId;
                form["client_secret"] = powerBISettings.ApplicationSecret;
                form["scope"] = "openid";

                client.DefaultRequestHeaders.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");

                // The form content and the response are both disposed when the token has been read
                // or the error thrown.
                using (var formContent = new System.Net.Http.FormUrlEncodedContent(form))
                using (System.Net.Http.HttpResponseMessage response = await client.PostAsync(powerBISettings.AuthorityUrl, formContent))
                {
                    string content = await response.Content.ReadAsStringAsync();
                    // The body is parsed as JSON whatever the HTTP status code, so an error reply
                    // is recognised by its content and not by the status.
                    JObject jobject = JObject.Parse(content);
                    JToken jtokenError = jobject.SelectToken("error");
                    // When the reply has an error field, its value becomes the message of the
                    // thrown exception. Otherwise the access_token value is returned.
                    if (jtokenError != null)
                    {
                        throw new Exception(jtokenError.Value<string>());
                    }
                    else
                    {
                        return jobject.SelectToken("access_token").Value<string>();
                    }
                }
            }
        }

        #endregion
    }
}
