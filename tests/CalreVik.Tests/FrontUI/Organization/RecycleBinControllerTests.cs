/*
 * Runs RecycleBinController against the shared seeded back end, inside a hand-built HTTP context
 * whose session lives in an in-memory distributed cache. NewController puts one HttpContext into
 * both the accessor and the controller. Labels a test stores in the session through the accessor
 * are therefore the ones the filter actions read. Each test builds its own controller, and so
 * starts with its own empty session.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using Autofac.Extensions.DependencyInjection;
using CalreVik.Framework.Extensions;
using CalreVik.Front.BLL.Session;
using CalreVik.Front.UI.Areas.Organization.Controllers;
using CalreVik.Tests.Database;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Session;
using Microsoft.Extensions.Caching.Distributed;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging.Abstractions;
using Microsoft.Extensions.Options;
using Xunit;

namespace CalreVik.Tests.FrontUI.Organization
{
    /// <summary>
    /// Tests in the "BackEnd" collection share one BackEndFixture, and xUnit never runs them in
    /// parallel with each other.
    /// </summary>
    [Collection("BackEnd")]
    public class RecycleBinControllerTests
    {
        private readonly BackEndFixture _backEnd;

        public RecycleBinControllerTests(BackEndFixture backEnd)
        {
            _backEnd = backEnd;
        }

        /// <summary>The controller on the real back end, in a request that has a session.</summary>
        private RecycleBinController NewController(out IHttpContextAccessor accessor)
        {
            var httpContext = new DefaultHttpContext();
            // The session is marked as new and may always be established, so it starts empty and
            // accepts writes without a prior request.
            httpContext.Features.Set<ISessionFeature>(new SessionFeature
            {
                Session = new DistributedSession(new MemoryDistributedCache(Options.Create(new MemoryDistributedCacheOptions())),
                    "recycle-bin-test", TimeSpan.FromMinutes(5), TimeSpan.FromMinutes(1), () => true, NullLoggerFactory.Instance, true)
            });
            var contextAccessor = new HttpContextAccessor { HttpContext = httpContext };
            accessor = contextAccessor;
            // The Front.BLL services, as the web app's UIRegistrationsModule adds them.
            var scope = _backEnd.Container.BeginLifetimeScope(b =>
            {
                b.RegisterModule<CalreVik.Front.BLL.DependencyInjection.GlobalBLLFrontModule>();
                b.RegisterModule<CalreVik.Front.BLL.DependencyInjection.WebResourcesModule>();
                b.RegisterInstance<Microsoft.AspNetCore.Hosting.IWebHostEnvironment>(new Start.AccountControllerTests.WebRoot());
                b.RegisterInstance<IHttpContextAccessor>(contextAccessor);
            });
            // The controller's services come from this child scope, so the extra registrations
            // never reach the shared container.
            httpContext.RequestServices = new AutofacServiceProvider(scope);
            // ActivatorUtilities fills the constructor from the scope. ControllerContext must be
            // set afterwards so the controller works on this same HttpContext.
            var controller = ActivatorUtilities.CreateInstance<RecycleBinController>(httpContext.RequestServices);
            controller.ControllerContext = new ControllerContext { HttpContext = httpContext };
            return controller;
        }

        [Fact]
        public void The_type_filter_offers_the_labels_kept_in_session_in_alphabetical_order()
        {
            var controller = NewController(out var accessor);
            // The labels are stored out of order on purpose: ["Table", "Application"] must come
            // back as Application, Table.
            accessor.SetElementInSession(SessionKeys.RecycleBinMetadataTypeLabel, new List<string> { "Table", "Application" });

            var json = Assert.IsType<JsonResult>(controller.GetMetadataTypeLabelFilterChoice());

            var choices = Assert.IsType<List<SelectListItem>>(json.Value);
            Assert.Equal(new[] { "Application", "Table" }, choices.Select(c => c.Text));
            // Each choice uses its label as both its text and its value.
            Assert.Equal(choices.Select(c => c.Text), choices.Select(c => c.Value));
        }

        [Fact]
        public void A_filter_whose_labels_were_never_kept_offers_no_choice()
        {
            // Nothing was stored under the domain label key, yet the action must still answer with
            // an empty list of choices.
            var controller = NewController(out _);

            var json = Assert.IsType<JsonResult>(controller.GetDomainLabelFilterChoice());

            Assert.Empty(Assert.IsType<List<SelectListItem>>(json.Value));
        }
    }
}
