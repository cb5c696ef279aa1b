/*
 * Builds a controller of the requested type as if MVC had created it for the signed-in admin. A
 * child scope of the back-end container adds the front modules and per-request instances. The
 * admin's context is initialized through IUserContextManager before the controller is activated
 * and given its context, temp data and URL helper.
 */
using System;
using Autofac;
using Autofac.Extensions.DependencyInjection;
using CalreVik.BLL.Core.Authentication;
using CalreVik.Front.BLL.DependencyInjection;
using CalreVik.Tests.Database;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Routing;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.AspNetCore.Routing;
using Microsoft.AspNetCore.Session;
using Microsoft.Extensions.Caching.Distributed;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging.Abstractions;
using Microsoft.Extensions.Options;

namespace CalreVik.Tests.FrontUI.Administration
{
    /// <summary>
    /// A request of the seeded admin, signed in (navigation context in the session), with the front modules the web
    /// host adds; the controller is created from the request's services as MVC does.
    /// </summary>
    internal static class AdministrationRequest
    {
        /// <summary>
        /// Uses the web root from AccountControllerTests when the test does not need its own.
        /// </summary>
        public static T NewController<T>(BackEndFixture backEnd, params object[] arguments) where T : Controller =>
            NewController<T>(backEnd, new Start.AccountControllerTests.WebRoot(), arguments);

        public static T NewController<T>(BackEndFixture backEnd, Microsoft.AspNetCore.Hosting.IWebHostEnvironment webRoot, params object[] arguments)
            where T : Controller
        {
            var httpContext = new DefaultHttpContext();
            // A distributed session over an in-memory cache gives the request a working session
            // without the session middleware, so code keeping the navigation context in the
            // session has somewhere to write.
            httpContext.Features.Set<ISessionFeature>(new SessionFeature
            {
                Session = new DistributedSession(new MemoryDistributedCache(Options.Create(new MemoryDistributedCacheOptions())),
                    "administration-test", TimeSpan.FromMinutes(5), TimeSpan.FromMinutes(1), () => true, NullLoggerFactory.Instance, true)
            });
            var scope = backEnd.Container.BeginLifetimeScope(builder =>
            {
                builder.RegisterModule<GlobalBLLFrontModule>();
                builder.RegisterModule<WebResourcesModule>();
                builder.RegisterModule<WebAuthenticationModule>();
                // Registered in this scope, the accessor lets services that read the current
                // request see this same context.
                builder.RegisterInstance(new HttpContextAccessor { HttpContext = httpContext }).As<IHttpContextAccessor>();
                builder.RegisterInstance(webRoot);
                builder.RegisterInstance<ITempDataDictionaryFactory>(new TempDataDictionaryFactory(new NoTempDataStore()));
                // The web app's Startup registers UriGenerator over ASP.NET Core's link generator.
                builder.RegisterInstance(new ServiceCollection().AddLogging().AddRouting().BuildServiceProvider().GetRequiredService<LinkGenerator>());
                builder.RegisterType<CalreVik.Front.BLL.MVC.Navigation.UriGenerator>();
            });
            var services = new AutofacServiceProvider(scope);
            // RequestServices points at the same scope, so anything resolved from the context
            // shares the registrations above.
            httpContext.RequestServices = services;
            var admin = scope.Resolve<CalreVik.BLL.Core.Services.Abstractions.IUserService>().GetByLogin("Admin");
            scope.Resolve<IUserContextManager>().InitializeContextForUser(admin);

            // ActivatorUtilities fills constructor parameters from the given arguments first and
            // takes the rest from the scope's services.
            var controller = ActivatorUtilities.CreateInstance<T>(services, arguments);
            controller.ControllerContext = new ControllerContext { HttpContext = httpContext };
            controller.TempData = new TempDataDictionary(httpContext, new NoTempDataStore());
            // These are set by hand because the controller is not created by the MVC pipeline; the
            // URL helper is built over empty route data.
            controller.Url = UrlHelper();
            return controller;
        }

        public static IUrlHelper UrlHelper() =>
            new UrlHelper(new ActionContext(new DefaultHttpContext(), new RouteData(), new Microsoft.AspNetCore.Mvc.Abstractions.ActionDescriptor()));
    }
}
