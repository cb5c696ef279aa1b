using System.Linq;
using System.Text.Encodings.Web;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Autofac;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Front.BLL.Enums;
using CalreVik.Front.UI.Controllers;
using CalreVik.Front.UI.Models.Result;
using CalreVik.Tests.Database;
using CalreVik.Tests.FrontUI.Administration;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace CalreVik.Tests.FrontUI.Views
{
    /// <summary>
    /// The partial views of the search results: the tabs of a full-text search, and the list view of one tab.
    /// </summary>
    [Collection("BackEnd")]
    public class SearchResultViewsTests
    {
        private readonly BackEndFixture _backEnd;

        public SearchResultViewsTests(BackEndFixture backEnd)
        {
            _backEnd = backEnd;
        }

        private FullTextSearchController NewController(out HttpContext httpContext, out SimpleNavigationContextManager navigation)
        {
            httpContext = ViewRenderingTests.SignedInAdminHttpContext(_backEnd, out navigation,
                builder => builder.RegisterInstance(AdministrationRequest.UrlHelper()).As<IUrlHelper>());
            var controller = ActivatorUtilities.CreateInstance<FullTextSearchController>(httpContext.RequestServices);
            controller.ControllerContext = new ControllerContext { HttpContext = httpContext, RouteData = new RouteData() };
            return controller;
        }

        [Fact]
        public async Task A_full_text_search_of_a_seeded_label_renders_a_tab_per_group_and_the_result_count()
        {
            var controller = NewController(out var httpContext, out var navigation);
            var metadataInstances = _backEnd.Container.Resolve<IMetadataInstanceService>();
            // A seeded example metadata (an end of a seeded association) of the admin's domain.
            var metadata = _backEnd.Container.Resolve<CalreVik.BLL.Core.Services.Abstractions.Associations.IAssociationInstanceService>().GetAll()
                .Where(a => !a.IsDeleted)
                .SelectMany(a => a.InstanceElements)
                .Select(e => metadataInstances.GetById(e.MetadataId.Value, true))
                .First(m => m != null && !m.IsDeleted && m.GetDomainId() == navigation.ActiveDomain.Id && !string.IsNullOrEmpty(m.GetMainLabel()));

            var result = Assert.IsType<PartialViewResult>(controller.MetadataSearchResults(metadata.GetMainLabel(), false));

            var model = Assert.IsType<ElementResultViewModel>(result.Model);
            Assert.Contains(model.MetadataInstances, r => r.MetadataId == metadata.Id);
            var html = await ViewRenderingTests.Render(httpContext, null, "FullTextSearch", result.ViewName, model, isMainPage: false);
            Assert.Equal(model.GroupsOfMetadatas.Count, Regex.Matches(html, "<li data-header=").Count);
            Assert.All(model.GroupsOfMetadatas, header => Assert.Contains(">" + HtmlEncoder.Default.Encode(header) + "</li>", html));
            Assert.All(Enumerable.Range(0, model.GroupsOfMetadatas.Count), index => Assert.Contains($"id=\"results_{index}\"", html));
            var count = _backEnd.Container.Resolve<IUITranslationProvider>().GetLabelFormat("MetadataSearch", "resultText", model.TotalResultDisplayedCount.ToString());
            Assert.Contains(">" + HtmlEncoder.Default.Encode(count) + "</p>", html);
        }

        [Fact]
        public async Task Loading_a_tab_renders_its_list_view()
        {
            var controller = NewController(out var httpContext, out _);
            var tab = new ElementResultTabItemViewModel
            {
                Header = "Tables", IndexHeader = 2, MenuKey = "menu", GroupByFilterEnumId = 1,
                EndLessScrollingControllerEnum = EndLessScrollingControllerListViewEnum.FullTextSearch
            };

            var result = Assert.IsType<PartialViewResult>(controller.LoadContentForTab(tab));

            var html = await ViewRenderingTests.Render(httpContext, null, "FullTextSearch", result.ViewName, result.Model, isMainPage: false);
            Assert.Contains("id=\"listView_2\"", html);
            Assert.Contains("IndexHeader: 2,", html);
        }
    }
}
