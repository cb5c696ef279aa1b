/*
 * Registers the three API services in Autofac as single instances, so each interface resolves to
 * one shared object for the container's life. Startup loads this module beside the framework
 * modules.
 */
using Autofac;
using CalreVik.Connectivity.Api.Services;
using CalreVik.Framework.Logging.NLog.Internal;
using System.Security.Claims;
using CalreVik.Connectivity.Api.Settings;

using NLog;

namespace CalreVik.Connectivity.Api.DependencyInjection
{
    public class ApiModule : Module
    {

        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<ConnectivityService>().As<IConnectivityService>().SingleInstance();
            builder.RegisterType<AdministrationService>().As<IAdministrationService>().SingleInstance();

            builder.RegisterType<ConfigurationService>().As<IConfigurationService>().SingleInstance();
        }
    }
}
