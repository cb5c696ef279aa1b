using Autofac;
using CalreVik.Connectivity.Models.Parameter;
using CalreVik.Connectivity.QlikSense;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Framework.Exceptions.Technical.Connectivity;
using Microsoft.Extensions.Configuration;
using NLog;
using Xunit;

namespace CalreVik.Tests.Reporting
{
    public class QlikSenseDiscoveryTests
    {
        public QlikSenseDiscoveryTests()
        {
            // The discovery services read their settings through the container the host builds.
            if (DependencyLocator.Container == null || !DependencyLocator.Container.IsRegistered<IConfiguration>())
            {
                var builder = new ContainerBuilder();
                builder.RegisterInstance<IConfiguration>(new ConfigurationBuilder().Build());
                DependencyLocator.SetContainer(builder.Build());
            }
        }

        [Fact]
        public void A_tenant_that_cannot_be_reached_fails_the_discovery_instead_of_giving_no_spaces()
        {
            var provider = new QlikSenseConnectionProvider { ServerName = $"127.0.0.1:{TableauConnectionTests.FreePort()}", ApiKey = "key" };
            var service = new QlikSenseDiscoveryService(provider, LogManager.GetCurrentClassLogger(), null);
            var connector = new QlikSenseConnectivityConnector(service, new ConnectivityParameters(), LogManager.GetCurrentClassLogger());

            var error = Assert.Throws<ConnectivityConnectionException>(() => connector.Discover());
            Assert.Equal("Qlik Sense", error.ScheduleTechnology);
        }
    }
}
