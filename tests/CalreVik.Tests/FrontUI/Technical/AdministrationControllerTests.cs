/*
 * Tests the technical area's administration and data maintenance controllers against the shared
 * back end. Each test builds its controller from the fixture and takes the ViewResult it returns.
 * The runtime information tests check the model's startup database and the blank lines the
 * rendered page draws. The data maintenance test renders the page after a composite-key update and
 * looks for the end notification in the HTML.
 */
using System.Threading.Tasks;
using Autofac;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Front.UI.Areas.Technical.Controllers.ApplicationManagement;
using CalreVik.Front.UI.Areas.Technical.Models;
using CalreVik.Front.UI.Areas.Technical.Models.DataMaintenance;
using CalreVik.Front.UI.Models.Shared.Messages;
using CalreVik.Tests.Database;
using CalreVik.Tests.FrontUI.Administration;
using CalreVik.Tests.FrontUI.Views;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.DependencyInjection;
using Npgsql;
using Xunit;

namespace CalreVik.Tests.FrontUI.Technical
{
    /// <summary>
    /// The constructor takes the BackEnd collection's fixture, so these tests share its database
    /// and container and don't run in parallel with other tests of that collection.
    /// </summary>
    [Collection("BackEnd")]
    public class AdministrationControllerTests
    {
        private readonly BackEndFixture _backEnd;

        public AdministrationControllerTests(BackEndFixture backEnd)
        {
            _backEnd = backEnd;
        }

        [Fact]
        public void The_runtime_infos_name_the_database_of_the_postgresql_connection_string()
        {
            var view = Assert.IsType<ViewResult>(AdministrationRequest.NewController<AdministrationController>(_backEnd).RuntimeInfos());

            // The expected name is parsed from the fixture's own connection string with Npgsql's
            // builder, so the test follows whatever database the fixture points at.
            Assert.Equal(new NpgsqlConnectionStringBuilder(_backEnd.Database.ConnectionString).Database,
                Assert.IsType<RuntimeInfosViewModel>(view.Model).Informations["Startup database"]);
        }

        [Fact]
        public async Task A_second_empty_line_of_the_runtime_infos_renders_as_a_blank_line_too()
        {
            var model = Assert.IsType<RuntimeInfosViewModel>(Assert.IsType<ViewResult>(AdministrationRequest.NewController<AdministrationController>(_backEnd).RuntimeInfos()).Model);

            // After this call the model holds two empty lines: the one the controller put in and
            // this added one. The page must draw each of them as its own blank line.
            model.AddEmptyLine();

            var html = await ViewRenderingTests.Render(ViewRenderingTests.SignedInAdminHttpContext(_backEnd, out _), "Technical", "Administration", "RuntimeInfos", model);
            // Counts the "<br />" tags that start a line after exactly 16 spaces of indentation,
            // the depth at which the view writes an empty line. A <br /> at any other indentation
            // is not counted.
            Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(html, "\n {16}<br />").Count);
        }

        [Fact]
        public async Task The_data_maintenance_page_tells_that_the_update_of_the_composite_keys_ended()
        {
            // The callback adds MessageModelFactory to this context's container, and the
            // controller is then created from the same request services.
            var httpContext = ViewRenderingTests.SignedInAdminHttpContext(_backEnd, out _, builder => builder.RegisterType<MessageModelFactory>());
            var controller = ActivatorUtilities.CreateInstance<DataMaintenanceController>(httpContext.RequestServices);
            controller.ControllerContext = new ControllerContext { HttpContext = httpContext, RouteData = new RouteData() };

            // An empty statistics model is enough for the update action to run and answer its
            // view.
            var result = Assert.IsType<ViewResult>(controller.UpdateCompositeKeysMetadata(new CompositeKeyStatisticsViewModel()));

            // The technical layout shows the notification the update registered.
            var html = await ViewRenderingTests.Render(httpContext, "Technical", "DataMaintenance", result.ViewName, result.Model);
            // The expected text comes from the translation provider rather than being written
            // here, so it follows the seeded label.
            var ended = _backEnd.Container.Resolve<IUITranslationProvider>().GetLabel("UITechnicalDataMaintenance", "endMetadataCompositeKeyComputation");
            Assert.Contains("loadNotification(listNotification)", html);
            Assert.Contains(ended, html);
        }
    }
}
