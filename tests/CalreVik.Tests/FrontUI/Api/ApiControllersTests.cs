/*
 * Calls the REST API controllers in-process, with no web server, against the seeded back end that
 * the BackEnd collection fixture shares. Each controller is built from services resolved out of
 * the fixture's container. It is then given an HttpContext whose request services come from a
 * fresh Autofac lifetime scope and whose headers are the ones the test supplies. The tests check
 * the health check's plain answer, and how an action answers when the ApiTokenName and ApiToken
 * headers are absent or hold a token the application cannot read.
 */
using System.Collections.Generic;
using Autofac;
using Autofac.Extensions.DependencyInjection;
using CalreVik.BLL.Core.Factories.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Services.APITokens;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.Front.UI.Areas.Api.Controllers;
using CalreVik.Tests.Database;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Xunit;

namespace CalreVik.Tests.FrontUI.Api
{
    /// <summary>
    /// REST API controllers called in-process on the seeded back end.
    /// </summary>
    [Collection("BackEnd")]
    public class ApiControllersTests
    {
        /// <summary>
        /// Supplies every controller dependency through its Container, so all tests in the
        /// collection work on the same seeded data.
        /// </summary>
        private readonly BackEndFixture _backEnd;

        public ApiControllersTests(BackEndFixture backEnd)
        {
            _backEnd = backEnd;
        }

        private T InRequest<T>(T controller, Dictionary<string, string> headers) where T : Controller
        {
            // Each call opens its own lifetime scope, so per-scope services the action resolves
            // through RequestServices belong to this request alone.
            var context = new DefaultHttpContext { RequestServices = new AutofacServiceProvider(_backEnd.Container.BeginLifetimeScope()) };
            // Headers are copied exactly as given; an empty dictionary leaves the request with
            // none, which is how the missing-token case is built.
            foreach (var header in headers)
                context.Request.Headers[header.Key] = header.Value;
            // Setting ControllerContext is what lets the action read Request.Headers from this
            // context.
            controller.ControllerContext = new ControllerContext { HttpContext = context };
            return controller;
        }

        private HealthController NewHealthController(Dictionary<string, string> headers)
        {
            var c = _backEnd.Container;
            // The services are resolved from the root container, not from the request scope made
            // in InRequest.
            return InRequest(new HealthController(c.Resolve<IApiTokenManagementService>(), c.Resolve<IUserRoleService>(),
                c.Resolve<IUserSettingService>(), c.Resolve<FieldValueFactory>(), c.Resolve<IFieldValueEvaluator>()), headers);
        }

        [Fact]
        public void The_health_check_answers_alive()
        {
            var ok = Assert.IsType<OkObjectResult>(NewHealthController(new Dictionary<string, string>()).IsAlive());

            Assert.Equal("Alive", ok.Value);
        }

        [Fact]
        public void A_call_without_the_token_headers_is_a_bad_request_naming_both()
        {
            var c = _backEnd.Container;
            var controller = InRequest(new DomainsController(c.Resolve<IApiTokenManagementService>(), c.Resolve<IUserRoleService>(),
                c.Resolve<IUserSettingService>(), c.Resolve<FieldValueFactory>(), c.Resolve<IFieldValueEvaluator>()), new Dictionary<string, string>());

            var result = Assert.IsType<ObjectResult>(controller.Get("en"));

            Assert.Equal(400, result.StatusCode);
            // Both messages come back in one list, name first, so a request missing both headers
            // learns of both in a single answer.
            Assert.Equal(new List<string> { "Missing ApiTokenName value", "Missing ApiToken value" }, result.Value);
        }

        [Fact]
        public void A_call_with_a_token_the_application_cannot_read_is_unauthorized()
        {
            var c = _backEnd.Container;
            var controller = InRequest(new DomainsController(c.Resolve<IApiTokenManagementService>(), c.Resolve<IUserRoleService>(),
                c.Resolve<IUserSettingService>(), c.Resolve<FieldValueFactory>(), c.Resolve<IFieldValueEvaluator>()),
                new Dictionary<string, string> { ["ApiTokenName"] = "reporting", ["ApiToken"] = "not-a-token" });

            var result = Assert.IsType<ObjectResult>(controller.Get("en"));

            // A token that cannot be read gives 401, where absent headers give 400.
            Assert.Equal(401, result.StatusCode);
        }
    }
}
