/*
 * Renders the web application's compiled Razor views and view components through ASP.NET Core
 * MVC's own view engine, using services from the seeded back end's Autofac container, and checks
 * fragments of the HTML they produce. NewHttpContext builds a request whose services are a child
 * lifetime scope of the fixture's container with MVC's registrations added.
 * SignedInAdminHttpContext adds the front-end modules, a navigation context of the seeded
 * administrator and a session on top of that. Most tests build such a request, create a controller
 * from its request services, call an action, and pass the returned view name and model to Render,
 * which finds the view as MVC does and writes it to a string. InvokeComponent does the same for
 * view components, and one test runs a rendered script in Node to check what it does.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.RegularExpressions;
using System.IO;
using System.Threading.Tasks;
using Autofac;
using Autofac.Extensions.DependencyInjection;
using CalreVik.Front.UI;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.Security.Associations.UserGroupRoleManagement;
using CalreVik.BLL.Services.Security.UserGroupManagement;
using CalreVik.Front.BLL.DependencyInjection;
using CalreVik.Front.UI.Areas.Administration.Controllers;
using CalreVik.Front.UI.Models.Account;
using CalreVik.Tests.Database;
using CalreVik.BLL.Services.Security;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Front.BLL.Authentication.NavigationContext;
using CalreVik.Front.UI.Areas.Organization.Controllers;
using CalreVik.Front.UI.Areas.Organization.Models.RecycleBin;
using CalreVik.Front.UI.Areas.Portal.Controllers;
using CalreVik.Front.UI.Areas.Common.Controllers;
using CalreVik.BLL.Services.NavigationUrl;
using Microsoft.AspNetCore.Session;
using Microsoft.Extensions.Caching.Distributed;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Logging.Abstractions;
using Microsoft.Extensions.Options;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Abstractions;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Mvc.Routing;
using Microsoft.AspNetCore.Mvc.ViewEngines;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.FileProviders;
using Xunit;

namespace CalreVik.Tests.FrontUI.Views
{
    /// <summary>
    /// The web app's compiled views rendered by MVC's view engine, with the seeded back end's services.
    /// </summary>
    [Collection("BackEnd")]
    public class ViewRenderingTests
    {
        /// <summary>
        /// The fixture holding the seeded container; tests both resolve back-end services from it
        /// directly and build request scopes over it.
        /// </summary>
        private readonly BackEndFixture _backEnd;

        public ViewRenderingTests(BackEndFixture backEnd)
        {
            _backEnd = backEnd;
        }

        // A request whose services are MVC's (with the web app's compiled views) over the back end's container.
        internal static HttpContext NewHttpContext(BackEndFixture backEnd, Action<ContainerBuilder> register = null)
        {
            // MVC's services are gathered in their own collection and only copied into a child
            // scope below, so the fixture's root container is left without them.
            var mvc = new ServiceCollection();
            // MVC's services ask for an IWebHostEnvironment, which no host supplies here; the test
            // one has file providers that hold no files.
            var environment = new TestWebHostEnvironment();
            mvc.AddSingleton<IWebHostEnvironment>(environment);
            // These are normally registered by the web host; MVC components that write diagnostic
            // events need them. The factory makes DiagnosticSource resolve to the same listener
            // instance.
            mvc.AddSingleton(new DiagnosticListener("CalreVik.Tests"));
            mvc.AddSingleton<DiagnosticSource>(sp => sp.GetRequiredService<DiagnosticListener>());
            // Adds the web app's assembly as an application part, which is where MVC discovers its
            // controllers and compiled views.
            mvc.AddControllersWithViews().AddApplicationPart(typeof(Startup).Assembly);
            // Each call opens a new child scope over the fixture's container; registrations made
            // in it are seen only through this scope.
            var scope = backEnd.Container.BeginLifetimeScope(builder =>
            {
                builder.Populate(mvc);
                builder.RegisterModule<HtmlHelperModule>();
                // The test's registrations are added last, and Autofac resolves the last
                // registration of a service, so a caller can replace anything registered above.
                register?.Invoke(builder);
            });
            // Wraps the scope as an IServiceProvider so MVC resolves everything, including the
            // back end's services, through HttpContext.RequestServices.
            var services = new AutofacServiceProvider(scope);

            var httpContext = new DefaultHttpContext { RequestServices = services };
            // MVC's URL helper factory picks the endpoint-routing helper only when the request has
            // a current endpoint; this one has no delegate and no metadata, so only its presence
            // matters.
            httpContext.SetEndpoint(new Endpoint(null, EndpointMetadataCollection.Empty, "view test"));
            return httpContext;
        }

        // Finds the view as MVC does for an action of the controller (and area) given, and renders it with its layout.
        internal static async Task<string> Render(HttpContext httpContext, string area, string controller, string viewName, object model, bool isMainPage = true)
        {
            // All services of the rendering come from the request, so views see the scope and
            // registrations the caller set up.
            var services = httpContext.RequestServices;
            // The view engine reads area and controller to build its search locations, e.g. area
            // "Administration" and controller "UserGroups" give
            // /Areas/Administration/Views/UserGroups/{name}.cshtml before the shared folders; a
            // null area searches /Views/{controller}.
            var routeData = new RouteData();
            routeData.Values["area"] = area;
            routeData.Values["controller"] = controller;
            var actionContext = new ActionContext(httpContext, routeData, new ActionDescriptor { RouteValues = { ["area"] = area, ["controller"] = controller } });

            // As MVC's ViewResultExecutor: a view path first, else a view name.
            var viewEngine = services.GetRequiredService<ICompositeViewEngine>();
            // GetView succeeds only for a name that is a path, such as
            // "~/Areas/Import/Views/Schedule/_ScheduleWizard.cshtml"; isMainPage true makes the
            // engine apply the _ViewStart files that set the layout, and partial results pass
            // false so they render alone.
            var viewResult = viewEngine.GetView(null, viewName, isMainPage);
            if (!viewResult.Success)
            {
                // A plain name such as "LogIn" is searched through the area and controller
                // locations; callers pass "Index" when an action leaves its view name null.
                viewResult = viewEngine.FindView(actionContext, viewName, isMainPage);
            }
            // On failure the message lists every location the engine searched, which shows at once
            // where the view was expected.
            Assert.True(viewResult.Success, string.Join(", ", viewResult.SearchedLocations ?? new string[0]));

            // The view, its layout and any partials all write into this one writer, so the
            // returned string is the complete output.
            using var writer = new StringWriter();
            // The model goes in untyped; the page turns it into its own @model type when it is
            // activated.
            var viewData = new ViewDataDictionary(new EmptyModelMetadataProvider(), new ModelStateDictionary()) { Model = model };
            // Temp data comes from MVC's factory for this request, since views may read or keep
            // TempData entries.
            var tempData = services.GetRequiredService<ITempDataDictionaryFactory>().GetTempData(httpContext);
            var viewContext = new ViewContext(actionContext, viewResult.View, viewData, tempData, writer, new HtmlHelperOptions());
            await viewResult.View.RenderAsync(viewContext);
            return writer.ToString();
        }

        [Fact]
        public async Task The_login_page_renders_its_form_in_the_technical_layout()
        {
            // No area, so the Account views of the root Views folder are searched; the model sets
            // a login and enables only Azure AD sign-in.
            var html = await Render(NewHttpContext(_backEnd), null, "Account", "LogIn", new LoginViewModel { Login = "jdoe", AzureAdAuthentificationEnabled = true });

            // The <html> element comes from the layout, showing the form was rendered inside one.
            Assert.Contains("<html>", html);
            Assert.Contains("name=\"Password\"", html);
            // The login given in the model must come back as the value of its input.
            Assert.Contains("value=\"jdoe\"", html);
            Assert.Contains("Azure AD", html);
            // Only Azure AD is enabled in the model, so the page must not offer ADFS.
            Assert.DoesNotContain("ADFS", html);
        }

        [Fact]
        public async Task The_user_groups_list_action_returns_a_view_that_renders_its_grid_in_the_authenticated_layout()
        {
            var container = _backEnd.Container;
            var httpContext = NewHttpContext(_backEnd);
            // The controller's services come straight from the fixture's container; only the
            // rendering uses the request scope.
            var controller = new UserGroupsController(container.Resolve<IUserGroupService>(),
                container.Resolve<IUserGroupManagementService>(), container.Resolve<IUserGroupRoleManagementService>())
            {
                ControllerContext = new ControllerContext { HttpContext = httpContext }
            };
            // The action only builds a ViewResult; the view itself is rendered afterwards with the
            // same request.
            var result = Assert.IsType<ViewResult>(controller.UserGroupsList());

            var html = await Render(httpContext, "Administration", "UserGroups", result.ViewName, result.Model);

            // <main> comes from the layout around the page and k-grid from the grid the view
            // renders.
            Assert.Contains("<main>", html);
            Assert.Contains("k-grid", html);
        }

        [Fact]
        public async Task The_users_list_action_returns_its_compiled_view_that_renders_the_users_grid()
        {
            // A signed-in request, since the users controller and its view depend on the
            // navigation context and front-end services registered there.
            var httpContext = SignedInAdminHttpContext(_backEnd, out _, builder => builder.RegisterType<CalreVik.Front.BLL.MVC.Navigation.UriGenerator>());
            // ActivatorUtilities fills the controller's constructor from the request's services,
            // so its dependencies come from the signed-in scope.
            var controller = ActivatorUtilities.CreateInstance<UsersController>(httpContext.RequestServices);
            controller.ControllerContext = new ControllerContext { HttpContext = httpContext };
            var result = Assert.IsType<ViewResult>(controller.UsersList());

            var html = await Render(httpContext, "Administration", "Users", result.ViewName, result.Model);

            Assert.Contains("<main>", html);
            Assert.Contains("k-grid", html);
        }

        // Invokes a view component by name as a view does (Component.InvokeAsync), and returns what it wrote.
        private static async Task<string> InvokeComponent(HttpContext httpContext, string name)
        {
            // A view component needs a ViewContext even when no page is rendering it, so one is
            // built around a NoView and this writer.
            var services = httpContext.RequestServices;
            using var writer = new StringWriter();
            var viewContext = new ViewContext(new ActionContext(httpContext, new RouteData(), new ActionDescriptor()), new NoView(),
                new ViewDataDictionary(new EmptyModelMetadataProvider(), new ModelStateDictionary()),
                services.GetRequiredService<ITempDataDictionaryFactory>().GetTempData(httpContext), writer, new HtmlHelperOptions());
            // The helper must be contextualized before InvokeAsync, as a view does when it
            // activates the helper; the component's HTML is then written into the same writer and
            // returned.
            var components = services.GetRequiredService<IViewComponentHelper>();
            ((IViewContextAware)components).Contextualize(viewContext);
            (await components.InvokeAsync(name)).WriteTo(writer, HtmlEncoder.Default);
            return writer.ToString();
        }

        // A request of the seeded administrator, signed in (in a domain where he holds roles), with a session.
        internal static HttpContext SignedInAdminHttpContext(BackEndFixture backEnd, out SimpleNavigationContextManager navigation, Action<ContainerBuilder> register = null)
        {
            var container = backEnd.Container;
            // The seeded user whose login is "Admin".
            var admin = container.Resolve<IUserService>().GetByLogin("Admin");
            // First() below throws if the administrator owns no role in any domain.
            var owned = container.Resolve<IUserSecurityService>().GetOwnedRoleAndDomains(admin).ToList();
            // Keeps the role ids held in the first pair's domain only: pairs (D1, R1), (D1, R2),
            // (D2, R3) give [R1, R2] for D1.
            var roleIds = owned.Where(rd => rd.DomainId == owned.First().DomainId).Select(rd => rd.RoleId.Value).ToList();
            // The navigation context is set directly instead of through a sign-in: the user, his
            // default language, the first owned domain, the same role list for both role
            // parameters, UTC as time zone, and empty lists and nulls for the rest. Tests read
            // back its ActiveDomain, ActiveLanguage and ActiveRoleIdsForCurrentDomain.
            var signedIn = new SimpleNavigationContextManager();
            signedIn.Set(admin, container.Resolve<ILanguageService>().GetById(admin.DefaultLanguageId.Value),
                container.Resolve<IDomainService>().GetById(owned.First().DomainId.Value), roleIds, roleIds,
                new List<long>(), new List<long>(), TimeZoneInfo.Utc.Id, null, null);
            // The accessor is registered before the context exists and given it once
            // NewHttpContext returns; a service that reads it before then sees no HttpContext.
            var accessor = new HttpContextAccessor();
            var httpContext = NewHttpContext(backEnd, builder =>
            {
                builder.RegisterModule<GlobalBLLFrontModule>();
                builder.RegisterModule<WebResourcesModule>();
                // Registered as an instance, so every service of this scope that asks for the
                // navigation context gets this signed-in administrator.
                builder.RegisterInstance(signedIn).As<INavigationContextManager>();
                // One rights provider per lifetime scope, so one per request built here.
                builder.RegisterType<SimpleUserRightsProvider>().As<IActiveUserRightsProvider>().InstancePerLifetimeScope();
                builder.RegisterType<CalreVik.Front.BLL.MVC.Navigation.UriGenerator>();
                builder.RegisterInstance<IHttpContextAccessor>(accessor);
                // The caller's registrations come after these, so they can replace any of them.
                register?.Invoke(builder);
            });
            // A session backed by a new in-memory cache on each call, so nothing stored by one
            // test reaches another; it has a 5 minute idle timeout, a 1 minute I/O timeout, always
            // establishes itself and starts as a new session key.
            httpContext.Features.Set<ISessionFeature>(new SessionFeature
            {
                Session = new DistributedSession(new MemoryDistributedCache(Options.Create(new MemoryDistributedCacheOptions())),
                    "view-test", TimeSpan.FromMinutes(5), TimeSpan.FromMinutes(1), () => true, NullLoggerFactory.Instance, true)
            });
            accessor.HttpContext = httpContext;
            // The caller gets the same instance the services see, to compare the rendering against
            // it.
            navigation = signedIn;
            return httpContext;
        }

        [Fact]
        public async Task The_topbar_and_language_components_render_the_signed_in_users_domains_and_the_visible_languages()
        {
            var httpContext = SignedInAdminHttpContext(_backEnd, out var navigation);

            // Both components are invoked by name on the same request, so they read the same
            // navigation context.
            var topbar = await InvokeComponent(httpContext, "Topbar");
            var languages = await InvokeComponent(httpContext, "LanguageSelectComponent");

            // The active domain's option is the selected one.
            Assert.Contains($"<option value=\"{navigation.ActiveDomain.Id}\" selected=\"selected\">", topbar);
            // Each active role of the current domain has an input named SelectedRoles carrying its
            // id.
            Assert.All(navigation.ActiveRoleIdsForCurrentDomain, roleId => Assert.Contains($"name=\"SelectedRoles\" value=\"{roleId}\"", topbar));
            var visible = _backEnd.Container.Resolve<ILanguageService>().GetAllVisible().ToList();
            // One <li per visible language, so the component may hold no other list items.
            Assert.Equal(visible.Count, Regex.Matches(languages, "<li").Count);
            // Each native name appears HTML-encoded, as Razor encodes it.
            Assert.All(visible, language => Assert.Contains(">" + HtmlEncoder.Default.Encode(language.NativeName) + "</a>", languages));
            // One active entry if the active language is visible, none otherwise.
            Assert.Equal(visible.Count(l => l.Id == navigation.ActiveLanguage.Id), Regex.Matches(languages, "class=\"active\"").Count);
        }

        [Fact]
        public async Task The_recycle_bin_action_returns_its_compiled_view_that_renders_the_restore_right_of_the_signed_in_user()
        {
            var httpContext = SignedInAdminHttpContext(_backEnd, out _);
            var controller = ActivatorUtilities.CreateInstance<RecycleBinController>(httpContext.RequestServices);
            controller.ControllerContext = new ControllerContext { HttpContext = httpContext };
            // A null view name means MVC's default, the action's name, hence "Index" below.
            var result = Assert.IsType<ViewResult>(controller.Index());

            var html = await Render(httpContext, "Organization", "RecycleBin", result.ViewName ?? "Index", result.Model);

            Assert.Contains("<main>", html);
            Assert.Contains("recycle-bin-grid", html);
            // The restore button is rendered exactly when the model grants the restore right:
            // present for true, absent for false.
            Assert.Equal(((RecycleBinViewModel)result.Model).UserHasRestoreMetadataRight, html.Contains("id=\"restore-metadata-btn\""));
        }

        [Fact]
        public async Task The_portal_metadata_page_renders_the_field_values_of_the_metadata_in_its_edit_form()
        {
            var httpContext = SignedInAdminHttpContext(_backEnd, out var navigation, builder => builder.RegisterType<CalreVik.Front.BLL.MVC.Navigation.UriGenerator>());
            // First() throws unless some undeleted association has an end that is found,
            // undeleted, in the admin's active domain and has a main label; the label is needed
            // for the last assertion.
            var metadataInstances = _backEnd.Container.Resolve<IMetadataInstanceService>();
            // A seeded example metadata (an end of a seeded association) of the admin's domain.
            var metadata = _backEnd.Container.Resolve<CalreVik.BLL.Core.Services.Abstractions.Associations.IAssociationInstanceService>().GetAll()
                .Where(a => !a.IsDeleted)
                .SelectMany(a => a.InstanceElements)
                .Select(e => metadataInstances.GetById(e.MetadataId.Value, true))
                .First(m => m != null && !m.IsDeleted && m.GetDomainId() == navigation.ActiveDomain.Id && !string.IsNullOrEmpty(m.GetMainLabel()));
            var controller = ActivatorUtilities.CreateInstance<PortalMetadataController>(httpContext.RequestServices);
            // The action reads route data and builds URLs, so both are set; without them it fails
            // before returning a view.
            controller.ControllerContext = new ControllerContext { HttpContext = httpContext, RouteData = new RouteData() };
            controller.Url = new Microsoft.AspNetCore.Mvc.Routing.UrlHelper(new ActionContext(httpContext, new RouteData(), new ActionDescriptor()));
            var result = Assert.IsType<ViewResult>(controller.PortalMetadataInstanceAction(metadata.Id.Value, null, "breadcrumb"));

            var html = await Render(httpContext, "Portal", "PortalMetadata", result.ViewName, result.Model);

            // IndexOf returns -1 when the form is missing and Substring then throws, so the form
            // must be rendered; the checks that follow only look at the markup after its id.
            var form = html.Substring(html.IndexOf("id=\"save-metadata-instance\"", StringComparison.Ordinal));
            // Field inputs are bound as FieldValuesInfos.FieldCategories[i]..., the shape the save
            // action reads.
            Assert.Contains("name=\"FieldValuesInfos.FieldCategories[", form);
            Assert.Contains(HtmlEncoder.Default.Encode(metadata.GetMainLabel()), form);
        }

        [Fact]
        public async Task The_metadata_page_reads_the_tasks_of_the_metadata_into_its_tasks_tab()
        {
            var httpContext = SignedInAdminHttpContext(_backEnd, out var navigation, builder => builder.RegisterType<CalreVik.Front.BLL.MVC.Navigation.UriGenerator>());
            // The seeded "Subjects" type; First() throws if none of its undeleted instances is in
            // the active domain.
            var type = _backEnd.Container.Resolve<IMetadataTypeService>().GetByName("Subjects");
            var metadata = _backEnd.Container.Resolve<IMetadataInstanceService>().GetAllForMetadataType(type.Id.Value).First(m => !m.IsDeleted && m.GetDomainId() == navigation.ActiveDomain.Id);
            var controller = ActivatorUtilities.CreateInstance<PortalMetadataController>(httpContext.RequestServices);
            controller.ControllerContext = new ControllerContext { HttpContext = httpContext, RouteData = new RouteData() };
            controller.Url = new Microsoft.AspNetCore.Mvc.Routing.UrlHelper(new ActionContext(httpContext, new RouteData(), new ActionDescriptor()));
            var result = Assert.IsType<ViewResult>(controller.PortalMetadataInstanceAction(metadata.Id.Value, null, "breadcrumb"));

            var html = await Render(httpContext, "Portal", "PortalMetadata", result.ViewName, result.Model);

            // The tasks tab holds only an empty placeholder whose content a script loads
            // afterwards, so the page itself carries no task rows.
            Assert.Contains("<div id=\"tabstripTasks\"></div><script>$('#tabstripTasks').load('", html);
        }

        [Fact]
        public async Task The_portal_metadata_page_of_a_metadata_without_a_value_for_a_field_shows_the_field()
        {
            var httpContext = SignedInAdminHttpContext(_backEnd, out var navigation, builder => builder.RegisterType<CalreVik.Front.BLL.MVC.Navigation.UriGenerator>());
            var container = _backEnd.Container;
            var type = container.Resolve<IMetadataTypeService>().GetByName("ApplicationInformation");
            // Single() throws unless the type has exactly one field named ReferenceData.
            var referenceData = container.Resolve<IFieldService>().GetAllForMetadataType(type).Single(f => f.InternalName == "ReferenceData");
            var metadataInstances = container.Resolve<IMetadataInstanceService>();
            // Instances are reloaded by id to get their field values; First() keeps one with no
            // active value for that field.
            var metadata = metadataInstances.GetAllForMetadataType(type.Id.Value).Select(m => metadataInstances.GetById(m.Id.Value, true))
                .First(m => !m.IsDeleted && m.GetDomainId() == navigation.ActiveDomain.Id && m.FieldValues.GetActiveFieldValue(referenceData, null, true) == null);
            var controller = ActivatorUtilities.CreateInstance<PortalMetadataController>(httpContext.RequestServices);
            controller.ControllerContext = new ControllerContext { HttpContext = httpContext, RouteData = new RouteData() };
            controller.Url = new Microsoft.AspNetCore.Mvc.Routing.UrlHelper(new ActionContext(httpContext, new RouteData(), new ActionDescriptor()));
            var result = Assert.IsType<ViewResult>(controller.PortalMetadataInstanceAction(metadata.Id.Value, null, "breadcrumb"));

            var html = await Render(httpContext, "Portal", "PortalMetadata", result.ViewName, result.Model);

            // The field's label is shown even though the metadata has no value for it.
            Assert.Contains("<label>" + HtmlEncoder.Default.Encode(referenceData.GetLabel()) + "</label>", html);
        }

        [Fact]
        public async Task The_field_values_editor_refreshed_for_a_metadata_renders_its_categories()
        {
            var httpContext = SignedInAdminHttpContext(_backEnd, out var navigation, builder => builder.RegisterType<CalreVik.Front.BLL.MVC.Navigation.UriGenerator>());
            var container = _backEnd.Container;
            var type = container.Resolve<IMetadataTypeService>().GetByName("Subjects");
            var metadata = container.Resolve<IMetadataInstanceService>().GetAllForMetadataType(type.Id.Value).First(m => !m.IsDeleted && m.GetDomainId() == navigation.ActiveDomain.Id);
            var controller = ActivatorUtilities.CreateInstance<CommonMetadataController>(httpContext.RequestServices);
            controller.ControllerContext = new ControllerContext { HttpContext = httpContext, RouteData = new RouteData() };
            // The refresh action returns a partial result, rendered below without _ViewStart or
            // layout.
            var result = Assert.IsType<PartialViewResult>(controller.MetadataInstanceRefreshForm(metadata.Id, type.Id, navigation.ActiveDomain.Id.Value, (long)MetadataConsultationModes.AdvancedModule));

            var html = await Render(httpContext, "Common", "CommonMetadata", result.ViewName, result.Model, isMainPage: false);

            Assert.Contains("id=\"fieldValuesEditorId\"", html);
            // An input for the first category's id shows at least one category was rendered.
            Assert.Contains("name=\"FieldValuesInfos.FieldCategories[0].Id\"", html);
        }

        [Fact]
        public async Task The_grid_page_of_a_metadata_type_renders_its_domain_selector_and_grid()
        {
            var httpContext = SignedInAdminHttpContext(_backEnd, out var navigation);
            var container = _backEnd.Container;
            // The seeded "Informations" type, whose grid page is opened.
            var type = container.Resolve<IMetadataTypeService>().GetByName("Informations");
            var controller = ActivatorUtilities.CreateInstance<CalreVik.Front.UI.Areas.AdvancedModule.Controllers.MetadataGridController>(httpContext.RequestServices);
            controller.ControllerContext = new ControllerContext { HttpContext = httpContext, RouteData = new RouteData() };
            var result = Assert.IsType<ViewResult>(controller.ShowTypeServer(type.Id.Value));

            var html = await Render(httpContext, "AdvancedModule", "MetadataGrid", result.ViewName, result.Model);

            // The domain selector counts the active domain among the domains where the type can be read.
            var selector = ((CalreVik.Front.UI.Areas.AdvancedModule.Models.MetadataListViewModel)result.Model).DomainSelector;
            Assert.Contains(navigation.ActiveDomain.Id.ToString(), selector.SelectedDomainIds);
            // The counter reads selected/total with a trailing space: with 3 readable domains and
            // only the active one selected it is "1/3 ".
            Assert.Contains($"<span id=\"count-domain-selector\">1/{selector.Domains.Count} </span>", html);
        }

        [Fact]
        public async Task A_row_dragged_to_another_place_of_the_dynamic_grid_moves_there_once()
        {
            var httpContext = SignedInAdminHttpContext(_backEnd, out _);
            var controller = ActivatorUtilities.CreateInstance<CalreVik.Front.UI.Areas.AdvancedModule.Controllers.DynamicGridController>(httpContext.RequestServices);
            controller.ControllerContext = new ControllerContext { HttpContext = httpContext, RouteData = new RouteData() };
            var result = Assert.IsType<ViewResult>(controller.Index());

            // A null view name falls back to "Index", the action's name.
            var html = await Render(httpContext, "AdvancedModule", "DynamicGrid", result.ViewName ?? "Index", result.Model);

            // The sortable's change handler, with a grid of the rows First, Second, Third: First dragged to the last place.
            var start = html.IndexOf("var dataItem = null;", StringComparison.Ordinal);
            var handler = html.Substring(start, html.IndexOf("function insertNoRecordsRow()", start, StringComparison.Ordinal) - start);
            // Stubs for what the handler touches: three rows, a data source whose getByUid returns
            // its argument and whose remove and insert splice the rows array, and a sortable whose
            // closest element hands back the grid.
            var grid = "var rows = ['First', 'Second', 'Third'];"
                + "var grid = { saveChanges: function () { }, dataSource: { skip: function () { return 0; }, getByUid: function (uid) { return uid; },"
                + " remove: function (row) { rows.splice(rows.indexOf(row), 1); }, insert: function (index, row) { rows.splice(index, 0, row); } } };"
                + "var sortable = { element: { closest: function () { return { data: function () { return grid; } }; } } };";
            // Drags First from index 0 to 2: removing it gives [Second, Third] and inserting at 2
            // gives [Second, Third, First]; a handler that inserted it twice would leave First in
            // the array twice.
            var drag = "onChange.call(sortable, { action: 'sort', oldIndex: 0, newIndex: 2, item: { data: function () { return 'First'; } } });"
                + "console.log(JSON.stringify(rows));";
            // Node must be on the PATH; the stubs, the extracted handler and the drag run as one
            // script given with -e.
            using var node = Process.Start(new ProcessStartInfo("node", new[] { "-e", grid + handler + drag }) { RedirectStandardOutput = true, RedirectStandardError = true });
            // Standard output is read to its end before waiting for the exit.
            var output = await node.StandardOutput.ReadToEndAsync();
            await node.WaitForExitAsync();
            Assert.Equal("[\"Second\",\"Third\",\"First\"]", output.Trim());
        }

        [Fact]
        public async Task The_csv_results_page_draws_its_grids_count_columns_under_their_group_titles()
        {
            var httpContext = SignedInAdminHttpContext(_backEnd, out _);
            var controller = ActivatorUtilities.CreateInstance<CalreVik.Front.UI.Areas.Import.Controllers.ResultsCsvImportController>(httpContext.RequestServices);
            controller.ControllerContext = new ControllerContext { HttpContext = httpContext };
            var result = Assert.IsType<ViewResult>(controller.Index());

            var html = await Render(httpContext, "Import", "ResultsCsvImport", result.ViewName, result.Model);

            // The groups' titles over their columns, the other columns spanning both header rows; the dates' format for the read rows.
            var rows = Regex.Match(html, "id=\"ResultsGrid\".*?<thead><tr>(.*?)</tr></thead>", RegexOptions.Singleline).Groups[1].Value.Split("</tr><tr>");
            Assert.Equal(2, rows.Length);
            // Group titles with colspans 2, 5 and 5 cover the 2 + 5 + 5 = 12 fields of the second
            // row listed below; the pattern reads one digit only.
            Assert.Equal(new[] { "2", "5", "5" }, Regex.Matches(rows[0], "<th data-group=\"true\" colspan=\"(\\d)\">").Select(m => m.Groups[1].Value));
            // Columns outside a group span both header rows, and the start time is typed as a date
            // with a format.
            Assert.Contains("<th rowspan=\"2\" data-field=\"StartTime\" data-type=\"date\" data-format=\"{0:", rows[0]);
            Assert.Equal(new[] { "GeneralInWarning", "GeneralInError", "MetadataInAdd", "MetadataInUpdate", "MetadataInWarning", "MetadataInError", "MetadataInTotal",
                "AssociationInAdd", "AssociationInUpdate", "AssociationInWarning", "AssociationInError", "AssociationInTotal" },
                Regex.Matches(rows[1], "data-field=\"(\\w+)\"").Select(m => m.Groups[1].Value));
            // The second row ends with an icon header that has no data-field, so it is not among
            // the twelve fields above.
            Assert.Contains("><i class=\"fas fa-plus-circle\"></i></th>", rows[1]);
        }

        [Fact]
        public async Task The_connection_settings_leave_the_optional_parameters_out_of_the_required_fields_the_test_button_waits_for()
        {
            var httpContext = SignedInAdminHttpContext(_backEnd, out _);
            // The seeded MongoDB technology, whose connection settings form is requested.
            var technology = _backEnd.Container.Resolve<CalreVik.BLL.Core.Services.Scheduler.IScheduleTechnologyService>().GetByInternalName("MongoDB");
            var controller = ActivatorUtilities.CreateInstance<CalreVik.Front.UI.Areas.Import.Controllers.ConnectivityConnectionController>(httpContext.RequestServices);
            controller.ControllerContext = new ControllerContext { HttpContext = httpContext };
            var model = new CalreVik.Front.UI.Areas.Import.Models.Connection.ConnectivityConnectionActionViewModel { TechnologyId = technology.Id };
            var result = Assert.IsType<PartialViewResult>(controller.GetConnectionSettings(model));

            var html = await Render(httpContext, "Import", "ConnectivityConnection", result.ViewName, result.Model, isMainPage: false);

            // The wizard's test button stays disabled while an input marked required is empty: MongoDB's login and password are optional.
            var inputs = Regex.Matches(html, "<input [^>]*StringValue[^>]*>").Select(m => m.Value).ToList();
            // At least one password and one text input must carry no required attribute, the
            // optional login and password.
            Assert.Contains(inputs, i => i.Contains("type=\"password\"") && !i.Contains("required"));
            Assert.Contains(inputs, i => i.Contains("type=\"text\"") && !i.Contains("required"));
        }

        [Fact]
        public async Task The_analysis_report_page_hands_its_script_the_metadata_address_whole()
        {
            var httpContext = SignedInAdminHttpContext(_backEnd, out var navigation, builder => builder.RegisterType<CalreVik.Front.BLL.MVC.Navigation.UriGenerator>());
            var metadataInstances = _backEnd.Container.Resolve<IMetadataInstanceService>();
            var metadata = _backEnd.Container.Resolve<CalreVik.BLL.Core.Services.Abstractions.Associations.IAssociationInstanceService>().GetAll()
                .Where(a => !a.IsDeleted)
                .SelectMany(a => a.InstanceElements)
                .Select(e => metadataInstances.GetById(e.MetadataId.Value, true))
                .First(m => m != null && !m.IsDeleted && m.GetDomainId() == navigation.ActiveDomain.Id);
            var urlHelper = new Microsoft.AspNetCore.Mvc.Routing.UrlHelper(new ActionContext(httpContext, new RouteData(), new ActionDescriptor()));
            // The URL helper is passed explicitly, so ActivatorUtilities uses it for the matching
            // constructor parameter and fills the others from the request's services.
            var controller = ActivatorUtilities.CreateInstance<CalreVik.Front.UI.Areas.ImpactAnalysis.Controllers.AnalysisReportController>(httpContext.RequestServices, urlHelper);
            controller.ControllerContext = new ControllerContext { HttpContext = httpContext, RouteData = new RouteData() };
            controller.Url = urlHelper;
            var result = Assert.IsType<ViewResult>(controller.GetAnalysisReport(metadata.Id, "breadcrumb"));
            // The metadata's address as MetadataUrlProvider makes it in the app (here no endpoint is routed).
            var redirectUrl = $"/Portal/PortalMetadata/PortalMetadataInstanceAction/{metadata.Id}?forDataMarketplace=False&fromUserFavorites=False";
            ((CalreVik.Front.UI.Areas.ImpactAnalysis.Models.AnalysisReportViewModel)result.Model).RedirectUrl = redirectUrl;

            var html = await Render(httpContext, "ImpactAnalysis", "AnalysisReport", result.ViewName, result.Model);

            // The script string, read as the browser's script reads it, is the address with all its parameters.
            var literal = Regex.Match(html, "redirectUrl : '([^']*)'").Groups[1].Value;
            Assert.Equal(redirectUrl, Regex.Unescape(literal));
        }

        [Fact]
        public async Task The_text_position_grid_of_the_group_appearance_pop_in_shows_the_top_positions_in_its_top_row()
        {
            var httpContext = SignedInAdminHttpContext(_backEnd, out _);

            // Rendered by path, with an enum value as its model instead of a view model.
            var html = await Render(httpContext, "ImpactAnalysis", "ImpactAnalysis", "~/Areas/ImpactAnalysis/Views/ImpactAnalysis/_PopInNodeAppearanceChange.cshtml",
                CalreVik.Front.BLL.ImpactAnalysis.PopInNodeAppearanceContextEnum.LogicalGroup, isMainPage: false);

            // The rows, as the page shows them from top to bottom, and the positions each one submits.
            var rows = Regex.Matches(html, "<div class=\"row d-flex justify-content-center\">(.*?)</div>", RegexOptions.Singleline)
                .Select(row => Regex.Matches(row.Groups[1].Value, "name=\"text-position-radio\" value=\"([^\"]*)\"").Select(m => m.Groups[1].Value).ToList())
                .ToList();
            // Three rows; the middle one is not checked.
            Assert.Equal(3, rows.Count);
            Assert.Equal(new[] { "TopLeft", "TopCenter", "TopRight" }, rows[0]);
            Assert.Equal(new[] { "BottomLeft", "BottomCenter", "BottomRight" }, rows[2]);
        }

        [Fact]
        public async Task The_schedule_wizard_reads_its_first_steps_with_the_values_their_actions_take()
        {
            // Replaces MVC's URL helper factory, so the wizard's URLs show the action and the
            // exact route values it passed.
            var httpContext = SignedInAdminHttpContext(_backEnd, out _, builder => builder.RegisterInstance<IUrlHelperFactory>(new QueryUrlHelperFactory()));
            // Distinct values for each field, so each one can be found in the URLs.
            var model = new CalreVik.Front.UI.Areas.Import.Models.Schedule.ScheduleImportActionViewModel
            {
                ScheduleId = 42, IdTrigger = 7, CenteredElement = false, ScheduleTechnologyCategory = "Database", ScheduleTechnologySelected = 3
            };

            var html = await Render(httpContext, "Import", "Schedule", "~/Areas/Import/Views/Schedule/_ScheduleWizard.cshtml", model, isMainPage: false);

            // Attribute values are HTML-decoded, turning &amp; back into & between query
            // parameters.
            var urls = Regex.Matches(html, "data-content-url=\"([^\"]*)\"").Select(m => System.Net.WebUtility.HtmlDecode(m.Groups[1].Value)).ToList();
            Assert.Contains("ScheduleInformationView?scheduleTechnologyCategory=Database&scheduleTechnologySelected=3", urls);
            // Exactly one step URL may point to the trigger view.
            var trigger = Assert.Single(urls, u => u.StartsWith("ScheduleTriggerView?"));
            Assert.Contains("scheduleId=42", trigger);
            Assert.Contains("idTrigger=7", trigger);
            // A bool route value is written by ToString, hence "False".
            Assert.Contains("centeredElement=False", trigger);
            // A route value holding the whole model would be written as its type name, so that
            // name must not appear.
            Assert.DoesNotContain("ScheduleImportActionViewModel", trigger);
        }

        // Makes each action's address its name and its route values as the query, the route values being what the action binds.
        private sealed class QueryUrlHelperFactory : IUrlHelperFactory
        {
            public IUrlHelper GetUrlHelper(ActionContext context) => new QueryUrlHelper(context);

            private sealed class QueryUrlHelper : IUrlHelper
            {
                public QueryUrlHelper(ActionContext actionContext) => ActionContext = actionContext;

                public ActionContext ActionContext { get; }

                public string Action(UrlActionContext actionContext) =>
                    actionContext.Action + "?" + string.Join("&", new RouteValueDictionary(actionContext.Values).Select(v => v.Key + "=" + v.Value));

                /// <summary>
                /// Paths are returned as given, "~/" included.
                /// </summary>
                public string Content(string contentPath) => contentPath;

                public bool IsLocalUrl(string url) => true;

                public string Link(string routeName, object values) => null;

                public string RouteUrl(UrlRouteContext routeContext) => null;
            }
        }

        /// <summary>
        /// A view that renders nothing, used only to build a ViewContext for invoking components.
        /// </summary>
        private sealed class NoView : IView
        {
            public string Path => string.Empty;

            public Task RenderAsync(ViewContext context) => Task.CompletedTask;
        }

        /// <summary>
        /// Roots point at the temp folder and providers hold no files.
        /// </summary>
        private sealed class TestWebHostEnvironment : IWebHostEnvironment
        {
            public string WebRootPath { get; set; } = Path.GetTempPath();
            public IFileProvider WebRootFileProvider { get; set; } = new NullFileProvider();
            /// <summary>
            /// MVC takes its default application parts from the assembly of this name, here the web
            /// app's.
            /// </summary>
            public string ApplicationName { get; set; } = typeof(Startup).Assembly.GetName().Name;
            public IFileProvider ContentRootFileProvider { get; set; } = new NullFileProvider();
            public string ContentRootPath { get; set; } = Path.GetTempPath();
            /// <summary>
            /// Views and tag helpers that check the environment render their Development branches.
            /// </summary>
            public string EnvironmentName { get; set; } = "Development";
        }
    }
}
