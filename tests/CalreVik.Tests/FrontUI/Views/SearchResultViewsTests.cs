/*
 * Checks the search controllers (full-text, advanced, simple search and the search bar's action)
 * against the seeded back end, and renders their views to HTML to check the markup. Each test gets
 * its controller from NewController, which builds a signed-in request through ViewRenderingTests
 * and adds an IUrlHelper, the UriGenerator and an endpoint data source built from AppRoutes, so
 * the views and actions can generate links. Several tests cut a JavaScript function out of the
 * rendered page, run it under node with stubbed helpers, and compare what it prints. AppRoutes is
 * the smallest IEndpointRouteBuilder that MapControllerRoute accepts, collecting the data sources
 * the mapping adds.
 */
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
using CalreVik.Front.UI.Controllers.Search;
using CalreVik.Front.UI.Models.Result;
using CalreVik.Front.UI.Models.Search;
using CalreVik.Tests.Database;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Abstractions;
using Microsoft.AspNetCore.Mvc.ActionConstraints;
using Microsoft.AspNetCore.Mvc.Controllers;
using Microsoft.AspNetCore.Mvc.Infrastructure;
using Microsoft.AspNetCore.Mvc.Routing;
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace CalreVik.Tests.FrontUI.Views
{
    /// <summary>
    /// The search pages and the partial views of their results: the simple search's results page, the tabs of a
    /// full-text search and the list view of one tab; the search bar's action and the full-text suggestions.
    /// </summary>
    [Collection("BackEnd")]
    public class SearchResultViewsTests
    {
        /// <summary>
        /// xUnit hands every class of the BackEnd collection the same fixture, so its Container and
        /// seeded data are shared and a test that changed them would affect the others.
        /// </summary>
        private readonly BackEndFixture _backEnd;

        public SearchResultViewsTests(BackEndFixture backEnd)
        {
            _backEnd = backEnd;
        }

        /// <summary>
        /// Shorthand over the static overload for this class's fixture; the static one is internal
        /// so other test classes can build controllers the same way.
        /// </summary>
        private T NewController<T>(out HttpContext httpContext, out SimpleNavigationContextManager navigation) where T : Controller =>
            NewController<T>(_backEnd, out httpContext, out navigation);

        // A controller of a request of the signed-in seeded admin, as MVC makes it, with the web app's routes (Startup)
        // so that links to its actions are generated.
        internal static T NewController<T>(BackEndFixture backEnd, out HttpContext httpContext, out SimpleNavigationContextManager navigation) where T : Controller
        {
            httpContext = ViewRenderingTests.SignedInAdminHttpContext(backEnd, out navigation,
                builder =>
                {
                    // No SingleInstance here, so each resolution builds a helper over the
                    // HttpContext current at that moment, with empty route data and a bare action
                    // descriptor.
                    builder.Register(c => c.Resolve<IUrlHelperFactory>().GetUrlHelper(new ActionContext(c.Resolve<IHttpContextAccessor>().HttpContext, new RouteData(), new ActionDescriptor()))).As<IUrlHelper>();
                    // Registered by its concrete type so the container builds it with its
                    // constructor dependencies.
                    builder.RegisterType<CalreVik.Front.BLL.MVC.Navigation.UriGenerator>();
                    // Built once per container; the two conventional routes are mapped in this
                    // order, areas first, and the data sources MapControllerRoute added to
                    // AppRoutes are merged into the one EndpointDataSource that link generation
                    // reads.
                    builder.Register(c =>
                    {
                        var routes = new AppRoutes(c.Resolve<System.IServiceProvider>());
                        routes.MapControllerRoute("areas", "{area:exists}/{controller=Home}/{action=Index}/{id?}");
                        routes.MapControllerRoute("default", "{controller=Home}/{action=Index}/{id?}");
                        return new CompositeEndpointDataSource(routes.DataSources);
                    }).As<EndpointDataSource>().SingleInstance();
                });
            // The controller is not registered in the container; ActivatorUtilities fills its
            // constructor from the request's services, as MVC's activator does.
            var controller = ActivatorUtilities.CreateInstance<T>(httpContext.RequestServices);
            // Without this context the controller's HttpContext, User and Url would not see the
            // signed-in request built above.
            controller.ControllerContext = new ControllerContext { HttpContext = httpContext, RouteData = new RouteData() };
            return controller;
        }

        [Fact]
        public async Task A_full_text_search_of_a_seeded_label_renders_a_tab_per_group_and_the_result_count()
        {
            // The navigation out value gives the admin's active domain, used to pick the metadata
            // below.
            var controller = NewController<FullTextSearchController>(out var httpContext, out var navigation);
            var metadataInstances = _backEnd.Container.Resolve<IMetadataInstanceService>();
            // A seeded example metadata (an end of a seeded association) of the admin's domain.
            var metadata = _backEnd.Container.Resolve<CalreVik.BLL.Core.Services.Abstractions.Associations.IAssociationInstanceService>().GetAll()
                .Where(a => !a.IsDeleted)
                .SelectMany(a => a.InstanceElements)
                .Select(e => metadataInstances.GetById(e.MetadataId.Value, true))
                .First(m => m != null && !m.IsDeleted && m.GetDomainId() == navigation.ActiveDomain.Id && !string.IsNullOrEmpty(m.GetMainLabel()));

            // The search text is the metadata's own main label, so that metadata must appear among
            // the results.
            var result = Assert.IsType<PartialViewResult>(controller.MetadataSearchResults(metadata.GetMainLabel(), false));

            var model = Assert.IsType<ElementResultViewModel>(result.Model);
            Assert.Contains(model.MetadataInstances, r => r.MetadataId == metadata.Id);
            var html = await ViewRenderingTests.Render(httpContext, null, "FullTextSearch", result.ViewName, model, isMainPage: false);
            // Exactly one tab header per group: with three groups the page must hold three such
            // list items.
            Assert.Equal(model.GroupsOfMetadatas.Count, Regex.Matches(html, "<li data-header=").Count);
            // Razor HTML-encodes the headers, so each is encoded the same way before being looked
            // for between the item's tags.
            Assert.All(model.GroupsOfMetadatas, header => Assert.Contains(">" + HtmlEncoder.Default.Encode(header) + "</li>", html));
            // Tab bodies are numbered from zero: three groups give results_0, results_1 and
            // results_2.
            Assert.All(Enumerable.Range(0, model.GroupsOfMetadatas.Count), index => Assert.Contains($"id=\"results_{index}\"", html));
            // The expected count line is the translated resultText format filled with the
            // displayed count, encoded as the view writes it.
            var count = _backEnd.Container.Resolve<IUITranslationProvider>().GetLabelFormat("MetadataSearch", "resultText", model.TotalResultDisplayedCount.ToString());
            Assert.Contains(">" + HtmlEncoder.Default.Encode(count) + "</p>", html);
        }

        [Fact]
        public async Task Loading_a_tab_renders_its_list_view()
        {
            var controller = NewController<FullTextSearchController>(out var httpContext, out _);
            // IndexHeader 2 is the value the list view must carry into both its element id and its
            // inline script settings.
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
    

        [Fact]
        public async Task The_results_filters_keep_a_domain_label_with_a_space_whole_in_its_check_box_name()
        {
            // Only the signed-in request is needed to render the view; the controller itself is
            // not used.
            NewController<FullTextSearchController>(out var httpContext, out _);
            var model = new ElementResultViewModel();
            // Domain 7 with a label that holds a space, the case where an unquoted attribute would
            // be cut at the space.
            model.DomainFilter.Add(new CalreVik.Front.UI.Models.Search.FullText.ItemFilterFullTextSearchViewModel(7, "Data Lake"));

            var html = await ViewRenderingTests.Render(httpContext, null, "FullTextSearch", "~/Views/Result/_FilterResultView.cshtml", model, isMainPage: false);

            // The name attribute must hold the whole quoted label, right after the id built from
            // the domain's id.
            Assert.Contains("id=\"cb_Domain_7\" name=\"Data Lake\"", html);
        }

        [Fact]
        public async Task The_field_list_of_an_advanced_search_filter_reads_its_fields_with_no_filter_typed()
        {
            var controller = NewController<AdvancedSearchController>(out var httpContext, out _);

            var html = await ViewRenderingTests.Render(httpContext, null, "AdvancedSearch", "~/Views/AdvancedSearch/_AdvancedSearchFieldsFilter.cshtml", null, isMainPage: false);

            // The field list's read, before a type is chosen or a text typed, hands its Data function no filter.
            var start = html.IndexOf("function GetParamsForField(val)", System.StringComparison.Ordinal);
            // The slice runs from GetParamsForField up to the next function, so it depends on that
            // order in the view; if the first name is missing, IndexOf gives -1 and Substring
            // throws.
            var function = html.Substring(start, html.IndexOf("function GetParamsForMetadataType", start, System.StringComparison.Ordinal) - start);
            // Runs the sliced function under node with an empty argument and prints its result as
            // JSON; node must be on the PATH for the process to start.
            using var node = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("node", new[] { "-e", function + "console.log(JSON.stringify(GetParamsForField({})));" })
                { RedirectStandardOutput = true, RedirectStandardError = true });
            // Standard output is read to its end before waiting for the exit, so the child is not
            // left blocked on a full pipe.
            var output = await node.StandardOutput.ReadToEndAsync();
            await node.WaitForExitAsync();
            // Both the text and the type id are sent as empty strings, not left out.
            Assert.Equal("{\"text\":\"\",\"metadataTypeId\":\"\"}", output.Trim());
            // The action answers that read, with no type chosen, with no field.
            Assert.Empty(controller.GetFields(0, ""));
        }

        [Fact]
        public async Task Two_advanced_search_filters_added_before_the_first_one_arrives_each_get_their_own_handlers()
        {
            var controller = NewController<AdvancedSearchController>(out var httpContext, out _);

            var html = await ViewRenderingTests.Render(httpContext, null, "AdvancedSearch", "~/Views/AdvancedSearch/_AdvancedSearchFieldsFilter.cshtml", null, isMainPage: false);

            // The add button raises the counter and asks for a row; the two answers arrive once both rows are asked for.
            var start = html.IndexOf("function createFilter()", System.StringComparison.Ordinal);
            // Same slicing as above: from createFilter up to GetParamsForField, which must follow
            // it in the view.
            var function = html.Substring(start, html.IndexOf("function GetParamsForField(val)", start, System.StringComparison.Ordinal) - start);
            // The stubs stand in for the page: $ gives an object whose append does nothing and
            // whose on records "selector event", and $.ajax keeps each request unanswered so the
            // test decides when success runs.
            var page = "var bound = [], requests = [], fieldFiltersCount = 0;"
                + "function $(selector) { return { append: function () { }, on: function (name) { bound.push(selector + ' ' + name); } }; }"
                + "$.ajax = function (request) { requests.push(request); };"
                + "function showSpinner() { } function hideSpinner() { } function hideFirstOperator() { } function DefineHeightResult() { }"
                + "function removeFilter() { } function validateText() { }";
            // Both rows are asked for before either answer arrives, with the counter raised in
            // between as the add button does; each answer then binds its handlers.
            var clicks = "createFilter(); fieldFiltersCount++; createFilter(); requests[0].success('row'); requests[1].success('row');"
                + "console.log(JSON.stringify(bound));";
            using var node = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("node", new[] { "-e", page + function + clicks })
                { RedirectStandardOutput = true, RedirectStandardError = true });
            var output = await node.StandardOutput.ReadToEndAsync();
            await node.WaitForExitAsync();
            // In answer order, the first answer binds row 0's handlers and the second row 1's;
            // handlers reading the counter at answer time would bind _1 twice instead.
            Assert.Equal(new[] { "#Delete_0 click", "#Value_0 input", "#Delete_1 click", "#Value_1 input" }, Newtonsoft.Json.JsonConvert.DeserializeObject<string[]>(output));
        }

        [Fact]
        public void The_search_bars_action_redirects_to_a_search_by_content_that_answers_the_get_of_the_redirect()
        {
            var controller = NewController<SearchActionController>(out var httpContext, out _);

            // The redirect's controller and action names are what the lookup below searches for.
            var redirect = Assert.IsType<RedirectToActionResult>(controller.MetadataSearchByContent(false, "Cotisation"));

            var actions = httpContext.RequestServices.GetRequiredService<IActionDescriptorCollectionProvider>().ActionDescriptors.Items
                .OfType<ControllerActionDescriptor>()
                .Where(a => a.ControllerName == redirect.ControllerName && a.ActionName == redirect.ActionName).ToList();
            Assert.NotEmpty(actions);
            // An action answers GET when it has no method constraints (null, or All over none
            // gives true) or when each of them allows GET; an action marked only for POST fails.
            Assert.Contains(actions, a => a.ActionConstraints?.OfType<HttpMethodActionConstraint>().All(c => c.HttpMethods.Contains("GET")) ?? true);
        }

        [Fact]
        public async Task A_simple_search_of_a_seeded_label_renders_its_results_under_the_search_box()
        {
            var controller = NewController<SearchController>(out var httpContext, out _);

            // The simple search returns a full page, not a partial.
            var result = Assert.IsType<ViewResult>(controller.MetadataSearchResults("Cotisation"));

            var model = Assert.IsType<MetadataSearchResultsViewModel>(result.Model);
            // Exactly one item labelled Cotisation must be found across all result blocks.
            var found = Assert.Single(model.MetadataBlocks.SelectMany(b => b.MetadataList), m => m.MainLabel == "Cotisation");
            // A null view name falls back to the action's name, as MVC does when a view is
            // returned without a name.
            var html = await ViewRenderingTests.Render(httpContext, null, "Search", result.ViewName ?? "MetadataSearchResults", model);
            // The search box posts to the search bar's action and keeps the searched text as its
            // value.
            Assert.Contains("action=\"/SearchAction/MetadataSearchByContent\"", html);
            Assert.Contains("name=\"content\" value=\"Cotisation\"", html);
            // The item links to its details page, with the link HTML-encoded as Razor writes it.
            Assert.Contains($"<a href=\"{HtmlEncoder.Default.Encode(found.MetadataDetailsLink)}\">Cotisation</a>", html);
            // The matching value shows the searched text highlighted (the tags are not neutralised with the value's own).
            Assert.Contains("<u><b>Cotisation</b></u>", html);
        }

        [Fact]
        public void A_whole_word_search_without_case_sensitivity_keeps_an_item_whose_text_differs_in_case()
        {
            var controller = NewController<SearchController>(out _, out var navigation);
            // Role and domain pairs are posted as "role;domain" and workflow states as
            // "state;workflow", here every state, so these filters exclude none of the seeded
            // items.
            var posted = new FilterMetadataSearchResultsViewModel
            {
                text = "COTISATION", fullTextOption = true, fieldsMetadataTypes = new string[0],
                roleDomains = navigation.ActiveRoleIdsForCurrentDomain.Select(r => r + ";" + navigation.ActiveDomain.Id).ToArray(),
                workflowState = _backEnd.Container.Resolve<CalreVik.BLL.Core.Services.Abstractions.Workflows.IStateService>().GetAll().Select(s => s.Id + ";" + s.WorkflowId).ToArray()
            };

            var model = Assert.IsType<MetadataSearchResultsViewModel>(Assert.IsType<PartialViewResult>(controller.GetFilteredSearchResult(posted)).Model);

            // The upper-case text still finds the seeded label written with a capital only at its
            // start.
            Assert.Contains(model.MetadataBlocks.SelectMany(b => b.MetadataList), m => m.MainLabel == "Cotisation");
        }

        [Fact]
        public void A_link_made_with_no_request_keeps_the_port_and_base_path_of_the_portals_absolute_url()
        {
            NewController<SearchActionController>(out var httpContext, out _);
            var links = httpContext.RequestServices.GetRequiredService<LinkGenerator>();
            // The settings stub answers every call with the given portal URL and the accessor stub
            // answers with null, so no request can supply a host.
            CalreVik.Front.BLL.MVC.Navigation.UriGenerator WithPortalAt(string url) =>
                new(links, Import.ScheduleControllerTests.Answering<IHttpContextAccessor>.With((method, args) => null),
                    Import.ScheduleControllerTests.Answering<CalreVik.BLL.Core.Services.Abstractions.Settings.IApplicationSettingService>.With((method, args) => url));

            // The port and base path of the portal URL come before the route's path, and the
            // anonymous object becomes the query string.
            Assert.Equal("http://portal.example:8080/catalogue/Search/MetadataSearchResults?content=tax",
                WithPortalAt("http://portal.example:8080/catalogue").GetUriByAction("MetadataSearchResults", "Search", new { content = "tax" }));
            // A trailing slash on the portal URL does not give a double slash before the route's
            // path.
            Assert.Equal("http://portal.example/Search/MetadataSearchResults?content=tax",
                WithPortalAt("http://portal.example/").GetUriByAction("MetadataSearchResults", "Search", new { content = "tax" }));
        }

        [Fact]
        public void A_full_text_search_of_the_start_of_a_word_finds_no_item_and_suggests_the_items_with_a_word_that_starts_so()
        {
            var controller = NewController<FullTextSearchController>(out _, out _);

            // Cotisati is the start of the seeded word Cotisation, so a whole-word search finds
            // nothing.
            var results = Assert.IsType<ElementResultViewModel>(Assert.IsType<PartialViewResult>(controller.MetadataSearchResults("Cotisati", false)).Model);
            // The suggestions come back as an object read by reflection; if it had no
            // TotalSuggestions property, GetProperty would give null and GetValue would throw.
            var suggestions = Assert.IsType<JsonResult>(controller.MetadataSearchSuggestionResults("Cotisati", false)).Value;
            // This action takes no search text, so it is called after the suggestion search on the
            // same controller.
            var displayed = Assert.IsType<PartialViewResult>(controller.DisplayMetadataSearchSuggestionResults());

            Assert.Equal(0, results.TotalResultCount);
            Assert.NotEqual(0, (int)suggestions.GetType().GetProperty("TotalSuggestions").GetValue(suggestions));
            var model = Assert.IsType<ElementResultViewModel>(displayed.Model);
            Assert.Contains(model.MetadataInstances, r => r.MainLabel == "Cotisation" && r.IsSuggestionResult);
        }
    }

    /// <summary>
    /// Lets MapControllerRoute run outside application startup: DataSources collects what the
    /// mapping adds, and the service provider is the container's.
    /// </summary>
    internal sealed class AppRoutes : IEndpointRouteBuilder
    {
        public AppRoutes(System.IServiceProvider serviceProvider) => ServiceProvider = serviceProvider;

        public System.IServiceProvider ServiceProvider { get; }

        public System.Collections.Generic.ICollection<EndpointDataSource> DataSources { get; } = new System.Collections.Generic.List<EndpointDataSource>();

        /// <summary>
        /// Each call makes a new ApplicationBuilder over the same service provider.
        /// </summary>
        public IApplicationBuilder CreateApplicationBuilder() => new ApplicationBuilder(ServiceProvider);
    }
}
