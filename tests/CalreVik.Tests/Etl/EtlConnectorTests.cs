using Autofac;
using CalreVik.Connectivity.Connection;
using CalreVik.Connectivity.Models.Parameter;
using CalreVik.Connectivity.Odi;
using CalreVik.Framework.DependencyInjection;
using Microsoft.Extensions.Configuration;
using Xunit;

namespace CalreVik.Tests.Etl;

/// <summary>
/// ETL connectors on files made by the tests, and the error of a repository that cannot be reached.
/// </summary>
public class EtlConnectorTests
{
    private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

    public EtlConnectorTests()
    {
        // The discovery services read their settings through the container the host builds.
        if (DependencyLocator.Container == null || !DependencyLocator.Container.IsRegistered<IConfiguration>())
        {
            var builder = new ContainerBuilder();
            builder.RegisterInstance<IConfiguration>(new ConfigurationBuilder().Build());
            DependencyLocator.SetContainer(builder.Build());
        }
    }

    private static ConnectivityParameters Parameters() => new() { Parameters = new List<ConnectivityParameter>() };

    [Fact]
    public void Odi_test_connection_to_an_unreachable_repository_gives_the_connector_error()
    {
        var provider = new OracleConnectionProvider("127.0.0.1:1/NOREPO", "odi", "odi", null, null, 5, Logger);
        var connector = new OdiConnectivityConnector(new OdiDiscoveryService(provider, "ODI_WORK", Logger), Parameters(), Logger);

        var result = connector.TestConnection();

        Assert.False(result.IsConnectionOk);
        var message = Assert.Single(result.ReturnMessages);
        Assert.Equal("LoggingConnectivityError", message.ScheduleMessageKey);
        Assert.Contains("ODI connection opening", message.ComplementMessage);
    }
}
