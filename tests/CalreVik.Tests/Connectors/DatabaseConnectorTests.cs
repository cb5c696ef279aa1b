/*
 * Tests the database and file connectors directly, each built from a connection provider, a
 * discovery service, parameters and the shared logger, with no API involved. The PostgreSQL and
 * MariaDB tests create a uniquely named database holding one table and one view. They run test
 * connection, discover and traverse against it, check the result with AssertSmallSchema, and drop
 * the database in finally even when an assertion fails. The remaining tests need no server: they
 * check SQL Server type naming, the message a failed connection reports, and what a CSV traverse
 * returns.
 */
using Autofac;
using CalreVik.Connectivity.Connection;
using CalreVik.Connectivity.Core;
using CalreVik.Connectivity.Csv;
using CalreVik.Connectivity.MariaDB;
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Connectivity.Models.Cartography.Elements.Csv;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using CalreVik.Connectivity.Models.Parameter;
using CalreVik.Connectivity.MySQLCompatibility;
using CalreVik.Connectivity.PostgreSQL;
using CalreVik.Connectivity.SAPHana;
using CalreVik.Framework.DependencyInjection;
using MySqlConnector;
using Npgsql;
using Xunit;

namespace CalreVik.Tests.Connectors;

/// <summary>
/// Connectors against the PostgreSQL and MariaDB servers started by .ci/run (login calrevik/calrevik);
/// each test creates its own small database and drops it afterwards.
/// </summary>
public class DatabaseConnectorTests
{
    private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

    public DatabaseConnectorTests()
    {
        // A container of its own: the one another test left may have been disposed with that test.
        DependencyLocator.SetContainer(new ContainerBuilder().Build());
    }

    /// <summary>
    /// Turns key/value tuples into connector parameters. Called with none, it gives an empty list,
    /// which the database connectors here accept.
    /// </summary>
    private static ConnectivityParameters Parameters(params (string Key, string Value)[] values)
        => new() { Parameters = values.Select(v => new ConnectivityParameter { Key = v.Key, Value = v.Value }).ToList() };

    /// <summary>
    /// Expects one server element holding the database and, in the named schema, exactly one table
    /// and one view. Other schemas may exist, so only the schema is picked by name. Columns are
    /// compared in PositionNumber order, and the name column's full type must end in its length,
    /// (40).
    /// </summary>
    private static void AssertSmallSchema(global::CalreVik.Connectivity.Models.Cartography.Result.ICartographyResult result, string database, string schemaName)
    {
        var server = Assert.IsType<DBServerElement>(Assert.Single(result.CartographyElements));
        var db = Assert.Single(server.Databases);
        Assert.Equal(database, db.Name);
        var schema = Assert.Single(db.Schemata, s => s.Name == schemaName);
        var table = Assert.Single(schema.Tables);
        Assert.Equal("customer", table.Name);
        Assert.Equal(new[] { "id", "name" }, table.Columns.OrderBy(c => c.PositionNumber).Select(c => c.Name));
        Assert.EndsWith("(40)", table.Columns.Single(c => c.Name == "name").DataType.FullTypeName);
        var view = Assert.Single(schema.Views);
        Assert.Equal("customer_names", view.Name);
        Assert.Equal("name", Assert.Single(view.Columns).Name);
    }

    [Fact]
    public void PostgreSQL_discover_and_traverse_return_tables_views_and_columns()
    {
        // GUID "N" formatting is lowercase hex, so the unquoted name keeps its case when
        // PostgreSQL folds identifiers to lowercase.
        var database = "conn_pg_" + Guid.NewGuid().ToString("N")[..8];
        const string admin = "Host=localhost;Username=calrevik;Password=calrevik;Database=calrevik";
        // The database is created over a connection to the existing calrevik database, because the
        // new one does not exist yet.
        using (var c = new NpgsqlConnection(admin)) { c.Open(); new NpgsqlCommand($"CREATE DATABASE {database}", c).ExecuteNonQuery(); }
        try
        {
            using (var c = new NpgsqlConnection($"Host=localhost;Username=calrevik;Password=calrevik;Database={database}"))
            {
                c.Open();
                new NpgsqlCommand("CREATE TABLE customer (id integer NOT NULL, name varchar(40)); CREATE VIEW customer_names AS SELECT name FROM customer;", c).ExecuteNonQuery();
            }

            var provider = new PostgreSQLConnectionProvider("localhost", 5432, database, "calrevik", "calrevik", string.Empty, Logger);
            var connector = new PostgreSQLConnectivityConnector(new PostgreSQLDiscoveryService(provider, Logger), Parameters(), Logger);

            Assert.True(connector.TestConnection().IsConnectionOk);
            // Discover on this provider yields a single database element, the one the provider is
            // bound to.
            Assert.Equal(database, Assert.IsType<DatabaseElement>(Assert.Single(connector.Discover().CartographyElements)).Name);
            // Tables created without a schema land in PostgreSQL's public schema.
            AssertSmallSchema(connector.Traverse(database), database, "public");
        }
        finally
        {
            // Disposed connections stay open in the pool. Clearing the pools, together with DROP
            // ... WITH (FORCE), lets the drop succeed.
            NpgsqlConnection.ClearAllPools();
            using var c = new NpgsqlConnection(admin);
            c.Open();
            new NpgsqlCommand($"DROP DATABASE IF EXISTS {database} WITH (FORCE)", c).ExecuteNonQuery();
        }
    }

    [Fact]
    public void MariaDB_discover_and_traverse_return_tables_views_and_columns()
    {
        var database = "conn_maria_" + Guid.NewGuid().ToString("N")[..8];
        const string admin = "Server=localhost;User ID=calrevik;Password=calrevik";
        using (var c = new MySqlConnection(admin))
        {
            c.Open();
            // A single multi-statement command creates the database, switches to it with USE, and
            // creates the objects there.
            new MySqlCommand($"CREATE DATABASE {database}; USE {database}; CREATE TABLE customer (id int NOT NULL, name varchar(40)); CREATE VIEW customer_names AS SELECT name FROM customer;", c).ExecuteNonQuery();
        }
        try
        {
            var provider = new MySqlCompatibilityConnectionProvider("localhost", "calrevik", "calrevik", "3306", string.Empty, Logger);
            var connector = new MariaDBConnectivityConnector(new MariaDBDiscoveryService(provider, Logger), Parameters(), Logger);

            Assert.True(connector.TestConnection().IsConnectionOk);
            // Discover lists every database on the server, so the test only checks that its own
            // database is among them and tagged MariaDB.
            Assert.Contains(connector.Discover().CartographyElements.Cast<DatabaseElement>(), d => d.Name == database && d.Technology == "MariaDB");
            // In MariaDB a database and a schema are the same thing, so the schema carries the
            // database name.
            AssertSmallSchema(connector.Traverse(database), database, database);
        }
        finally
        {
            using var c = new MySqlConnection(admin);
            c.Open();
            new MySqlCommand($"DROP DATABASE IF EXISTS {database}", c).ExecuteNonQuery();
        }
    }

    /// <summary>
    /// Each row traces SqlDataTypeRedefinition. Decimal with precision 18 and scale 2 gives
    /// decimal(18,2), and int gets no suffix. Datetime2 keeps its scale, (7). Nvarchar with size 0
    /// becomes nvarchar(max), and varchar with size 40 and precision 0 takes its length from the
    /// size.
    /// </summary>
    [Theory]
    [InlineData("decimal", 18, 18, 2, "decimal(18,2)")]
    [InlineData("int", 10, 10, 0, "int")]
    [InlineData("datetime2", 8, 27, 7, "datetime2(7)")]
    [InlineData("nvarchar", 0, 0, 0, "nvarchar(max)")]
    [InlineData("varchar", 40, 0, 0, "varchar(40)")]
    public void Sql_Server_column_types_read_from_sys_types_get_their_full_names(string type, int length, int precision, int scale, string fullName)
    {
        // The values the column query of the SQL Server discovery service reads from sys.columns and sys.types.
        var dataType = new CalreVik.Connectivity.SqlServer.SqlServerTools(Logger).SqlDataTypeRedefinition(
            new SqlDataType { TypeName = type, Size = length, NumericPrecision = precision, NumericScale = scale });

        Assert.Equal(fullName, dataType.FullTypeName);
    }

    [Fact]
    public void Test_connection_to_a_missing_host_reports_the_connector_error()
    {
        // Nothing listens on port 1 of the local host, so opening the connection fails.
        var provider = new PostgreSQLConnectionProvider("localhost", 1, "calrevik", "calrevik", "calrevik", null, Logger);
        var connector = new PostgreSQLConnectivityConnector(new PostgreSQLDiscoveryService(provider, Logger), Parameters(), Logger);

        var result = connector.TestConnection();

        Assert.False(result.IsConnectionOk);
        // The failure comes back as one return message rather than an exception. It carries the
        // generic error key, and its complement names the step that failed.
        var message = Assert.Single(result.ReturnMessages);
        Assert.Equal("LoggingConnectivityError", message.ScheduleMessageKey);
        Assert.Contains("PostgreSQL connection opening", message.ComplementMessage);
    }

    [Fact]
    public void Test_connection_to_an_unreachable_SAP_HANA_server_reports_the_connector_error()
    {
        // Host and port are given together as host:port; port 1 again makes the connection fail to
        // open.
        var provider = new SapHanaConnectionProvider("localhost:1", "calrevik", "calrevik", Logger);
        var connector = new SapHanaConnectivityConnector(new SapHanaDiscoveryService(provider, Logger), Parameters(), Logger);

        var result = connector.TestConnection();

        Assert.False(result.IsConnectionOk);
        Assert.Contains("SAP HANA connection opening", Assert.Single(result.ReturnMessages).ComplementMessage);
    }

    [Fact]
    public void Csv_traverse_returns_the_file_content()
    {
        var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".csv");
        // Newline endings and a semicolon separator. The assertion below shows the content comes
        // back verbatim, without parsing.
        File.WriteAllText(path, "id;name\n1;Alice\n");
        try
        {
            var connector = new CsvConnectivityConnector(new CsvConnectivityService(Logger), Parameters(("Path", path)), Logger);

            // The file read is the one in the Path parameter, and the element is named after that
            // path.
            var element = Assert.IsType<CsvElement>(Assert.Single(connector.Traverse("csv").CartographyElements));

            Assert.Equal(path, element.Name);
            Assert.Equal("id;name\n1;Alice\n", element.Stream);
        }
        finally
        {
            File.Delete(path);
        }
    }
}
