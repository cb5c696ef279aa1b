/*
 * Runs the Documentation area's report list against a local Node script under stubs, started as a
 * child process over a temporary JSON file of workspaces and reports, with no shared back end. The
 * script prints its address on its first output line, and the test turns that address into
 * PowerBISettings. Only the configured workspace's two reports are expected back. The process is
 * killed and the file deleted in a finally block, whatever the assertions do.
 */
using System.Diagnostics;
using CalreVik.Front.UI.Areas.Documentation.Controllers;
using CalreVik.Front.UI.Areas.Documentation.Models;
using Kendo.Mvc.UI;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using Xunit;

namespace CalreVik.Tests.FrontUI.Documentation
{
    /// <summary>
    /// Documentation > Visualization against the stand-in of the Power BI service (stubs/PowerBIService), started on a
    /// free port (port 0, the one it names on its first line) over a file of reports.
    /// </summary>
    public class VisualizationControllerTests
    {
        [Fact]
        public async Task The_report_list_holds_the_reports_of_the_configured_workspace()
        {
            // Walks up from the test output folder to the first ancestor that holds the script's
            // folder.
            var root = new DirectoryInfo(AppContext.BaseDirectory);
            while (!Directory.Exists(Path.Combine(root.FullName, "stubs", "PowerBIService")))
                root = root.Parent;
            string workspace = Guid.NewGuid().ToString(), sales = Guid.NewGuid().ToString(), churn = Guid.NewGuid().ToString();
            var file = Path.GetTempFileName();
            // There are two workspaces; the second holds one report that must not appear, which
            // shows the list is limited to WorkspaceId.
            File.WriteAllText(file, JsonConvert.SerializeObject(new
            {
                workspaces = new object[]
                {
                    new { id = workspace, reports = new[] { new { id = sales, name = "Sales", datasetId = "ds-1" }, new { id = churn, name = "Churn", datasetId = "ds-2" } } },
                    new { id = Guid.NewGuid().ToString(), reports = new[] { new { id = Guid.NewGuid().ToString(), name = "Other", datasetId = "ds-3" } } }
                }
            }));
            // Port 0 lets the script take a free port. The credentials given here are the ones the
            // settings below send.
            using var service = Process.Start(new ProcessStartInfo("node", new[]
            {
                Path.Combine(root.FullName, "stubs", "PowerBIService", "powerbi-service.js"), "--port", "0", "--file", file,
                "--username", "bi.user", "--password", "Secret-1", "--client-id", "app", "--client-secret", "secret"
            }) { RedirectStandardOutput = true });
            try
            {
                // The last space-separated word of the first line is the base address, and the
                // token and embed paths are appended to it directly.
                var url = (await service.StandardOutput.ReadLineAsync()).Split(' ').Last();
                var settings = new PowerBISettings
                {
                    ApiUrl = url, AuthorityUrl = url + "oauth2/token", UserName = "bi.user",
                    Password = "Secret-1", ApplicationId = "app", ApplicationSecret = "secret", WorkspaceId = workspace
                };

                var json = Assert.IsType<JsonResult>(await new VisualizationController().GetReportsList(settings, new DataSourceRequest { Page = 1, PageSize = 20 }));

                // Ordered by name, so index 0 is Churn and index 1 is Sales, which the embed URL
                // check relies on.
                var rows = Assert.IsType<DataSourceResult>(json.Value).Data.Cast<ReportsGridViewModel>().OrderBy(r => r.ReportName).ToList();
                Assert.Equal(new[] { "Churn", "Sales" }, rows.Select(r => r.ReportName));
                Assert.Equal(new[] { churn, sales }, rows.Select(r => r.Id));
                Assert.Equal(new[] { "ds-2", "ds-1" }, rows.Select(r => r.DatasetId));
                Assert.All(rows, r => Assert.Equal(workspace, r.WorkspaceId));
                Assert.Equal($"{url}reportEmbed?reportId={sales}&groupId={workspace}", rows[1].EmbedUrl);
            }
            finally
            {
                service.Kill();
                File.Delete(file);
            }
        }
    }
}
