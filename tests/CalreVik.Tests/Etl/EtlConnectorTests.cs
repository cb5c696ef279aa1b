/*
 * Writes small ETL projects to disk and runs the Dbt, Talend, SSIS, Stambia and Genio connectors
 * on them, asserting the cartography elements they return: projects, treatments, transformations,
 * and the tables and columns these read and write. The Odi test instead expects a reported error
 * from a repository that cannot be reached. Each file-based test writes into its own temporary
 * folder, deleted in a finally block so that a failing assert still cleans up. The constructor
 * makes sure the static DependencyLocator can give an IConfiguration before any connector runs.
 * PackageXml and JoinPackageXml are package templates that the SSIS tests change by string
 * replacement before writing them.
 */
using Autofac;
using CalreVik.Connectivity.Connection;
using CalreVik.Connectivity.Models.Parameter;
using CalreVik.Connectivity.Dbt;
using CalreVik.Connectivity.Genio;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using CalreVik.Connectivity.Models.Cartography.Elements.ETL;
using CalreVik.Connectivity.Odi;
using CalreVik.Connectivity.Stambia;
using CalreVik.Connectivity.Talend;
using CalreVik.Framework.DependencyInjection;
using Microsoft.Extensions.Configuration;
using Xunit;

namespace CalreVik.Tests.Etl;

/// <summary>
/// ETL connectors on files made by the tests, and the error of a repository that cannot be reached.
/// </summary>
public class EtlConnectorTests
{
    /// <summary>
    /// One logger that every path provider, discovery service, connector and context manager built
    /// here receives as a constructor argument.
    /// </summary>
    private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

    /// <summary>
    /// Runs for each test instance. A container already set on the static DependencyLocator, such
    /// as one another test class built, is kept if it has an IConfiguration registered. Otherwise a
    /// container holding only an empty configuration replaces it.
    /// </summary>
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

    /// <summary>
    /// An empty parameter list. The connectors get their folders or connection from the provider
    /// objects passed to them instead.
    /// </summary>
    private static ConnectivityParameters Parameters() => new() { Parameters = new List<ConnectivityParameter>() };

    private static string NewFolder()
    {
        // A unique folder under the system temp path, named "etl_" plus the first 8 of the 32 hex
        // digits that a new GUID gives in "N" format. The random part keeps tests from colliding
        // when they run in parallel.
        var folder = Path.Combine(Path.GetTempPath(), "etl_" + Guid.NewGuid().ToString("N")[..8]);
        Directory.CreateDirectory(folder);
        return folder;
    }

    [Fact]
    public void Dbt_traverse_of_a_manifest_gives_its_models_with_their_columns()
    {
        var folder = NewFolder();
        try
        {
            var manifest = Path.Combine(folder, "manifest.json");
            // The manifest links the model and its source both ways. The model's depends_on and
            // parent_map name the source, and child_map lists the model under the source. The last
            // assert reads this back as the model being a child treatment of the source.
            File.WriteAllText(manifest, """
            {
              "metadata": { "adapter_type": "postgres", "project_name": "shop" },
              "sources": {
                "source.shop.raw.orders": { "source_name": "raw", "name": "orders", "identifier": "orders", "relation_name": "\"db\".\"raw\".\"orders\"",
                                            "schema": "raw", "database": "db", "description": "orders as loaded" }
              },
              "nodes": {
                "model.shop.stg_orders": { "name": "stg_orders", "package_name": "shop", "original_file_path": "models/stg_orders.sql",
                                           "raw_code": "select id, amount from {{ source('raw', 'orders') }}", "relation_name": "\"db\".\"public\".\"stg_orders\"",
                                           "database": "db", "schema": "public", "description": "staged orders", "columns": {},
                                           "depends_on": { "macros": [], "nodes": [ "source.shop.raw.orders" ] } }
              },
              "macros": {},
              "child_map": { "source.shop.raw.orders": [ "model.shop.stg_orders" ], "model.shop.stg_orders": [] },
              "parent_map": { "source.shop.raw.orders": [], "model.shop.stg_orders": [ "source.shop.raw.orders" ] }
            }
            """);
            // Adds a compiled copy of the model under
            // compiled/<project_name>/<original_file_path>, holding plain SQL in place of the raw
            // code's source() call. The third Dbt test covers a project without this folder.
            Directory.CreateDirectory(Path.Combine(folder, "compiled", "shop", "models"));
            File.WriteAllText(Path.Combine(folder, "compiled", "shop", "models", "stg_orders.sql"), "select id, amount from raw.orders");

            var connector = new DbtConnectivityConnector(new DbtDiscoveryService(new DbtProvider(folder, Logger), Logger), Parameters(), Logger);
            // Discover is expected to return one project named after metadata.project_name.
            // Traverse is given the manifest path itself.
            Assert.Equal("shop", Assert.IsType<ProjectElement>(Assert.Single(connector.Discover().CartographyElements)).Name);

            var project = Assert.IsType<ProjectElement>(Assert.Single(connector.Traverse(manifest).CartographyElements));
            // Treatments are named by the manifest's unique ids. Column transformations append the
            // column name, e.g. model.shop.stg_orders.id, even though the model's columns map is
            // empty.
            var model = Assert.Single(project.Treatments, t => t.Name == "model.shop.stg_orders");
            Assert.Equal("staged orders", model.ProviderComment);
            Assert.Contains(model.TargetTransformations, t => t.Name == "model.shop.stg_orders.id");
            Assert.Contains(project.Treatments.Single(t => t.Name == "source.shop.raw.orders").Treatments, t => t == model);
        }
        finally
        {
            Directory.Delete(folder, true);
        }
    }

    [Fact]
    public void Dbt_discover_skips_other_json_files_and_reads_a_manifest_with_a_composite_unique_key()
    {
        var folder = NewFolder();
        try
        {
            // An unrelated JSON file whose top level is an array, as tools leave in project subfolders.
            Directory.CreateDirectory(Path.Combine(folder, "logs"));
            File.WriteAllText(Path.Combine(folder, "logs", "runs.json"), """[ { "run": 1 } ]""");
            // The model's unique_key is a list of two columns rather than one name. Discover must
            // read this manifest, skip the array-topped logs/runs.json, and still return the
            // single project.
            File.WriteAllText(Path.Combine(folder, "manifest.json"), """
            {
              "metadata": { "adapter_type": "postgres", "project_name": "shop" },
              "sources": {},
              "nodes": {
                "model.shop.orders": { "name": "orders", "package_name": "shop", "original_file_path": "models/orders.sql",
                                       "raw_code": "select 1 as id", "relation_name": "db.public.orders", "database": "db", "schema": "public",
                                       "config": { "materialized": "incremental", "incremental_strategy": "merge", "unique_key": [ "id", "day" ] },
                                       "columns": {}, "depends_on": { "macros": [], "nodes": [] } }
              },
              "macros": {},
              "child_map": { "model.shop.orders": [] },
              "parent_map": { "model.shop.orders": [] }
            }
            """);

            var connector = new DbtConnectivityConnector(new DbtDiscoveryService(new DbtProvider(folder, Logger), Logger), Parameters(), Logger);

            Assert.Equal("shop", Assert.IsType<ProjectElement>(Assert.Single(connector.Discover().CartographyElements)).Name);
        }
        finally
        {
            Directory.Delete(folder, true);
        }
    }

    [Fact]
    public void Dbt_traverse_of_raw_models_resolves_refs_tags_and_macro_lists()
    {
        var folder = NewFolder();
        try
        {
            var manifest = Path.Combine(folder, "manifest.json");
            // No compiled folder: the raw code is resolved. stg_orders comes first and its name ends with "orders";
            // report uses whitespace-control tags; pick is called with a positional list and a keyword argument.
            File.WriteAllText(manifest, """
            {
              "metadata": { "adapter_type": "postgres", "project_name": "shop" },
              "sources": {},
              "nodes": {
                "model.shop.stg_orders": { "name": "stg_orders", "package_name": "shop", "original_file_path": "models/stg_orders.sql",
                                           "raw_code": "select id from db.staging.raw_orders", "relation_name": "db.staging.stg_orders",
                                           "database": "db", "schema": "staging", "columns": {}, "depends_on": { "macros": [], "nodes": [] } },
                "model.shop.orders": { "name": "orders", "package_name": "shop", "original_file_path": "models/orders.sql",
                                       "raw_code": "select id from db.sales.raw", "relation_name": "db.sales.orders",
                                       "database": "db", "schema": "sales", "columns": {}, "depends_on": { "macros": [], "nodes": [] } },
                "model.shop.report": { "name": "report", "package_name": "shop", "original_file_path": "models/report.sql",
                                       "raw_code": "{%- set unused = 1 -%}\nselect id from {{ ref('orders') }}", "relation_name": "db.sales.report",
                                       "database": "db", "schema": "sales", "columns": {}, "depends_on": { "macros": [], "nodes": [ "model.shop.orders" ] } },
                "model.shop.picked": { "name": "picked", "package_name": "shop", "original_file_path": "models/picked.sql",
                                       "raw_code": "select {{ pick([\"id\", \"day\"], tbl=\"db.sales.orders\") }}", "relation_name": "db.sales.picked",
                                       "database": "db", "schema": "sales", "columns": {}, "depends_on": { "macros": [ "macro.shop.pick" ], "nodes": [] } }
              },
              "macros": {
                "macro.shop.pick": { "name": "pick", "macro_sql": "{% macro pick(cols, tbl) %}\n{% for c in cols %}{{ c }}{% endfor %} from {{ tbl }}\n{%- endmacro %}",
                                     "depends_on": { "macros": [] } }
              },
              "child_map": { "model.shop.stg_orders": [], "model.shop.orders": [ "model.shop.report" ], "model.shop.report": [], "model.shop.picked": [] },
              "parent_map": { "model.shop.stg_orders": [], "model.shop.orders": [], "model.shop.report": [ "model.shop.orders" ], "model.shop.picked": [] }
            }
            """);

            var connector = new DbtConnectivityConnector(new DbtDiscoveryService(new DbtProvider(folder, Logger), Logger), Parameters(), Logger);
            // With no compiled folder, Traverse must resolve the raw code itself, including the
            // ref() call, the whitespace-control tags and the macro call.
            var project = Assert.IsType<ProjectElement>(Assert.Single(connector.Traverse(manifest).CartographyElements));

            // stg_orders is declared before orders and its name also ends with "orders". So
            // ref('orders') must match the exact model name, and the report's id column is
            // expected to come from the table named orders.
            var report = project.Treatments.Single(t => t.Name == "model.shop.report");
            var id = report.TargetTransformations.Single(t => t.Name == "model.shop.report.id");
            Assert.Equal("orders", Assert.IsType<ColumnElement>(Assert.Single(id.GetSourceElements())).TableOrView.Name);
            // The picked model only has to be present. Its pick() call, with a positional list and
            // a keyword argument, must not stop the traversal.
            Assert.Contains(project.Treatments, t => t.Name == "model.shop.picked");
        }
        finally
        {
            Directory.Delete(folder, true);
        }
    }

    [Fact]
    public void Talend_traverse_of_a_job_gives_the_tables_its_query_reads_and_its_output_writes()
    {
        var folder = NewFolder();
        try
        {
            // The project's xmi:id "_prj1" is the value later given to Traverse to select this
            // project.
            File.WriteAllText(Path.Combine(folder, "talend.project"), """
            <xmi:XMI xmi:version="2.0" xmlns:xmi="http://www.omg.org/XMI" xmlns:TalendProperties="http://www.talend.org/properties">
              <TalendProperties:Project xmi:id="_prj1" label="SALES" productVersion="8.0.1"/>
            </xmi:XMI>
            """);
            Directory.CreateDirectory(Path.Combine(folder, "process"));
            // The .properties file gives the job its label and description, which the asserts
            // expect as the treatment's Name and ProviderComment.
            File.WriteAllText(Path.Combine(folder, "process", "LoadOrders_0.1.properties"), """
            <xmi:XMI xmi:version="2.0" xmlns:xmi="http://www.omg.org/XMI" xmlns:TalendProperties="http://www.talend.org/properties">
              <TalendProperties:Property xmi:id="_p1" id="_job1" label="LoadOrders" description="copies the orders">
                <additionalProperties key="created_date" value="2024-01-02T10:00:00"/>
                <additionalProperties key="modified_date" value="2024-02-03T11:00:00"/>
              </TalendProperties:Property>
            </xmi:XMI>
            """);
            // In the .item file the query sits in quotes written as &quot; entities. tDBOutput's
            // TABLE refers to the context parameter target. tWarn also has a TABLE parameter but
            // is not an output. The FLOW connection row1 links the input to the output by their
            // UNIQUE_NAME values.
            File.WriteAllText(Path.Combine(folder, "process", "LoadOrders_0.1.item"), """
            <talendfile:ProcessType xmlns:talendfile="platform:/resource/org.talend.model/model/TalendFile.xsd" defaultContext="Default">
              <context name="Default"><contextParameter name="target" value="orders_copy"/></context>
              <node componentName="tDBInput">
                <elementParameter name="UNIQUE_NAME" value="tDBInput_1"/>
                <elementParameter name="QUERY" value="&quot;SELECT o.id, o.amount, c.name FROM orders o JOIN customers c ON c.id = o.customer_id&quot;"/>
              </node>
              <node componentName="tDBOutput">
                <elementParameter name="UNIQUE_NAME" value="tDBOutput_1"/>
                <elementParameter name="TABLE" value="context.target"/>
              </node>
              <node componentName="tWarn">
                <elementParameter name="UNIQUE_NAME" value="tWarn_1"/>
                <elementParameter name="TABLE" value="&quot;ignored&quot;"/>
              </node>
              <connection connectorName="FLOW" label="row1" source="tDBInput_1" target="tDBOutput_1"/>
            </talendfile:ProcessType>
            """);

            var connector = new TalendConnectivityConnector(new TalendDiscoveryService(new TalendPathProvider(folder, Logger), Logger), Parameters(), Logger);
            var project = Assert.IsType<ProjectElement>(Assert.Single(connector.Traverse("_prj1").CartographyElements));

            var job = Assert.Single(project.Treatments);
            Assert.Equal("LoadOrders", job.Name);
            Assert.Equal("copies the orders", job.ProviderComment);
            // Transformations are named as the job label, " - ", then the component's UNIQUE_NAME.
            var input = job.TargetTransformations.Single(t => t.Name == "LoadOrders - tDBInput_1");
            var output = job.TargetTransformations.Single(t => t.Name == "LoadOrders - tDBOutput_1");
            // The aliases o and c must resolve to their tables. Sorted, the three selected columns
            // are customers.name, orders.amount and orders.id; the joined customer_id in the ON
            // clause is not among them.
            Assert.Equal(new[] { "customers.name", "orders.amount", "orders.id" },
                input.SourceColumns.Select(c => c.TableOrView.Name + "." + c.Name).Order());
            // context.target is replaced by its value in the Default context, orders_copy, which
            // becomes the output's one target table.
            Assert.Equal("orders_copy", Assert.Single(output.TargetTables).Name);
            // The FLOW connection becomes the output's single source transformation, the same
            // object as the input transformation.
            Assert.Same(input, Assert.Single(output.SourceTransformations));
            // A TABLE parameter alone does not make a target: tWarn is expected to write no table.
            Assert.Empty(job.TargetTransformations.Single(t => t.Name == "LoadOrders - tWarn_1").TargetTables);
        }
        finally
        {
            Directory.Delete(folder, true);
        }
    }

    /// <summary>
    /// Writes a Talend project with one job whose context holds the given parameters and whose output writes the given table.
    /// </summary>
    private static void WriteTalendProject(string folder, string contextParameters, string table)
    {
        File.WriteAllText(Path.Combine(folder, "talend.project"), """
        <xmi:XMI xmi:version="2.0" xmlns:xmi="http://www.omg.org/XMI" xmlns:TalendProperties="http://www.talend.org/properties">
          <TalendProperties:Project xmi:id="_prj1" label="SALES" productVersion="8.0.1"/>
        </xmi:XMI>
        """);
        Directory.CreateDirectory(Path.Combine(folder, "process"));
        File.WriteAllText(Path.Combine(folder, "process", "LoadOrders_0.1.properties"), """
        <xmi:XMI xmi:version="2.0" xmlns:xmi="http://www.omg.org/XMI" xmlns:TalendProperties="http://www.talend.org/properties">
          <TalendProperties:Property xmi:id="_p1" id="_job1" label="LoadOrders" description="copies the orders">
            <additionalProperties key="created_date" value="2024-01-02T10:00:00"/>
            <additionalProperties key="modified_date" value="2024-02-03T11:00:00"/>
          </TalendProperties:Property>
        </xmi:XMI>
        """);
        // An interpolated raw string. contextParameters is inserted as XML inside the Default
        // context element, and table becomes the TABLE value of the single tDBOutput node.
        File.WriteAllText(Path.Combine(folder, "process", "LoadOrders_0.1.item"), $"""
        <talendfile:ProcessType xmlns:talendfile="platform:/resource/org.talend.model/model/TalendFile.xsd" defaultContext="Default">
          <context name="Default">{contextParameters}</context>
          <node componentName="tDBOutput">
            <elementParameter name="UNIQUE_NAME" value="tDBOutput_1"/>
            <elementParameter name="TABLE" value="{table}"/>
          </node>
        </talendfile:ProcessType>
        """);
    }

    [Fact]
    public void Talend_context_parameter_whose_name_begins_with_another_resolves_to_its_own_value()
    {
        var folder = NewFolder();
        try
        {
            // out is a prefix of out_table. Replacing context.out first would leave
            // "staging_table", but the full name is expected to map to orders_copy.
            WriteTalendProject(folder, """<contextParameter name="out" value="staging"/><contextParameter name="out_table" value="orders_copy"/>""", "context.out_table");

            var connector = new TalendConnectivityConnector(new TalendDiscoveryService(new TalendPathProvider(folder, Logger), Logger), Parameters(), Logger);
            var project = Assert.IsType<ProjectElement>(Assert.Single(connector.Traverse("_prj1").CartographyElements));

            Assert.Equal("orders_copy", Assert.Single(Assert.Single(Assert.Single(project.Treatments).TargetTransformations).TargetTables).Name);
        }
        finally
        {
            Directory.Delete(folder, true);
        }
    }

    [Fact]
    public void Talend_traverse_of_two_copies_of_a_project_gives_each_job_its_transformations_once()
    {
        var folder = NewFolder();
        try
        {
            // Both copies carry the same project id "_prj1", so Traverse("_prj1") is expected to
            // return two projects.
            foreach (var copy in new[] { "v1", "v2" })
            {
                Directory.CreateDirectory(Path.Combine(folder, copy));
                WriteTalendProject(Path.Combine(folder, copy), """<contextParameter name="target" value="orders_copy"/>""", "context.target");
            }

            var connector = new TalendConnectivityConnector(new TalendDiscoveryService(new TalendPathProvider(folder, Logger), Logger), Parameters(), Logger);
            var projects = connector.Traverse("_prj1").CartographyElements.OfType<ProjectElement>().ToList();

            Assert.Equal(2, projects.Count);
            // Each project's one job must have exactly one transformation, not one for each copy
            // of the project found.
            Assert.All(projects, p => Assert.Single(Assert.Single(p.Treatments).TargetTransformations));
        }
        finally
        {
            Directory.Delete(folder, true);
        }
    }

    [Fact]
    public void Talend_discover_under_a_relative_root_finds_the_project_of_a_subfolder()
    {
        // A root given relative to the working directory, with the project one level down.
        var root = "etl_" + Guid.NewGuid().ToString("N")[..8];
        // The root stays relative, so the folder is created and deleted under the process working
        // directory rather than the temp folder.
        try
        {
            Directory.CreateDirectory(Path.Combine(root, "sales"));
            WriteTalendProject(Path.Combine(root, "sales"), """<contextParameter name="target" value="orders_copy"/>""", "context.target");

            var connector = new TalendConnectivityConnector(new TalendDiscoveryService(new TalendPathProvider(root, Logger), Logger), Parameters(), Logger);

            // The project lies in the sales subfolder, one level below the root, and Discover is
            // expected to find it and name it by its label SALES.
            Assert.Equal("SALES", Assert.IsType<ProjectElement>(Assert.Single(connector.Discover().CartographyElements)).Name);
        }
        finally
        {
            Directory.Delete(root, true);
        }
    }

    /// <summary>
    /// A package template with one data flow, Copy. Read takes its table from the User::Source
    /// variable through the package connection srv.Sales. Write writes [dw].[OrdersCopy] through a
    /// project connection whose id ends in ":external". The Output path joins Read's output to
    /// Write's input. Tests vary it by adding files or replacing substrings.
    /// </summary>
    private const string PackageXml = """
    <?xml version="1.0"?>
    <DTS:Executable xmlns:DTS="www.microsoft.com/SqlServer/Dts" DTS:refId="Package" DTS:ExecutableType="Microsoft.Package" DTS:ObjectName="LoadOrders" DTS:DTSID="{BBBBBBBB-0000-0000-0000-000000000001}" DTS:Description="loads the orders">
      <DTS:ConnectionManagers>
        <DTS:ConnectionManager DTS:refId="Package.ConnectionManagers[srv.Sales]" DTS:ObjectName="srv.Sales" DTS:DTSID="{CCCCCCCC-0000-0000-0000-000000000001}" DTS:CreationName="OLEDB">
          <DTS:ObjectData><DTS:ConnectionManager DTS:ConnectionString="Data Source=srv;Initial Catalog=Sales;Provider=SQLNCLI11.1;" /></DTS:ObjectData>
        </DTS:ConnectionManager>
      </DTS:ConnectionManagers>
      <DTS:Variables>
        <DTS:Variable DTS:Namespace="User" DTS:ObjectName="Source"><DTS:VariableValue>[dbo].[Orders]</DTS:VariableValue></DTS:Variable>
      </DTS:Variables>
      <DTS:Executables>
        <DTS:Executable DTS:refId="Package\Copy" DTS:ExecutableType="Microsoft.Pipeline" DTS:ObjectName="Copy" DTS:DTSID="{DDDDDDDD-0000-0000-0000-000000000001}" DTS:CreationName="Microsoft.Pipeline">
          <DTS:ObjectData>
            <pipeline version="1">
              <components>
                <component refId="Package\Copy\Read" componentClassID="{B1E5F848-DF04-4E9B-83EA-1D7D9FAFEF4C}" name="Read" description="reads">
                  <properties><property name="OpenRowsetVariable">User::Source</property></properties>
                  <connections><connection refId="Package\Copy\Read.Connections[OleDbConnection]" name="OleDbConnection" connectionManagerID="Package.ConnectionManagers[srv.Sales]" connectionManagerRefId="Package.ConnectionManagers[srv.Sales]" /></connections>
                </component>
                <component refId="Package\Copy\Write" componentClassID="{FF6D802E-67E2-439D-9CBC-695EB22CDA4A}" name="Write" description="writes">
                  <properties><property name="OpenRowset">[dw].[OrdersCopy]</property></properties>
                  <connections><connection refId="Package\Copy\Write.Connections[OleDbConnection]" name="OleDbConnection" connectionManagerID="{AAAAAAAA-0000-0000-0000-000000000001}:external" connectionManagerRefId="Project.ConnectionManagers[SalesDW]" /></connections>
                </component>
              </components>
              <paths>
                <path refId="Package\Copy.Paths[Output]" name="Output" startId="Package\Copy\Read.Outputs[OLE DB Source Output]" endId="Package\Copy\Write.Inputs[OLE DB Destination Input]" />
              </paths>
            </pipeline>
          </DTS:ObjectData>
        </DTS:Executable>
      </DTS:Executables>
    </DTS:Executable>
    """;

    [Fact]
    public void Ssis_traverse_of_a_package_gives_its_data_flow_with_tables_and_paths()
    {
        var folder = NewFolder();
        try
        {
            // A project connection file whose DTSID is the one Write refers to. It sits one level
            // above the packages folder given to the connector, and its SalesDW name is still
            // expected on the target.
            File.WriteAllText(Path.Combine(folder, "SalesDW.conmgr"), """
            <?xml version="1.0"?>
            <DTS:ConnectionManager xmlns:DTS="www.microsoft.com/SqlServer/Dts" DTS:ObjectName="SalesDW" DTS:DTSID="{AAAAAAAA-0000-0000-0000-000000000001}" DTS:CreationName="OLEDB">
              <DTS:PropertyExpression DTS:Name="InitialCatalog">SalesDW</DTS:PropertyExpression>
              <DTS:ObjectData>
                <DTS:ConnectionManager DTS:ConnectionString="Data Source=dw;Initial Catalog=SalesDW;Provider=SQLNCLI11.1;" />
              </DTS:ObjectData>
            </DTS:ConnectionManager>
            """);
            var packages = Path.Combine(folder, "packages");
            Directory.CreateDirectory(packages);
            var package = Path.Combine(packages, "LoadOrders.dtsx");
            File.WriteAllText(package, PackageXml);

            var project = TraverseWithNet48Connector(packages, string.Empty, package);

            var treatment = Assert.Single(project.Treatments);
            Assert.Equal("LoadOrders", treatment.Name);
            Assert.Equal("loads the orders", treatment.ProviderComment);
            var dataFlow = Assert.Single(treatment.TargetTransformations);
            Assert.Equal("Copy", dataFlow.Name);
            var read = dataFlow.ChildTransformations.Single(t => t.Name == "Read");
            var write = dataFlow.ChildTransformations.Single(t => t.Name == "Write");
            var source = Assert.Single(read.SourceTables);
            // Read's table is expected with schema dbo from [dbo].[Orders]. Its database is named
            // after the connection manager, srv.Sales, not after that connection's Initial
            // Catalog.
            Assert.Equal(("Orders", "dbo", "srv.Sales"), (source.Name, source.Schema.Name, source.Schema.Database.Name));
            var target = Assert.Single(write.TargetTables);
            Assert.Equal(("OrdersCopy", "SalesDW"), (target.Name, target.Schema.Database.Name));
            // The Output path is kept as Write's single source transformation, the very Read
            // object.
            Assert.Same(read, Assert.Single(write.SourceTransformations));
        }
        finally
        {
            Directory.Delete(folder, true);
        }
    }

    [Fact]
    public void Ssis_traverse_reads_the_project_parameters_past_a_sensitive_one_saved_without_value()
    {
        var folder = NewFolder();
        // A second folder serves as the context folder of the Net48 path provider, apart from the
        // package.
        var context = NewFolder();
        try
        {
            // ArchivePassword is marked sensitive and has no Value property. Reading must go past
            // it and still take arch01 for ArchiveServer.
            File.WriteAllText(Path.Combine(context, "Project.params"), """
            <?xml version="1.0"?>
            <SSIS:Parameters xmlns:SSIS="www.microsoft.com/SqlServer/SSIS">
              <SSIS:Parameter SSIS:Name="ArchivePassword">
                <SSIS:Properties>
                  <SSIS:Property SSIS:Name="Sensitive">1</SSIS:Property>
                </SSIS:Properties>
              </SSIS:Parameter>
              <SSIS:Parameter SSIS:Name="ArchiveServer">
                <SSIS:Properties>
                  <SSIS:Property SSIS:Name="Sensitive">0</SSIS:Property>
                  <SSIS:Property SSIS:Name="Value">arch01</SSIS:Property>
                </SSIS:Properties>
              </SSIS:Parameter>
            </SSIS:Parameters>
            """);
            var package = Path.Combine(folder, "LoadOrders.dtsx");
            File.WriteAllText(package, PackageXml);

            var project = TraverseWithNet48Connector(folder, context, package);

            Assert.Equal("LoadOrders", Assert.Single(project.Treatments).Name);
            // A ContextManager built after the traversal resolves Project::ArchiveServer to
            // arch01. So the parameters read while traversing are expected to be visible to a new
            // instance.
            Assert.Equal("Server=arch01", new CalreVik.Connectivity.SSIS.Net48Application.ContextManager(Logger).ReplaceContextValue("Server=Project::ArchiveServer"));
        }
        finally
        {
            Directory.Delete(folder, true);
            Directory.Delete(context, true);
        }
    }

    /// <summary>
    /// Traverses the package with the Net48 connector over the given packages folder and context, and gives its one project.
    /// </summary>
    private static ProjectElement TraverseWithNet48Connector(string packagesFolder, string context, string package)
    {
        // The Net48 path provider takes the packages folder and the context folder. EtlTraverse is
        // given the package path, and exactly one project element must come back.
        var provider = new CalreVik.Connectivity.SSIS.Net48Application.SSISPathProvider(packagesFolder, context, Logger);
        var connector = new CalreVik.Connectivity.SSIS.Net48Application.SSISConnectivityConnector(
            new CalreVik.Connectivity.SSIS.Net48Application.SSISDiscoveryService(provider, Logger), Logger);
        return Assert.IsType<ProjectElement>(Assert.Single(connector.EtlTraverse(package).CartographyElements));
    }

    /// <summary>
    /// The package whose source reads two tables joined by its SQL command.
    /// </summary>
    private static readonly string JoinPackageXml = PackageXml.Replace("""<property name="OpenRowsetVariable">User::Source</property>""",
        """<property name="SqlCommand">SELECT o.Id, c.Name FROM dbo.Orders o JOIN dbo.Customers c ON c.Id = o.CustomerId</property>""");

    [Fact]
    public void Ssis_traverse_of_a_package_saved_with_creation_names_gives_the_tables_of_its_query_and_destination()
    {
        var folder = NewFolder();
        try
        {
            var package = Path.Combine(folder, "LoadOrders.dtsx");
            // The componentClassID values of Read and Write are replaced by creation names. The
            // same tables are expected as with the ids.
            File.WriteAllText(package, JoinPackageXml.Replace("{B1E5F848-DF04-4E9B-83EA-1D7D9FAFEF4C}", "Microsoft.OLEDBSource")
                .Replace("{FF6D802E-67E2-439D-9CBC-695EB22CDA4A}", "Microsoft.OLEDBDestination"));

            var project = TraverseWithNet48Connector(folder, string.Empty, package);

            var dataFlow = Assert.Single(Assert.Single(project.Treatments).TargetTransformations);
            // Read's SqlCommand joins dbo.Orders and dbo.Customers, so both are its source tables.
            // They are sorted before the compare, as their order is not part of the expectation.
            Assert.Equal(new[] { "Customers", "Orders" }, dataFlow.ChildTransformations.Single(t => t.Name == "Read").SourceTables.Select(t => t.Name).Order());
            Assert.Equal("OrdersCopy", Assert.Single(dataFlow.ChildTransformations.Single(t => t.Name == "Write").TargetTables).Name);
        }
        finally
        {
            Directory.Delete(folder, true);
        }
    }

    [Fact]
    public void Ssis_connector_of_the_api_gives_the_tables_a_data_flow_reads_by_query_and_writes_by_name()
    {
        var folder = NewFolder();
        try
        {
            var package = Path.Combine(folder, "LoadOrders.dtsx");
            File.WriteAllText(package, JoinPackageXml);

            // This SSISConnectivityConnector is the one in CalreVik.Connectivity.SSIS, not
            // Net48Application. Its discovery service takes the folder and an empty context
            // directly, and TestConnection must succeed on that folder.
            var connector = new CalreVik.Connectivity.SSIS.SSISConnectivityConnector(new CalreVik.Connectivity.SSIS.SSISDiscoveryService(folder, string.Empty), Parameters(), Logger);
            Assert.True(connector.TestConnection().IsConnectionOk);

            var project = Assert.IsType<ProjectElement>(Assert.Single(connector.Traverse(package).CartographyElements));
            var treatment = Assert.Single(project.Treatments);
            Assert.Equal("LoadOrders", treatment.Name);
            var dataFlow = Assert.Single(treatment.TargetTransformations);
            Assert.Equal("Copy", dataFlow.Name);
            // This connector's tables sit on the data flow itself rather than on child
            // transformations. Each is checked as database, schema and name, e.g.
            // srv.Sales.dbo.Orders, where srv.Sales is the connection manager's name.
            Assert.Equal(new[] { "srv.Sales.dbo.Customers", "srv.Sales.dbo.Orders" },
                dataFlow.SourceTables.Select(t => t.Schema.Database.Name + "." + t.Schema.Name + "." + t.Name).Order());
            var target = Assert.Single(dataFlow.TargetTables);
            // With no project connection file in the folder, only the schema dw from
            // [dw].[OrdersCopy] is asserted for the target.
            Assert.Equal(("OrdersCopy", "dw"), (target.Name, target.Schema.Name));
        }
        finally
        {
            Directory.Delete(folder, true);
        }
    }

    [Fact]
    public void Ssis_analysis_loads_a_package_whose_extension_is_written_in_capitals()
    {
        var folder = NewFolder();
        try
        {
            // The extension is written in capitals; both discovery services must still load the
            // package.
            var package = Path.Combine(folder, "LoadOrders.DTSX");
            File.WriteAllText(package, JoinPackageXml);

            // AnalyseEntity is called directly with a project whose Name and Uid are the package
            // path, as Traverse would pass it.
            var project = new ProjectElement { Name = package, Uid = package };
            new CalreVik.Connectivity.SSIS.SSISDiscoveryService(folder, string.Empty).AnalyseEntity(new[] { project });
            Assert.Equal("LoadOrders", Assert.Single(project.Treatments).Name);

            var net48Project = new ProjectElement { Name = package, Uid = package };
            var provider = new CalreVik.Connectivity.SSIS.Net48Application.SSISPathProvider(folder, string.Empty, Logger);
            new CalreVik.Connectivity.SSIS.Net48Application.SSISDiscoveryService(provider, Logger).AnalyseEntity(new[] { net48Project });
            Assert.Equal("LoadOrders", Assert.Single(net48Project.Treatments).Name);
        }
        finally
        {
            Directory.Delete(folder, true);
        }
    }

    [Fact]
    public void Ssis_traverse_keeps_the_project_connections_when_one_shares_its_id_with_a_package_connection()
    {
        var folder = NewFolder();
        try
        {
            // Sales.conmgr reuses the DTSID of the package's own srv.Sales connection and sits in
            // the parent folder, while SalesDW.conmgr sits with the package.
            File.WriteAllText(Path.Combine(folder, "Sales.conmgr"), """
            <?xml version="1.0"?>
            <DTS:ConnectionManager xmlns:DTS="www.microsoft.com/SqlServer/Dts" DTS:ObjectName="srv.Sales" DTS:DTSID="{CCCCCCCC-0000-0000-0000-000000000001}" DTS:CreationName="OLEDB">
              <DTS:ObjectData>
                <DTS:ConnectionManager DTS:ConnectionString="Data Source=srv;Initial Catalog=Sales;Provider=SQLNCLI11.1;" />
              </DTS:ObjectData>
            </DTS:ConnectionManager>
            """);
            var packages = Path.Combine(folder, "packages");
            Directory.CreateDirectory(packages);
            File.WriteAllText(Path.Combine(packages, "SalesDW.conmgr"), """
            <?xml version="1.0"?>
            <DTS:ConnectionManager xmlns:DTS="www.microsoft.com/SqlServer/Dts" DTS:ObjectName="SalesDW" DTS:DTSID="{AAAAAAAA-0000-0000-0000-000000000001}" DTS:CreationName="OLEDB">
              <DTS:ObjectData>
                <DTS:ConnectionManager DTS:ConnectionString="Data Source=dw;Initial Catalog=SalesDW;Provider=SQLNCLI11.1;" />
              </DTS:ObjectData>
            </DTS:ConnectionManager>
            """);
            var package = Path.Combine(packages, "LoadOrders.dtsx");
            File.WriteAllText(package, PackageXml);

            var project = TraverseWithNet48Connector(packages, string.Empty, package);

            var dataFlow = Assert.Single(Assert.Single(project.Treatments).TargetTransformations);
            var target = Assert.Single(dataFlow.ChildTransformations.Single(t => t.Name == "Write").TargetTables);
            // The target still resolves to SalesDW: the id shared between Sales.conmgr and the
            // package connection must not cost the project its other connections.
            Assert.Equal("SalesDW", target.Schema.Database.Name);
        }
        finally
        {
            Directory.Delete(folder, true);
        }
    }

    [Fact]
    public void Ssis_analysis_of_two_packages_sharing_a_connection_reads_the_later_connections_of_the_second()
    {
        var folder = NewFolder();
        try
        {
            var first = Path.Combine(folder, "LoadOrders.dtsx");
            File.WriteAllText(first, JoinPackageXml);
            var second = Path.Combine(folder, "ArchiveOrders.dtsx");
            // The second package adds a package connection, srv.Archive, and points Write at it
            // instead of the external SalesDW connection.
            File.WriteAllText(second, JoinPackageXml
                .Replace("</DTS:ConnectionManagers>", """
                <DTS:ConnectionManager DTS:refId="Package.ConnectionManagers[srv.Archive]" DTS:ObjectName="srv.Archive" DTS:DTSID="{EEEEEEEE-0000-0000-0000-000000000001}" DTS:CreationName="OLEDB">
                  <DTS:ObjectData><DTS:ConnectionManager DTS:ConnectionString="Data Source=srv;Initial Catalog=Archive;Provider=SQLNCLI11.1;" /></DTS:ObjectData>
                </DTS:ConnectionManager>
              </DTS:ConnectionManagers>
              """)
                .Replace("""connectionManagerID="{AAAAAAAA-0000-0000-0000-000000000001}:external" connectionManagerRefId="Project.ConnectionManagers[SalesDW]" """,
                    """connectionManagerID="Package.ConnectionManagers[srv.Archive]" connectionManagerRefId="Package.ConnectionManagers[srv.Archive]" """));

            var projects = new[] { new ProjectElement { Name = first, Uid = first }, new ProjectElement { Name = second, Uid = second } };
            // Both packages go through one AnalyseEntity call, first before second. The second's
            // target must take its database from its own connection srv.Archive, not from
            // connections read with the first.
            new CalreVik.Connectivity.SSIS.SSISDiscoveryService(folder, string.Empty).AnalyseEntity(projects);

            var dataFlow = Assert.Single(Assert.Single(projects[1].Treatments).TargetTransformations);
            Assert.Equal("srv.Archive", Assert.Single(dataFlow.TargetTables).Schema.Database.Name);
        }
        finally
        {
            Directory.Delete(folder, true);
        }
    }

    [Fact]
    public void Ssis_traverse_places_a_table_read_through_an_oracle_connection_in_the_database_its_name_gives()
    {
        var folder = NewFolder();
        try
        {
            var package = Path.Combine(folder, "LoadOrders.dtsx");
            // The source connection gets an OraOLEDB provider and no Initial Catalog, and the
            // variable now names HR.ORDERS. The table ORDERS is expected in a database named HR,
            // from the name's first part, with the technology given in the assert.
            File.WriteAllText(package, PackageXml.Replace("Data Source=srv;Initial Catalog=Sales;Provider=SQLNCLI11.1;", "Data Source=orcl;Provider=OraOLEDB.Oracle.1;")
                .Replace("[dbo].[Orders]", "HR.ORDERS"));

            var project = TraverseWithNet48Connector(folder, string.Empty, package);

            var dataFlow = Assert.Single(Assert.Single(project.Treatments).TargetTransformations);
            var source = Assert.Single(dataFlow.ChildTransformations.Single(t => t.Name == "Read").SourceTables);
            Assert.Equal(("ORDERS", "HR", "Oracle"), (source.Name, source.Schema?.Database?.Name, source.Schema?.Database?.Technology));
        }
        finally
        {
            Directory.Delete(folder, true);
        }
    }

    [Fact]
    public void Ssis_traverse_goes_on_past_a_flat_file_source_whose_project_connection_is_not_found()
    {
        var folder = NewFolder();
        try
        {
            var package = Path.Combine(folder, "LoadOrders.dtsx");
            // Read becomes a flat file source whose external connection id matches no .conmgr
            // file. Traversal must go on: Write keeps its table and its path from Read.
            File.WriteAllText(package, PackageXml.Replace("{B1E5F848-DF04-4E9B-83EA-1D7D9FAFEF4C}", "Microsoft.FlatFileSource")
                .Replace("""connectionManagerID="Package.ConnectionManagers[srv.Sales]" connectionManagerRefId="Package.ConnectionManagers[srv.Sales]" """,
                    """connectionManagerID="{FFFFFFFF-0000-0000-0000-000000000001}:external" connectionManagerRefId="Project.ConnectionManagers[Orders.csv]" """));

            var project = TraverseWithNet48Connector(folder, string.Empty, package);

            var dataFlow = Assert.Single(Assert.Single(project.Treatments).TargetTransformations);
            var write = dataFlow.ChildTransformations.Single(t => t.Name == "Write");
            Assert.Equal("OrdersCopy", Assert.Single(write.TargetTables).Name);
            Assert.Same(dataFlow.ChildTransformations.Single(t => t.Name == "Read"), Assert.Single(write.SourceTransformations));
        }
        finally
        {
            Directory.Delete(folder, true);
        }
    }

    [Fact]
    public void Ssis_analysis_places_no_table_written_through_an_oracle_connection_in_the_database_of_an_earlier_sql_server_one()
    {
        var folder = NewFolder();
        try
        {
            // Read and Keep go through srv.Sales; Write and the Archive task write through the Oracle connection.
            var package = Path.Combine(folder, "LoadOrders.dtsx");
            // Adds the connection orcl.Archive and routes Write through it to ORDERS_COPY. Adds a
            // Keep destination on srv.Sales. Adds an Execute SQL task, Archive, whose
            // SQLTask:Connection is the DTSID of orcl.Archive and whose statement reads
            // ORDERS_ARCH.
            File.WriteAllText(package, PackageXml
                .Replace("</DTS:ConnectionManagers>", """
                <DTS:ConnectionManager DTS:refId="Package.ConnectionManagers[orcl.Archive]" DTS:ObjectName="orcl.Archive" DTS:DTSID="{EEEEEEEE-0000-0000-0000-000000000002}" DTS:CreationName="OLEDB">
                  <DTS:ObjectData><DTS:ConnectionManager DTS:ConnectionString="Data Source=orcl;Provider=OraOLEDB.Oracle.1;" /></DTS:ObjectData>
                </DTS:ConnectionManager>
              </DTS:ConnectionManagers>
              """)
                .Replace("""connectionManagerID="{AAAAAAAA-0000-0000-0000-000000000001}:external" connectionManagerRefId="Project.ConnectionManagers[SalesDW]" """,
                    """connectionManagerID="Package.ConnectionManagers[orcl.Archive]" connectionManagerRefId="Package.ConnectionManagers[orcl.Archive]" """)
                .Replace("[dw].[OrdersCopy]", "ORDERS_COPY")
                .Replace("</components>", """
                <component refId="Package\Copy\Keep" componentClassID="{FF6D802E-67E2-439D-9CBC-695EB22CDA4A}" name="Keep" description="keeps">
                  <properties><property name="OpenRowset">[dw].[OrdersKept]</property></properties>
                  <connections><connection refId="Package\Copy\Keep.Connections[OleDbConnection]" name="OleDbConnection" connectionManagerID="Package.ConnectionManagers[srv.Sales]" connectionManagerRefId="Package.ConnectionManagers[srv.Sales]" /></connections>
                </component>
              </components>
              """)
                .Replace("</DTS:Executables>", """
                <DTS:Executable DTS:refId="Package\Archive" DTS:ExecutableType="Microsoft.ExecuteSQLTask" DTS:ObjectName="Archive" DTS:DTSID="{DDDDDDDD-0000-0000-0000-000000000002}">
                  <DTS:ObjectData><SQLTask:SqlTaskData xmlns:SQLTask="www.microsoft.com/sqlserver/dts/tasks/sqltask" SQLTask:Connection="{EEEEEEEE-0000-0000-0000-000000000002}" SQLTask:SqlStatementSource="SELECT ID FROM ORDERS_ARCH" /></DTS:ObjectData>
                </DTS:Executable>
              </DTS:Executables>
              """));

            var project = TraverseWithNet48Connector(folder, string.Empty, package);
            var transformations = Assert.Single(project.Treatments).TargetTransformations;
            var target = Assert.Single(transformations.Single(t => t.Name == "Copy").ChildTransformations.Single(t => t.Name == "Write").TargetTables);
            // Tables reached through orcl.Archive get no database name. Neither ORDERS_COPY nor
            // ORDERS_ARCH may take the database of srv.Sales, which Read and Keep use.
            Assert.Equal(("ORDERS_COPY", null), (target.Name, target.Schema?.Database?.Name));
            // The table read by the Archive task's statement is expected among that task's target
            // tables.
            var archived = Assert.Single(transformations.Single(t => t.Name == "Archive").TargetTables);
            Assert.Equal(("ORDERS_ARCH", null), (archived.Name, archived.Schema?.Database?.Name));

            // The API discovery service is run on the same file and must also leave ORDERS_COPY
            // without a database.
            var apiProject = new ProjectElement { Name = package, Uid = package };
            new CalreVik.Connectivity.SSIS.SSISDiscoveryService(folder, string.Empty).AnalyseEntity(new[] { apiProject });
            var apiTarget = Assert.Single(apiProject.Treatments).TargetTransformations.Single().TargetTables.Single(t => t.Name == "ORDERS_COPY");
            Assert.Null(apiTarget.Schema?.Database?.Name);
        }
        finally
        {
            Directory.Delete(folder, true);
        }
    }

    [Fact]
    public void Ssis_traverse_gives_the_table_a_lookup_reads_as_its_source()
    {
        var folder = NewFolder();
        try
        {
            var package = Path.Combine(folder, "LoadOrders.dtsx");
            // Adds a Lookup component, given by creation name, with its own SqlCommand on
            // srv.Sales.
            File.WriteAllText(package, PackageXml.Replace("</components>", """
                <component refId="Package\Copy\FindCustomer" componentClassID="Microsoft.Lookup" name="FindCustomer" description="finds the customer">
                  <properties><property name="SqlCommand">SELECT c.Id, c.Name FROM dbo.Customers c</property></properties>
                  <connections><connection refId="Package\Copy\FindCustomer.Connections[OleDbConnection]" name="OleDbConnection" connectionManagerID="Package.ConnectionManagers[srv.Sales]" connectionManagerRefId="Package.ConnectionManagers[srv.Sales]" /></connections>
                </component>
              </components>
              """));

            var project = TraverseWithNet48Connector(folder, string.Empty, package);

            var lookup = Assert.Single(Assert.Single(project.Treatments).TargetTransformations).ChildTransformations.Single(t => t.Name == "FindCustomer");
            // A lookup only reads: Customers is its one source table and it writes no table.
            Assert.Equal("Customers", Assert.Single(lookup.SourceTables).Name);
            Assert.Empty(lookup.TargetTables);
        }
        finally
        {
            Directory.Delete(folder, true);
        }
    }

    [Fact]
    public void Ssis_context_resolves_a_properties_value_holding_equals_signs_and_the_longer_of_two_names_with_one_start()
    {
        var folder = NewFolder();
        try
        {
            // LoadGlobalContext is a static call, so its entries can outlive this test. A name
            // with a random 8-character suffix keeps this entry from meeting one loaded elsewhere.
            var name = "dsn" + Guid.NewGuid().ToString("N")[..8];
            // In name=Data Source=dw;Initial Catalog=Sales, only the first equals sign splits key
            // from value, so the whole connection string is the expected value.
            File.WriteAllText(Path.Combine(folder, "global.properties"), name + "=Data Source=dw;Initial Catalog=Sales");
            CalreVik.Connectivity.SSIS.ContextManager.LoadGlobalContext(folder);
            var context = new System.Xml.XmlDocument();
            // db is a prefix of dbHost. Replacing context.db first would turn context.dbHost into
            // "SalesHost", while dw01 is expected.
            context.LoadXml("""<context><contextParameter name="db" value="Sales"/><contextParameter name="dbHost" value="dw01"/></context>""");
            var manager = new CalreVik.Connectivity.SSIS.ContextManager(Logger);
            manager.LoadContext(context.DocumentElement.ChildNodes);

            Assert.Equal("Data Source=dw;Initial Catalog=Sales", manager.ReplaceContextValue("context." + name));
            Assert.Equal("dw01", manager.ReplaceContextValue("context.dbHost"));
        }
        finally
        {
            Directory.Delete(folder, true);
        }
    }

    [Fact]
    public void Stambia_traverse_of_a_process_gives_its_mappings_and_warns_of_a_missing_one()
    {
        var folder = NewFolder();
        try
        {
            var process = Path.Combine(folder, "LoadAll.proc");
            // The process refers to two mappings by targetName. Only LoadOrders.map is written, so
            // LoadLost must be reported as not found.
            File.WriteAllText(process, """
            <?xml version="1.0" encoding="UTF-8"?>
            <proc:process xmlns:proc="http://www.example.org/proc" id="P1">
              <parameter id="p1" name="TARGET_DB" value="dw"/>
              <actionProcessRef id="a1" name="LoadOrders" targetName="../LoadOrders.map?fileId=M1$type=map$name=LoadOrders" processMap="true"/>
              <actionProcessRef id="a2" name="LoadLost" targetName="../LoadLost.map?fileId=M9$type=map$name=LoadLost" processMap="true"/>
            </proc:process>
            """);
            File.WriteAllText(Path.Combine(folder, "LoadOrders.map"), """
            <?xml version="1.0" encoding="UTF-8"?>
            <map:map xmlns:map="http://www.example.org/map" id="M1" name="LoadOrders" tech="rdbms">
              <template id="t1" name="INTEGRATION Rdbms to Rdbms">
                <parameter id="tp1" name="truncate" value="true"/>
              </template>
              <filter id="f1"><expression>ORD.STATUS = 'OPEN'</expression></filter>
            </map:map>
            """);

            var connector = new StambiaConnectivityConnector(new StambiaDiscoveryService(new StambiaPathProvider(folder, Logger), Logger), Parameters(), Logger);
            var discovered = Assert.IsType<ProjectElement>(Assert.Single(connector.Discover().CartographyElements));
            // Discover is expected to take the project's Uid from the process element's id, P1.
            Assert.Equal("P1", discovered.Uid);

            // Traverse is given the process file name relative to the folder the path provider
            // holds.
            var project = connector.Traverse("LoadAll.proc").CartographyElements.OfType<ProjectElement>().Single();
            // The mappings are expected in a single package under the project, and the warnings
            // are kept on that package.
            var package = Assert.Single(project.Package);
            var mapping = Assert.Single(package.Treatments);
            Assert.Equal("LoadOrders", mapping.Name);
            // The description is expected to join the template parameter, written "truncate =
            // true", and the filter expression with "; ".
            Assert.Equal("truncate = true; ORD.STATUS = 'OPEN'", mapping.Description);
            // The warning is keyed MapFileNotFound, and its text ends with the mapping name
            // LoadLost.
            Assert.Contains(package.MessageElements.WarningMessages, w => w.Key == "MapFileNotFound" && w.Value.EndsWith("LoadLost"));
        }
        finally
        {
            Directory.Delete(folder, true);
        }
    }

    [Fact]
    public void Odi_test_connection_to_an_unreachable_repository_gives_the_connector_error()
    {
        // The data source string names a port where no repository is expected, so opening the
        // connection fails.
        var provider = new OracleConnectionProvider("127.0.0.1:1/NOREPO", "odi", "odi", null, null, 5, Logger);
        var connector = new OdiConnectivityConnector(new OdiDiscoveryService(provider, "ODI_WORK", Logger), Parameters(), Logger);

        var result = connector.TestConnection();

        Assert.False(result.IsConnectionOk);
        var message = Assert.Single(result.ReturnMessages);
        // The failure is returned rather than thrown: one message with key
        // LoggingConnectivityError, whose complement names the connection-opening step.
        Assert.Equal("LoggingConnectivityError", message.ScheduleMessageKey);
        Assert.Contains("ODI connection opening", message.ComplementMessage);
    }

    [Fact]
    public void Genio_field_line_without_space_before_equals_targets_its_column()
    {
        var table = new TableElement { Name = "CUSTOMER", Alias = "CUS", Columns = new List<ColumnElement> { new ColumnElement { Name = "NAME" } } };
        // The script is XML with one LINE per statement. AddRow names the target table CUSTOMER,
        // and in "Field NAME= src.NAME" the field name is followed directly by the equals sign,
        // with no space.
        var treatment = new TreatmentElement { Name = "T1", Script = "<SCRIPT><LINE>AddRow CUSTOMER</LINE><LINE>Field NAME= src.NAME</LINE></SCRIPT>", TargetTables = new List<TableElement> { table } };

        new GenioAnalyseScriptTools().AnalyseTraitement(treatment);

        // The single transformation must target the table's own ColumnElement instance, not a
        // copy.
        Assert.Same(table.Columns.Single(), Assert.Single(Assert.Single(treatment.TargetTransformations).GetTargetElements()));
    }
}
