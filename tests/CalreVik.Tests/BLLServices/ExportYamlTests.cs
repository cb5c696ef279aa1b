using CalreVik.BLL.Services.Export.Entities.Yaml;
using CalreVik.BLL.Services.Export.Mappers.Yaml;
using Xunit;

namespace CalreVik.Tests.BLLServices
{
    public class ExportYamlTests
    {
        [Fact]
        public void Semantic_layer_is_written_after_the_header_with_version_first_and_nulls_left_out()
        {
            var layer = new OssieSemanticLayer
            {
                Name = "Sales",
                Description = "Sales model",
                Datasets = new List<OssieDataset> { new OssieDataset { Name = "orders", Source = "dbo.orders" } }
            };

            var yaml = new ExportMetadataYamlMapperService().MapToYamlContent(layer);

            Assert.StartsWith("# yaml-language-server:", yaml);
            var body = yaml.Substring(yaml.IndexOf(Environment.NewLine + Environment.NewLine, StringComparison.Ordinal)).TrimStart();
            Assert.StartsWith("version: 0.2.0.dev0", body);
            Assert.True(body.IndexOf("name: Sales", StringComparison.Ordinal) < body.IndexOf("datasets:", StringComparison.Ordinal));
            Assert.Contains("source: dbo.orders", body);
            Assert.Contains("vendor_name: CalreVik", body);
            // The dataset has no description, so no empty description key is written for it.
            Assert.Single(body.Split('\n'), l => l.TrimStart().StartsWith("description:"));
        }
    }
}
