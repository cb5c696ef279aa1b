/*
 * Autofac module binding the API service interfaces to their implementations when the container is
 * built.
 */
using Autofac;
using CalreVik.Connectivity.Api.Factories;
using CalreVik.Connectivity.Api.Services;
using CalreVik.Connectivity.Api.Services.Authentication;
using CalreVik.Connectivity.Core.Connection;
using CalreVik.Framework.SettingsFile;
using CalreVik.BLL.Services.Connectivity.SqlParser;
using NLog;

namespace CalreVik.Connectivity.Api.DependencyInjection
{
    public class ApiModule : Module
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module ApiModule");
            base.Load(builder);

            // Registrations without a lifetime use the Autofac default, a new instance per
            // resolution.
            builder.RegisterType<ConnectivityService>().As<IConnectivityService>();
            builder.RegisterType<SqlParserService>().As<ISqlParserService>();
            builder.RegisterType<AdministrationService>().As<IAdministrationService>();
            builder.RegisterType<ConnectorFactory>().As<IConnectorFactory>();
            // The configuration provider is one shared instance for the whole container.
            builder.RegisterType<JsonConfigurationProvider>().As<IAppConfigurationProvider>().SingleInstance();
            // Authentication services are shared within a lifetime scope, typically one per HTTP
            // request under ASP.NET Core.
            builder.RegisterType<TokenAuthenticationService>().As<ITokenAuthenticationService>().InstancePerLifetimeScope();
            builder.RegisterType<UserManagementService>().As<IUserManagementService>().InstancePerLifetimeScope();
        }
    }
}
