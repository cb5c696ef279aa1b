using Autofac;
using Autofac.Extensions.DependencyInjection;
using CalreVik.BLL.Core.DependencyInjection;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.DependencyInjection;
using CalreVik.BLL.Services.Licence;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Framework.SettingsFile;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using Xunit;

namespace CalreVik.Tests.Database
{
    public class ContainerTests : System.IDisposable
    {
        // Building hands the container to the static DependencyLocator; it is disposed with the test.
        public void Dispose() => DependencyLocator.SetContainer(null);

        /// <summary>
        /// The back end's container as the web host builds it, on the given database.
        /// </summary>
        public static IContainer BuildBackEnd(PostgreSqlDatabase database)
        {
            // As Startup: the services it adds for the back end, then ConfigureContainer's modules.
            var services = new ServiceCollection();
            services.AddSingleton<IOptions<ApplicationConfigurationObject>>(Options.Create(database.Configuration));
            services.AddSingleton<CalreVik.Framework.Net.GenericHttpClient.IHttpClientProvider, CalreVik.Framework.Net.GenericHttpClient.DefaultHttpClientProvider>();
            services.AddMemoryCache();
            services.AddLogging();
            var builder = new ContainerBuilder();
            builder.Populate(services);
            builder.RegisterModule<GlobalBLLCoreModule>();
            builder.RegisterModule<GlobalBLLServicesModule>();
            builder.RegisterType<JsonConfigurationProvider>().As<IAppConfigurationProvider>();
            // The web host's WebAuthenticationModule gives the request's context; here, the plain one.
            builder.RegisterType<CalreVik.BLL.Core.Authentication.SimpleNavigationContextManager>().As<CalreVik.BLL.Core.Authentication.INavigationContextManager>().InstancePerLifetimeScope();

            // Building runs the startables: the schema, the seeding, the caches.
            return builder.Build();
        }

        [Fact]
        public void The_back_end_container_builds_on_a_fresh_database_and_resolves_its_central_services()
        {
            using var database = new PostgreSqlDatabase(applySchema: false);
            using var container = BuildBackEnd(database);
            // The host creates its hosted services first, before Startup.Configure runs.
            Assert.NotEmpty(container.Resolve<System.Collections.Generic.IEnumerable<Microsoft.Extensions.Hosting.IHostedService>>());

            Assert.NotNull(container.Resolve<IMetadataInstanceService>());
            Assert.NotNull(container.Resolve<IMenuService>());
            Assert.NotNull(container.Resolve<ILicenceManagementService>());
        }
    }
}
