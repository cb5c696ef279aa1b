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
                var builder = new ContainerBuilder();
                builder.RegisterInstance<IConfiguration>(new ConfigurationBuilder().Build());
                DependencyLocator.SetContainer(builder.Build());
            }
        }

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

        private static MemoryStream MakePbix()
        {
            var pbix = new MemoryStream();
            using (var zip = new ZipArchive(pbix, ZipArchiveMode.Create, true))
            {
                using var writer = new StreamWriter(zip.CreateEntry("DataModelSchema").Open(), Encoding.Unicode);
                writer.Write(DataModelSchema);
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
            Assert.Equal("r1@Orders@amount", amount.Uid);
            var column = Assert.IsType<ColumnElement>(Assert.Single(amount.GetSourceElements()));
            Assert.Equal("amount", column.Name);
            Assert.Equal("Orders", column.TableOrView.Name);
            Assert.Equal("dbo", column.TableOrView.Schema.Name);
            Assert.Equal("sales", column.TableOrView.Schema.Database.Name);
        }
    }
}
