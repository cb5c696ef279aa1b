/*
 * Checks the dashboard's statistics, graph and live widgets and the statistics grid of the
 * Informations type on the shared seeded database, as the seeded admin. Expected counts are taken
 * from the metadata instance service itself, so the tests hold for whatever the seed contains, as
 * long as it has some Informations. Empty domain lists are checked at the controller, which
 * answers zero or nothing, and also directly at the statistics routine, which still returns its
 * column layout.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Autofac;
using CalreVik.BLL.Core.Entities.DynamicGrid;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Front.UI.Areas.Dashboard.Controllers;
using CalreVik.Front.UI.Areas.Dashboard.Models;
using CalreVik.Front.UI.Controllers;
using CalreVik.Tests.Database;
using CalreVik.Tests.FrontUI.Administration;
using Microsoft.AspNetCore.Mvc;
using Xunit;

namespace CalreVik.Tests.FrontUI.Dashboard
{
    /// <summary>
    /// The dashboard's widgets and the statistics grid of the seeded admin, on the shared seeded database.
    /// </summary>
    [Collection("BackEnd")]
    public class DashboardControllerTests
    {
        private readonly BackEndFixture _backEnd;

        public DashboardControllerTests(BackEndFixture backEnd)
        {
            _backEnd = backEnd;
        }

        /// <summary>
        /// Ids of every domain, so the domain filter leaves out no instance of a type.
        /// </summary>
        private List<long> AllDomainIds() =>
            _backEnd.Container.Resolve<IDomainService>().GetAll().Select(d => d.Id.Value).ToList();

        [Fact]
        public void The_statistics_widget_counts_the_informations_of_the_given_domains()
        {
            var container = _backEnd.Container;
            var domainIds = AllDomainIds();
            var informationType = container.Resolve<IMetadataTypeService>().GetByName("Informations");
            var controller = AdministrationRequest.NewController<DashboardController>(_backEnd);

            var result = Assert.IsType<PartialViewResult>(controller.LoadStatistics(domainIds));

            Assert.Equal("~/Areas/Dashboard/Views/_MetadataInstanceStatistics.cshtml", result.ViewName);
            var model = Assert.IsType<DashboardStatisticsViewModel>(result.Model);
            Assert.True(model.UserHasRights);
            Assert.Equal(informationType.Id, model.MetadataTypeId);
            // Every domain is given: every live instance of the type counts.
            var expected = container.Resolve<IMetadataInstanceService>().GetAllForMetadataType(informationType.Id.Value).Count;
            // Guards against an empty seed, where zero would equal zero and prove nothing.
            Assert.NotEqual(0, expected);
            Assert.Equal(expected, model.NumberOfMetadataInstances);
            // Spaces are removed before comparing, so a label grouped as 1 234 still matches a
            // count of 1234.
            Assert.Equal(expected.ToString(), model.NumberOfMetadataInstancesLabel.Replace(" ", ""));
        }

        [Fact]
        public void Without_a_domain_the_statistics_widget_shows_zero()
        {
            var controller = AdministrationRequest.NewController<DashboardController>(_backEnd);

            var model = Assert.IsType<DashboardStatisticsViewModel>(Assert.IsType<PartialViewResult>(controller.LoadStatistics(new List<long>())).Model);

            Assert.Equal(0, model.NumberOfMetadataInstances);
            // With no domain the label is exactly "0", with nothing to strip.
            Assert.Equal("0", model.NumberOfMetadataInstancesLabel);
        }

        [Fact]
        public void Without_a_domain_the_graph_and_live_widgets_render_nothing()
        {
            var controller = AdministrationRequest.NewController<DashboardController>(_backEnd);

            // Both widgets answer EmptyResult rather than a partial view when the domain list is
            // empty.
            Assert.IsType<EmptyResult>(controller.LoadStatisticsGraph(new List<long>()));
            Assert.IsType<EmptyResult>(controller.LoadLiveMetadataInstance(new List<long>()));
        }

        [Fact]
        public async System.Threading.Tasks.Task The_live_widget_lists_the_latest_informations_of_the_given_domains()
        {
            // This helper also hands back the request's HttpContext, which the rendering below
            // needs.
            var controller = CalreVik.Tests.FrontUI.Views.SearchResultViewsTests.NewController<DashboardController>(_backEnd, out var httpContext, out _);
            var informationType = _backEnd.Container.Resolve<IMetadataTypeService>().GetByName("Informations");

            // The routine sorts on LastActionTime_Calculated, which the list table does not hold.
            var result = Assert.IsType<PartialViewResult>(controller.LoadLiveMetadataInstance(AllDomainIds()));

            var rows = Assert.IsType<DashboardLiveMetadataInstancesViewModel>(result.Model).DashboardCreatedAndUpdatedMetadataInstancesViewModels;
            var informations = _backEnd.Container.Resolve<IMetadataInstanceService>().GetAllForMetadataType(informationType.Id.Value).Count;
            // The widget shows at most 13 rows: with 20 Informations it lists 13, and with 5 it
            // lists all 5.
            Assert.Equal(System.Math.Min(13, informations), rows.Count);
            // Rows must already be newest first. OrderByDescending is stable, so rows with equal
            // ActionTime keep their order and do not fail the check.
            Assert.Equal(rows.OrderByDescending(row => row.ActionTime).Select(row => row.Id), rows.Select(row => row.Id));
            // Renders the partial as a fragment rather than a main page, so that the markup of
            // each row can be checked.
            var html = await CalreVik.Tests.FrontUI.Views.ViewRenderingTests.Render(httpContext, "Dashboard", "Dashboard", result.ViewName, result.Model, isMainPage: false);
            // The URL and the label are both encoded with HtmlEncoder.Default, the encoder Razor
            // output uses by default, so characters such as & appear in the expected text as they
            // do in the output.
            Assert.All(rows, row => Assert.Contains($"<a href=\"{System.Text.Encodings.Web.HtmlEncoder.Default.Encode(row.RedirectUrl)}\">{System.Text.Encodings.Web.HtmlEncoder.Default.Encode(row.MainLabel)}</a>", html));
        }

        [Fact]
        public void The_statistics_grid_lists_the_informations_through_the_statistics_routine()
        {
            var container = _backEnd.Container;
            var informationType = container.Resolve<IMetadataTypeService>().GetByName("Informations");
            var controller = AdministrationRequest.NewController<DashboardStatisticsController>(_backEnd);

            var json = Assert.IsType<JsonResult>(controller.GetMetadataInstancesList(informationType.Id.Value));

            // The grid's JSON is an object with data and total members, read by reflection; total
            // must be boxed as a long for the cast to succeed.
            var data = (IEnumerable<object>)json.Value.GetType().GetProperty("data").GetValue(json.Value);
            var total = (long)json.Value.GetType().GetProperty("total").GetValue(json.Value);
            var ids = data.Cast<CalreVik.Front.UI.Areas.AdvancedModule.Models.MetadataInstanceListGridServerViewModel>().Select(r => r.Id).ToList();
            var typeInstanceIds = container.Resolve<IMetadataInstanceService>().GetAllForMetadataType(informationType.Id.Value).Select(m => m.Id).ToList();
            Assert.NotEmpty(ids);
            // The total equals the number of rows returned, so the whole list comes in one answer
            // here, sorted by ascending id, and every id belongs to the type.
            Assert.Equal(ids.Count, total);
            Assert.Equal(ids.OrderBy(id => id), ids);
            Assert.All(ids, id => Assert.Contains(id, typeInstanceIds));
        }

        [Fact]
        public void The_statistics_routine_keeps_only_the_instances_of_the_given_domains()
        {
            var container = _backEnd.Container;
            var informationType = container.Resolve<IMetadataTypeService>().GetByName("Informations");
            var parameters = new MetadataInstanceListForStatisticsParameters(container.Resolve<IDomainService>(), container.Resolve<ILanguageService>())
            {
                MetadataTypeId = informationType.Id.Value,
                LanguageId = container.Resolve<ILanguageService>().GetAll().First().Id.Value,
                DomainIds = new List<long>(),
            };

            // The empty domain list goes straight to the service, with no controller in between.
            var result = container.Resolve<IMetadataInstanceService>().GetMetadataListForStatistics(parameters);

            Assert.Empty(result.Results);
            Assert.Equal(0, result.NumberOfResults);
            // Even with no rows, the result keeps its columns, MetadataId among them.
            Assert.Contains(result.Columns.Cast<DataColumn>(), c => c.ColumnName == "MetadataId");
        }
    }
}
