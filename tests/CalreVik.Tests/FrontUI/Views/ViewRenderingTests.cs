using System.Diagnostics;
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
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Abstractions;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Microsoft.AspNetCore.Mvc.Rendering;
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
        private readonly BackEndFixture _backEnd;

        public ViewRenderingTests(BackEndFixture backEnd)
        {
            _backEnd = backEnd;
        }

        // A request whose services are MVC's (with the web app's compiled views) over the back end's container.
        private HttpContext NewHttpContext()
        {
            var mvc = new ServiceCollection();
            var environment = new TestWebHostEnvironment();
            mvc.AddSingleton<IWebHostEnvironment>(environment);
            mvc.AddSingleton(new DiagnosticListener("CalreVik.Tests"));
            mvc.AddSingleton<DiagnosticSource>(sp => sp.GetRequiredService<DiagnosticListener>());
            mvc.AddControllersWithViews().AddApplicationPart(typeof(Startup).Assembly);
            var scope = _backEnd.Container.BeginLifetimeScope(builder =>
            {
                builder.Populate(mvc);
                builder.RegisterModule<HtmlHelperModule>();
            });
            var services = new AutofacServiceProvider(scope);

            var httpContext = new DefaultHttpContext { RequestServices = services };
            httpContext.SetEndpoint(new Endpoint(null, EndpointMetadataCollection.Empty, "view test"));
            return httpContext;
        }

        // Finds the view as MVC does for an action of the controller (and area) given, and renders it with its layout.
        private static async Task<string> Render(HttpContext httpContext, string area, string controller, string viewName, object model)
        {
            var services = httpContext.RequestServices;
            var routeData = new RouteData();
            routeData.Values["area"] = area;
            routeData.Values["controller"] = controller;
            var actionContext = new ActionContext(httpContext, routeData, new ActionDescriptor { RouteValues = { ["area"] = area, ["controller"] = controller } });

            var viewResult = services.GetRequiredService<ICompositeViewEngine>().FindView(actionContext, viewName, isMainPage: true);
            Assert.True(viewResult.Success, string.Join(", ", viewResult.SearchedLocations ?? new string[0]));

            using var writer = new StringWriter();
            var viewData = new ViewDataDictionary(new EmptyModelMetadataProvider(), new ModelStateDictionary()) { Model = model };
            var tempData = services.GetRequiredService<ITempDataDictionaryFactory>().GetTempData(httpContext);
            var viewContext = new ViewContext(actionContext, viewResult.View, viewData, tempData, writer, new HtmlHelperOptions());
            await viewResult.View.RenderAsync(viewContext);
            return writer.ToString();
        }

        [Fact]
        public async Task The_login_page_renders_its_form_in_the_technical_layout()
        {
            var html = await Render(NewHttpContext(), null, "Account", "LogIn", new LoginViewModel { Login = "jdoe", AzureAdAuthentificationEnabled = true });

            Assert.Contains("<html>", html);
            Assert.Contains("name=\"Password\"", html);
            Assert.Contains("value=\"jdoe\"", html);
            Assert.Contains("Azure AD", html);
            Assert.DoesNotContain("ADFS", html);
        }

        [Fact]
        public async Task The_user_groups_list_action_returns_a_view_that_renders_its_grid_in_the_authenticated_layout()
        {
            var container = _backEnd.Container;
            var httpContext = NewHttpContext();
            var controller = new UserGroupsController(container.Resolve<IUserGroupService>(),
                container.Resolve<IUserGroupManagementService>(), container.Resolve<IUserGroupRoleManagementService>())
            {
                ControllerContext = new ControllerContext { HttpContext = httpContext }
            };
            var result = Assert.IsType<ViewResult>(controller.UserGroupsList());

            var html = await Render(httpContext, "Administration", "UserGroups", result.ViewName, result.Model);

            Assert.Contains("<main>", html);
            Assert.Contains("k-grid", html);
        }

        private sealed class TestWebHostEnvironment : IWebHostEnvironment
        {
            public string WebRootPath { get; set; } = Path.GetTempPath();
            public IFileProvider WebRootFileProvider { get; set; } = new NullFileProvider();
            public string ApplicationName { get; set; } = typeof(Startup).Assembly.GetName().Name;
            public IFileProvider ContentRootFileProvider { get; set; } = new NullFileProvider();
            public string ContentRootPath { get; set; } = Path.GetTempPath();
            public string EnvironmentName { get; set; } = "Development";
        }
    }
}
