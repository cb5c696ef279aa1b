/*
 * Feeds small data-foundation and business-layer XML documents straight into their analyzers and
 * checks the cartography elements they build. Each analyzer is given a file name, but its Document
 * is loaded from a string before Analyse or Analyze runs. Results are read back by element id or
 * from the semantic layer passed in.
 */
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using CalreVik.Connectivity.Models.Cartography.Elements.Reporting;
using CalreVik.Connectivity.SAPBIIdt.Analyse;
using Xunit;

namespace CalreVik.Tests.Reporting
{
    public class SapBiIdtDataFoundationTests
    {
        private const string Dfx = @"<?xml version=""1.0"" encoding=""UTF-8""?>
<datafoundation:DataFoundation xmlns:xmi=""http://www.omg.org/XMI"" xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:datafoundation=""http://com.businessobjects.mds.datafoundation"">
  <tables xsi:type=""datafoundation:SQLTable"" xmi:id=""t1"" businessName=""ORDERS"" owner=""SALES"">
    <Columns xmi:id=""c1"" businessName=""AMOUNT"" />
  </tables>
  <tables xsi:type=""datafoundation:AliasTable"" xmi:id=""t2"" businessName=""ORDERS_2023"" aliasedTable=""t1"">
    <Columns xmi:id=""c2"" businessName=""AMOUNT"" />
  </tables>
</datafoundation:DataFoundation>";

        [Fact]
        public void A_data_foundation_gives_owner_schemas_and_alias_tables_named_after_their_table()
        {
            var analyzer = new AnalyzeDfx(new FileInfo(Path.Combine(Path.GetTempPath(), "sales.dfx")));
            analyzer.Document.LoadXml(Dfx);

            analyzer.Analyse(new SemanticLayerElement(), new DatabaseElement { Name = "SALESDB", Technology = "SqlServer" });

            // Elements are looked up by their xmi:id.
            var column = analyzer.GetCartographyElement("c1");
            Assert.Equal("AMOUNT", column.Name);
            Assert.Equal("ORDERS", column.TableOrView.Name);
            Assert.Equal("SALES", column.TableOrView.Schema.Name);
            // c2 belongs to alias table t2, whose aliasedTable points at t1, so its table takes
            // the aliased table's name ORDERS and keeps ORDERS_2023 as Alias.
            var aliasColumn = analyzer.GetCartographyElement("c2");
            Assert.Equal("ORDERS", aliasColumn.TableOrView.Name);
            Assert.Equal("ORDERS_2023", aliasColumn.TableOrView.Alias);
            // The schema is expected to hold exactly one table, and that table is the very object
            // the alias column points to.
            Assert.Same(aliasColumn.TableOrView, Assert.Single(analyzer.GetSchemaElement().Tables));
        }

        [Fact]
        public void A_business_layer_gives_a_filter_placed_under_the_root_folder_as_one_inside_a_folder()
        {
            var analyzer = new AnalyzeBlx(new FileInfo(Path.Combine(Path.GetTempPath(), "sales.blx")));
            analyzer.Document.LoadXml(@"<?xml version=""1.0"" encoding=""UTF-8""?>
<business:BusinessLayer xmlns:xmi=""http://www.omg.org/XMI"" xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:business=""http://com.businessobjects.mds.universe.business"">
  <rootFolder>
    <businessItems xsi:type=""business:Folder"" businessName=""Sales"">
      <businessItems xsi:type=""business:Filter"" businessName=""Last year"" identifier=""F1"" />
    </businessItems>
    <businessItems xsi:type=""business:Filter"" businessName=""Open orders"" identifier=""F2"" />
  </rootFolder>
</business:BusinessLayer>");
            var semanticLayer = new SemanticLayerElement { InternalIdentifiant = "U1" };

            // The first argument is null; filters are read into the given semantic layer as its
            // children.
            analyzer.Analyze(null, semanticLayer);

            var filters = semanticLayer.GetChildElements().Cast<SemanticLayerObjectElement>().ToList();
            Assert.Equal(new[] { "Last year", "Open orders" }, filters.Select(f => f.Name));
            Assert.All(filters, f => Assert.Equal("Filter", f.Qualification));
            // F1 sits in folder Sales, while F2 sits directly under rootFolder, so its Directory
            // is the empty string.
            Assert.Equal(new[] { "Sales", "" }, filters.Select(f => f.Directory));
        }
    }
}
