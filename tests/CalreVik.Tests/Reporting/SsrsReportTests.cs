/*
 * Tests how the SSRS discovery code turns report definition XML into catalogue elements, and how
 * it reports failures. A single definition string is the base for every analysis case; some tests
 * edit it with string replacements to add parameters or change its schema namespace. The
 * constructor makes sure the shared dependency container can supply an IConfiguration before any
 * service is built. The `Service` helper builds a discovery service for a given server name. The
 * analysis tests work only from the XML passed in, and the last test points the connector at an
 * address where no server answers.
 */
using Autofac;
using CalreVik.Connectivity.Connection;
using CalreVik.Connectivity.Models.Cartography.Elements.Reporting;
using CalreVik.Connectivity.Models.Parameter;
using CalreVik.Connectivity.SSRS;
using CalreVik.Framework.Exceptions.Technical.Connectivity;
using CalreVik.Framework.DependencyInjection;
using Microsoft.Data.SqlClient;
using Microsoft.Extensions.Configuration;
using NLog;
using Xunit;

namespace CalreVik.Tests.Reporting
{
    public class SsrsReportTests
    {
        /// <summary>
        /// Registers an empty configuration only when no container exists or the existing one lacks
        /// IConfiguration, so a container already set up by the host is left in place.
        /// </summary>
        public SsrsReportTests()
        {
            // The discovery services read their settings through the container the host builds.
            if (DependencyLocator.Container == null || !DependencyLocator.Container.IsRegistered<IConfiguration>())
            {
                var builder = new ContainerBuilder();
                builder.RegisterInstance<IConfiguration>(new ConfigurationBuilder().Build());
                DependencyLocator.SetContainer(builder.Build());
            }
        }

        /// <summary>
        /// One data source, one dataset with two fields and one query, under the 2008/01 report
        /// definition namespace; only OrderId carries an rd:TypeName, so the analysis must also
        /// handle a field without one.
        /// </summary>
        private const string Rdl = @"<?xml version=""1.0"" encoding=""utf-8""?>
<Report xmlns=""http://schemas.microsoft.com/sqlserver/reporting/2008/01/reportdefinition"" xmlns:rd=""http://schemas.microsoft.com/SQLServer/reporting/reportdesigner"">
  <DataSources>
    <DataSource Name=""Sales"">
      <ConnectionProperties>
        <DataProvider>SQL</DataProvider>
        <ConnectString>Data Source=srv;Initial Catalog=sales</ConnectString>
      </ConnectionProperties>
    </DataSource>
  </DataSources>
  <DataSets>
    <DataSet Name=""Orders"">
      <Fields>
        <Field Name=""OrderId""><DataField>order_id</DataField><rd:TypeName>System.Int32</rd:TypeName></Field>
        <Field Name=""Amount""><DataField>amount</DataField></Field>
      </Fields>
      <Query>
        <DataSourceName>Sales</DataSourceName>
        <CommandText>SELECT order_id, amount FROM dbo.Orders</CommandText>
      </Query>
    </DataSet>
  </DataSets>
  <Width>6in</Width>
</Report>";

        /// <summary>
        /// Connects with SQL password authentication and fixed credentials; only the server part
        /// changes between tests.
        /// </summary>
        private static SSRSDiscoveryService Service(string server) =>
            new SSRSDiscoveryService(new SqlServerConnectionProvider(server, "u", "p", SqlAuthenticationMethod.SqlPassword), LogManager.GetCurrentClassLogger(), null);

        [Fact]
        public void A_report_definition_gives_its_data_source_query_and_fields()
        {
            var report = new DocumentElement { Name = "Orders report", Uid = "r1", InternalIdentifiant = "SSRS/Sales/Orders report" };

            var elements = Service("nowhere").AnalyzeReport(report, Rdl);

            // The data source keeps the ConnectString text unchanged as its connection string.
            var datasource = Assert.Single(elements.OfType<DatasourceElement>());
            Assert.Equal("Data Source=srv;Initial Catalog=sales", datasource.ConnectionString);
            // The dataset becomes a semantic layer named after the dataset; its fields stay in
            // document order, and each field's DataField becomes its FormuleSelect.
            var layer = Assert.Single(elements.OfType<SemanticLayerElement>());
            Assert.Equal("Orders", layer.Name);
            Assert.Equal(new[] { "OrderId", "Amount" }, layer.SemanticLayerObjects.Select(o => o.Name));
            Assert.Equal("order_id", layer.SemanticLayerObjects[0].FormuleSelect);
            // The query is checked on the report passed in rather than in the returned list, so
            // AnalyzeReport attaches it to that report.
            var query = Assert.Single(report.Queries);
            Assert.Equal("SELECT order_id, amount FROM dbo.Orders", query.Sql);
        }

        [Fact]
        public void A_report_definition_keeps_each_of_its_parameters()
        {
            // Replacing the opening Width tag puts the new ReportParameters block just before
            // Width, which the base string contains once.
            var definition = ReportXml.GetReportXml(Rdl.Replace("<Width>", @"<ReportParameters>
    <ReportParameter Name=""Year""><DataType>Integer</DataType><Prompt>Year</Prompt></ReportParameter>
    <ReportParameter Name=""Region""><DataType>String</DataType><Prompt>Region</Prompt></ReportParameter>
  </ReportParameters>
  <Width>"));

            // Serializing to JSON lets the test check the parameter names without relying on the
            // members of the parameter type.
            var parameters = System.Text.Json.JsonSerializer.Serialize(definition.ReportParameters);
            Assert.Contains("\"Name\":\"Year\"", parameters);
            Assert.Contains("\"Name\":\"Region\"", parameters);
        }

        [Fact]
        public void A_definition_in_another_schema_leaves_a_warning_on_the_report()
        {
            var report = new DocumentElement { Name = "Old", Uid = "r2" };

            // Only the report definition namespace contains "2008/01", so this replacement moves
            // the whole document to the 2005/01 schema and leaves the rd namespace unchanged.
            var elements = Service("nowhere").AnalyzeReport(report, Rdl.Replace("2008/01", "2005/01"));

            // An unsupported schema produces no elements; the failure is recorded as a warning on
            // the report instead of being thrown.
            Assert.Empty(elements);
            Assert.Contains(report.MessageElements.WarningMessages, m => m.Key == "DocumentAnalysisError");
        }

        [Fact]
        public void A_report_server_that_is_not_there_fails_with_the_connector_error()
        {
            // The SqlClient address points at loopback port 1, where no server is expected to
            // answer.
            var connector = new SSRSConnectivityConnector(Service("tcp:127.0.0.1,1"), new ConnectivityParameters(), LogManager.GetCurrentClassLogger());

            // TestConnection reports the failure in its result, whereas Discover in the same state
            // throws an exception tagged with the SSRS technology.
            var test = connector.TestConnection();
            Assert.False(test.IsConnectionOk);
            Assert.Contains(test.ReturnMessages, m => m.ScheduleMessageKey == "LoggingConnectivityError");
            var error = Assert.Throws<ConnectivityConnectionException>(() => connector.Discover());
            Assert.Equal("SSRS", error.ScheduleTechnology);
        }
    }
}
