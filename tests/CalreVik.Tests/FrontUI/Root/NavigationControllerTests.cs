/*
 * Checks that NavigationController.ChangeDomainFromAdvancedModuleMenu answers with JSON that holds
 * the dashboard's URL. It is given a domain the seeded admin owns and a current URL with no id
 * segment. The controller comes from the shared BackEnd collection fixture, with its request
 * services wrapped so that URL generation gives a known string.
 */
using System;
using System.Linq;
using Autofac;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.Security;
using CalreVik.Front.UI.Controllers;
using CalreVik.Tests.Database;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Routing;
using Xunit;
using static CalreVik.Tests.FrontUI.Import.ScheduleControllerTests;

namespace CalreVik.Tests.FrontUI.Root
{
    [Collection("BackEnd")]
    public class NavigationControllerTests
    {
        private readonly BackEndFixture _backEnd;

        public NavigationControllerTests(BackEndFixture backEnd)
        {
            _backEnd = backEnd;
        }

        [Fact]
        public void Changing_the_domain_from_an_advanced_module_page_without_an_id_in_its_url_sends_the_user_home()
        {
            var controller = Administration.AdministrationRequest.NewController<NavigationController>(_backEnd);
            var services = controller.HttpContext.RequestServices;
            // Answers IUrlHelper.Action with "/{controller}/{action}" taken from the
            // UrlActionContext, so a redirect to Dashboard's Index comes out as
            // "/Dashboard/Index", the value asserted below; any other member gives null.
            var urlHelper = Answering<IUrlHelper>.With((method, args) => method.Name == nameof(IUrlHelper.Action)
                ? $"/{((UrlActionContext)args[0]).Controller}/{((UrlActionContext)args[0]).Action}" : null);
            // Hands out that helper for IUrlHelper and passes every other type to the provider
            // captured above; capturing it first keeps the fallback from calling back into this
            // wrapper.
            controller.HttpContext.RequestServices = Answering<IServiceProvider>.With((method, args) => (Type)args[0] == typeof(IUrlHelper) ? urlHelper : services.GetService((Type)args[0]));
            var admin = _backEnd.Container.Resolve<IUserService>().GetByLogin("Admin");
            var domainId = _backEnd.Container.Resolve<IUserSecurityService>().GetOwnedRoleAndDomains(admin).First().DomainId.Value;
            const string currentUrl = "/AdvancedModule/MetadataGrid/ShowTypeServer";

            var result = Assert.IsType<JsonResult>(controller.ChangeDomainFromAdvancedModuleMenu(domainId, currentUrl));

            Assert.Equal("/Dashboard/Index", result.Value);
        }
    }
}
