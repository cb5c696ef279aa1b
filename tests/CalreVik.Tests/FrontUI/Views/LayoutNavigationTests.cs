/*
 * Renders a page in the authenticated layout and calls the marketplace menu for the seeded admin.
 * His rights come from WebActiveUserRightsProvider, shared within the request's lifetime scope.
 * SignedIn adds the URI generator, that provider and a licence decorator that reports every module
 * as available, and each test builds its controller from that context's services. The first test
 * compares the rendered left menu, domain selector, main menu entries and scripts with menus read
 * from the same services. The second calls the menu action twice and checks that both answers
 * agree with the domain service's labels.
 */
using System.Linq;
using System.Reflection;
using System.Text.Encodings.Web;
using System.Threading.Tasks;
using Autofac;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.Licence;
using CalreVik.Front.BLL.Authentication.NavigationContext;
using CalreVik.Front.BLL.PortalMenu;
using CalreVik.Front.UI.Areas.Organization.Controllers;
using CalreVik.Front.UI.Controllers;
using CalreVik.Tests.Database;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace CalreVik.Tests.FrontUI.Views
{
    /// <summary>
    /// The navigation that the layouts carry for a signed-in user, with his rights kept in the session as the web host keeps them.
    /// </summary>
    [Collection("BackEnd")]
    public class LayoutNavigationTests
    {
        private readonly BackEndFixture _backEnd;

        public LayoutNavigationTests(BackEndFixture backEnd)
        {
            _backEnd = backEnd;
        }

        /// <summary>
        /// The navigation manager is passed out so the test can read the active domain the layout
        /// should preselect.
        /// </summary>
        private HttpContext SignedIn(out SimpleNavigationContextManager navigation)
        {
            return ViewRenderingTests.SignedInAdminHttpContext(_backEnd, out navigation, builder =>
            {
                // The URI generator is registered as itself so the layout's menu links can be
                // built.
                builder.RegisterType<CalreVik.Front.BLL.MVC.Navigation.UriGenerator>();
                // InstancePerLifetimeScope gives every resolve within the request one provider, so
                // rights built on the first call are the ones read back on the next.
                builder.RegisterType<WebActiveUserRightsProvider>().As<IActiveUserRightsProvider>().InstancePerLifetimeScope();
                // The decorator wraps whichever ILicenceManagementService the container resolves,
                // so only the module check changes.
                builder.RegisterDecorator<ILicenceManagementService>((c, p, inner) => ModulesLicensed.Wrap(inner));
            });
        }

        // As the try harness: the menu lists the modules that the licence allows, so the test begins behind the licence check.
        public class ModulesLicensed : DispatchProxy
        {
            /// <summary>
            /// The wrapped service that every call except the module check is forwarded to.
            /// </summary>
            private ILicenceManagementService _inner;

            public static ILicenceManagementService Wrap(ILicenceManagementService inner)
            {
                // DispatchProxy.Create returns a proxy that implements the interface. Invoke reads
                // the inner service on every call, so it is set before the proxy is returned.
                var proxy = Create<ILicenceManagementService, ModulesLicensed>();
                ((ModulesLicensed)(object)proxy)._inner = inner;
                return proxy;
            }

            /// <summary>
            /// Matching by method name makes every overload of IsModuleAvailable answer true. Any
            /// other call is invoked on the inner service with the same arguments, and an exception
            /// it throws comes back wrapped in a TargetInvocationException.
            /// </summary>
            protected override object Invoke(MethodInfo method, object[] args) =>
                method.Name == nameof(ILicenceManagementService.IsModuleAvailable) ? true : method.Invoke(_inner, args);
        }

        [Fact]
        public async Task A_page_in_the_authenticated_layout_shows_the_menu_topbar_and_profile_menu_of_the_signed_in_user()
        {
            var httpContext = SignedIn(out var navigation);
            var controller = ActivatorUtilities.CreateInstance<RecycleBinController>(httpContext.RequestServices);
            // No RouteData is set because the layout reads nothing from the route here.
            controller.ControllerContext = new ControllerContext { HttpContext = httpContext };
            var result = Assert.IsType<ViewResult>(controller.Index());

            // A view name of null means the action's default view, which is Index.
            var html = await ViewRenderingTests.Render(httpContext, "Organization", "RecycleBin", result.ViewName ?? "Index", result.Model);

            // The left menu lists the screens of the administrator's menu, the portal's metadata types among them.
            Assert.Contains("id=\"leftMenuAllContent\"", html);
            // The expected menu is built by the same services the layout uses, so its labels are
            // the ones the page should show.
            var portalMenu = httpContext.RequestServices.GetRequiredService<PortalMenuLoadingService>().InitializeUserPortalMenuInSession();
            Assert.NotEmpty(portalMenu.MetadataTypes);
            // Each label is encoded before matching because Razor writes it encoded.
            Assert.All(portalMenu.MetadataTypes, type => Assert.Contains(HtmlEncoder.Default.Encode(type.Label), html));
            // The active domain's option must be the selected one in the domain selector.
            Assert.Contains($"<option value=\"{navigation.ActiveDomain.Id}\" selected=\"selected\">", html);
            // The simple search's entry and the impact analysis management's, which the Administrator's rights open.
            var mainNavigation = httpContext.RequestServices.GetRequiredService<IMenuTypeService>().GetByName("MainNavigation");
            // The main navigation's items are read for the user's menu, the same items the top bar
            // renders.
            var menus = httpContext.RequestServices.GetRequiredService<IMenuService>().GetMenuItems(mainNavigation, true).ToList();
            // Single throws if the SimpleSearch entry is missing or duplicated, which makes the
            // test fail instead of checking the wrong entry.
            Assert.Contains($"id=\"mainmenu-{menus.Single(m => m.InternalName == "SimpleSearch").Id}\"", html);
            // The impact analysis entry is looked for under Organization, so its submenu id must
            // be on the page.
            var impactAnalysis = menus.Single(m => m.InternalName == "Organization").Children.Single(m => m.InternalName == "Organization_ImpactAnalysis");
            Assert.Contains($"id=\"submenu-{impactAnalysis.Id}\"", html);
            Assert.Contains("id=\"signOut\"", html);
            Assert.Contains("<script src=\"/lib/jquery/jquery.min.js\"></script>", html);
            Assert.Contains("<script src=\"/js/site.js\"></script>", html);
        }

        [Fact]
        public void The_marketplace_menu_answers_from_the_rights_read_back_from_the_session()
        {
            var httpContext = SignedIn(out _);
            var controller = ActivatorUtilities.CreateInstance<MenuController>(httpContext.RequestServices);
            controller.ControllerContext = new ControllerContext { HttpContext = httpContext, RouteData = new RouteData() };

            // The first call builds the rights and keeps them in the session, the second reads them back.
            var built = Assert.IsType<DomainFilterViewModel>(Assert.IsType<PartialViewResult>(controller.GetMarketplaceMenuContent()).Model);
            // The second call runs on the same context, so its rights come back from the session
            // the first call filled.
            var readBack = Assert.IsType<DomainFilterViewModel>(Assert.IsType<PartialViewResult>(controller.GetMarketplaceMenuContent()).Model);

            // Both calls must list the same domain labels in the same order.
            Assert.Equal(built.Domains.Select(d => d.Label), readBack.Domains.Select(d => d.Label));
            // Each option's Value is parsed as a domain id, and its label must be the one the
            // domain service gives that domain.
            Assert.All(readBack.Domains, d => Assert.Equal(_backEnd.Container.Resolve<IDomainService>().GetById(long.Parse(d.Value)).GetLabel(), d.Label));
        }
    }
}
