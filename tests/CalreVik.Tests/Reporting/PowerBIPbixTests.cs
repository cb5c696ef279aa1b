/*
 * Builds an in-memory report package holding only a DataModelSchema entry, reads it back through
 * the discovery service, and checks the semantic layer that the data model analyzer derives from
 * it. Each test runs the same path: UnzipAndReadReportFile lists the archive entries and
 * TransformDataModelFileToJson parses the schema entry. GetSemanticLayer then turns the tables
 * into layer objects whose source columns are traced through each partition's query expression to
 * a database, schema and table.
 */
using System.IO.Compression;
using System.Text;
using Autofac;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using CalreVik.Connectivity.PowerBI;
using CalreVik.Framework.DependencyInjection;
using Microsoft.Extensions.Configuration;
using NLog;
using Xunit;

namespace CalreVik.Tests.Reporting
{
    public class PowerBIPbixTests
    {
        public PowerBIPbixTests()
        {
            // The discovery services read their settings through the container the host builds.
            if (DependencyLocator.Container == null || !DependencyLocator.Container.IsRegistered<IConfiguration>())
            {
                // A container is built only when none is set or the current one lacks
                // IConfiguration; the new container holds an empty configuration and replaces the
                // shared static one.
                var builder = new ContainerBuilder();
                builder.RegisterInstance<IConfiguration>(new ConfigurationBuilder().Build());
                DependencyLocator.SetContainer(builder.Build());
            }
        }

        /// <summary>
        /// The partition's expression connects to database sales on server srv and navigates to
        /// schema dbo, item Orders, which is where the expected table, schema and database names
        /// come from.
        /// </summary>
        private const string DataModelSchema = @"{
  ""name"": ""model1"",
  ""model"": {
    ""tables"": [
      {
        ""name"": ""Orders"",
        ""columns"": [ { ""name"": ""amount"", ""dataType"": ""double"", ""sourceColumn"": ""amount"" } ],
        ""partitions"": [ { ""name"": ""Orders"", ""source"": { ""type"": ""m"", ""expression"": [
          ""let"",
          ""    Source = Sql.Database(\""srv\"", \""sales\""),"",
          ""    dbo_Orders = Source{[Schema=\""dbo\"",Item=\""Orders\""]}[Data]"",
          ""in"",
          ""    dbo_Orders"" ] } } ]
      }
    ]
  }
}";

        // The partition renames two columns in one step, and the table defines a measure.
        private const string DataModelSchemaWithRenamesAndMeasure = @"{
  ""name"": ""model1"",
  ""model"": {
    ""tables"": [
      {
        ""name"": ""Orders"",
        ""columns"": [
          { ""name"": ""Amount"", ""dataType"": ""double"", ""sourceColumn"": ""Amount"" },
          { ""name"": ""Region"", ""dataType"": ""string"", ""sourceColumn"": ""Region"" }
        ],
        ""measures"": [ { ""name"": ""Total amount"", ""expression"": ""SUM(Orders[Amount])"" } ],
        ""partitions"": [ { ""name"": ""Orders"", ""source"": { ""type"": ""m"", ""expression"": [
          ""let"",
          ""    Source = Sql.Database(\""srv\"", \""sales\""),"",
          ""    dbo_Orders = Source{[Schema=\""dbo\"",Item=\""Orders\""]}[Data],"",
          ""    #\""Renamed Columns\"" = Table.RenameColumns(dbo_Orders,{{\""amt\"", \""Amount\""}, {\""reg\"", \""Region\""}})"",
          ""in"",
          ""    #\""Renamed Columns\"""" ] } } ]
      }
    ]
  }
}";

        /// <summary>
        /// The writer is disposed at the end of the inner block, closing the entry before the
        /// archive is disposed and writes its directory. leaveOpen keeps the MemoryStream usable
        /// afterwards, and rewinding it lets the reader start at the first byte. Encoding.Unicode
        /// writes the schema as UTF-16.
        /// </summary>
        private static MemoryStream MakePbix(string dataModelSchema = DataModelSchema)
        {
            var pbix = new MemoryStream();
            using (var zip = new ZipArchive(pbix, ZipArchiveMode.Create, true))
            {
                using var writer = new StreamWriter(zip.CreateEntry("DataModelSchema").Open(), Encoding.Unicode);
                writer.Write(dataModelSchema);
            }
            pbix.Position = 0;
            return pbix;
        }

        [Fact]
        public void The_data_model_of_a_pbix_gives_a_semantic_layer_whose_columns_come_from_their_table()
        {
            var service = new PBIDiscoveryService(new PBIConnectionProvider(), LogManager.GetCurrentClassLogger());
            var files = service.UnzipAndReadReportFile(MakePbix());
            var model = service.TransformDataModelFileToJson(files.Single(f => f.Filename == "DataModelSchema"));

            var layer = new AnalyzerDataModelSchema().GetSemanticLayer(model, "Sales report", "r1");

            var amount = Assert.Single(layer.SemanticLayerObjects);
            // The identifier joins the report id, the table name and the column name with @.
            Assert.Equal("r1@Orders@amount", amount.Uid);
            var column = Assert.IsType<ColumnElement>(Assert.Single(amount.GetSourceElements()));
            Assert.Equal("amount", column.Name);
            Assert.Equal("Orders", column.TableOrView.Name);
            Assert.Equal("dbo", column.TableOrView.Schema.Name);
            Assert.Equal("sales", column.TableOrView.Schema.Database.Name);
        }

        [Fact]
        public void Columns_renamed_together_come_from_their_source_columns_and_a_measure_is_kept_in_the_layer()
        {
            var service = new PBIDiscoveryService(new PBIConnectionProvider(), LogManager.GetCurrentClassLogger());
            var files = service.UnzipAndReadReportFile(MakePbix(DataModelSchemaWithRenamesAndMeasure));
            var model = service.TransformDataModelFileToJson(files.Single(f => f.Filename == "DataModelSchema"));

            var layer = new AnalyzerDataModelSchema().GetSemanticLayer(model, "Sales report", "r1");

            var amount = layer.SemanticLayerObjects.Single(o => o.Uid == "r1@Orders@Amount");
            // Table.RenameColumns maps amt to Amount and reg to Region in one step, so each
            // renamed column must trace back to its pre-rename source name.
            Assert.Equal("amt", Assert.IsType<ColumnElement>(Assert.Single(amount.GetSourceElements())).Name);
            var region = layer.SemanticLayerObjects.Single(o => o.Uid == "r1@Orders@Region");
            Assert.Equal("reg", Assert.IsType<ColumnElement>(Assert.Single(region.GetSourceElements())).Name);
            var total = layer.SemanticLayerObjects.Single(o => o.Uid == "r1@Orders@Total amount");
            // The measure keeps its expression as FormuleSelect, and its source is resolved
            // through Orders[Amount] to the column behind Amount, which is amt.
            Assert.Equal("SUM(Orders[Amount])", total.FormuleSelect);
            var column = Assert.IsType<ColumnElement>(Assert.Single(total.GetSourceElements()));
            Assert.Equal("amt", column.Name);
            Assert.Equal("Orders", column.TableOrView.Name);
        }
    }
}
