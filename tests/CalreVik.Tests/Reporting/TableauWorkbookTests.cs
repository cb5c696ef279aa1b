/*
 * Deserializes an inline workbook document with XmlSerializer, runs the workbook analysis service
 * over it, and checks the queries, parameters, worksheets and dashboards it adds to the document.
 * Analyze is the shared path: it passes the published view names as View objects, and the tests
 * vary only the XML and that list. The fixture has one data source wired through a named
 * connection to a database table, a parameter data source pointing at one of its fields, one
 * sheet, and one dashboard that shows the sheet.
 */
using System.Xml.Serialization;
using CalreVik.Connectivity.Models.Cartography.Elements.Reporting;
using CalreVik.Connectivity.Tableau;
using CalreVik.Connectivity.Tableau.XmlEntity.Workbook.DataSources;
using Xunit;

namespace CalreVik.Tests.Reporting
{
    public class TableauWorkbookTests
    {
        /// <summary>
        /// The relation's connection attribute names the named-connection sqlserver.1, whose inner
        /// connection gives server srv, database sales and schema dbo; the metadata records list
        /// the remote columns of parent [Orders].
        /// </summary>
        private const string Twb = @"<?xml version='1.0' encoding='utf-8' ?>
<workbook source-build='2023.1' version='18.1'>
  <datasources>
    <datasource hasconnection='false' inline='true' name='Parameters' version='18.1'>
      <column caption='Region choice' datatype='string' name='[Parameter 1]' param-domain-type='list' role='measure' type='nominal' value='""East""' source-field='[federated.abc].[region]'>
        <calculation class='tableau' formula='""East""' />
      </column>
    </datasource>
    <datasource caption='Orders (sales)' inline='true' name='federated.abc' version='18.1'>
      <connection class='federated'>
        <named-connections>
          <named-connection caption='srv' name='sqlserver.1'>
            <connection class='sqlserver' dbname='sales' schema='dbo' server='srv' />
          </named-connection>
        </named-connections>
        <_.fcp.ObjectModelEncapsulateLegacy.true...relation connection='sqlserver.1' name='Orders' table='[dbo].[Orders]' type='table' />
        <metadata-records>
          <metadata-record class='column'>
            <remote-name>amount</remote-name>
            <local-name>[amount]</local-name>
            <parent-name>[Orders]</parent-name>
            <remote-alias>amount</remote-alias>
            <local-type>real</local-type>
          </metadata-record>
          <metadata-record class='column'>
            <remote-name>region</remote-name>
            <local-name>[region]</local-name>
            <parent-name>[Orders]</parent-name>
            <remote-alias>region</remote-alias>
            <local-type>string</local-type>
          </metadata-record>
        </metadata-records>
      </connection>
      <column caption='Double amount' datatype='real' name='[Calculation_1]' role='measure' type='quantitative'>
        <calculation class='tableau' formula='[amount] * 2' />
      </column>
    </datasource>
  </datasources>
  <worksheets>
    <worksheet name='Sheet 1'>
      <table>
        <view>
          <datasource-dependencies datasource='federated.abc'>
            <column datatype='real' name='[amount]' role='measure' type='quantitative' />
          </datasource-dependencies>
        </view>
      </table>
      <simple-id uuid='{11111111-1111-1111-1111-111111111111}' />
    </worksheet>
  </worksheets>
  <dashboards>
    <dashboard name='Dashboard 1'>
      <simple-id uuid='{22222222-2222-2222-2222-222222222222}' />
    </dashboard>
  </dashboards>
  <windows>
    <window class='worksheet' name='Sheet 1' />
    <window class='dashboard' name='Dashboard 1'>
      <viewpoints>
        <viewpoint name='Sheet 1' />
      </viewpoints>
    </window>
  </windows>
</workbook>
";

        private static DocumentElement Analyze(string twb, params string[] publishedViews)
        {
            WorkBookFile workbook;
            using (var reader = new StringReader(twb))
            {
                workbook = (WorkBookFile)new XmlSerializer(typeof(WorkBookFile)).Deserialize(reader);
            }
            var document = new DocumentElement { Name = "Sales", Uid = "wb1", InternalIdentifiant = "Finance.Sales" };
            // The workbook id wb1 is passed separately as well and ends up in parameter
            // identifiers.
            new WorkBookFileAnalyseService().AnalyzeDocument(document, workbook, "wb1", publishedViews.Select(v => new View { Name = v }).ToList());
            return document;
        }

        [Fact]
        public void A_workbook_gives_its_query_fields_parameters_sheets_and_dashboards()
        {
            var document = Analyze(Twb, "Sheet 1");

            Assert.Empty(document.MessageElements.WarningMessages);
            var query = Assert.Single(document.Queries);
            Assert.Equal("Orders (sales)", query.Name);
            // amount is found through its metadata record and traced through the relation to table
            // Orders in schema dbo of database sales.
            var amount = query.SemanticLayerObjects.Single(o => o.Name == "amount");
            var column = Assert.Single(amount.Columns);
            Assert.Equal("Orders", column.TableOrView.Name);
            Assert.Equal("dbo", column.TableOrView.Schema.Name);
            Assert.Equal("sales", column.TableOrView.Schema.Database.Name);
            var calculated = query.SemanticLayerObjects.Single(o => o.Name == "Double amount");
            Assert.Equal("[amount] * 2", calculated.FormuleSelect);
            // The calculated field's formula refers to [amount], so its source is the same object
            // as the amount field, not an equal copy.
            Assert.Same(amount, Assert.Single(calculated.GetSourceElements()));
            var parameter = Assert.Single(document.Parameters);
            // The identifier joins the bracketed workbook id with the parameter's bracketed column
            // name.
            Assert.Equal("[wb1].[Parameter 1]", parameter.Uid);
            // The parameter's source-field [federated.abc].[region] leads to the region field of
            // the other data source.
            Assert.Equal("region", Assert.IsType<SemanticLayerObjectElement>(Assert.Single(parameter.GetSourceElements())).Name);
            var sheet = Assert.Single(document.Worksheets);
            // Sheet 1 appears as a viewpoint of the dashboard window, which marks it as used in a
            // dashboard.
            Assert.True(sheet.UsedInDashboard);
            Assert.Same(amount, Assert.Single(sheet.SemanticLayerObjects));
            Assert.Equal("Dashboard 1", Assert.Single(document.Dashboards).Name);
        }

        [Fact]
        public void A_sheet_shown_only_inside_a_dashboard_is_left_out_unless_published()
        {
            var document = Analyze(Twb);

            // With no published views, the sheet is expected to be absent from Worksheets while
            // the dashboard stays.
            Assert.Empty(document.Worksheets);
            Assert.Single(document.Dashboards);
        }

        [Fact]
        public void A_relation_without_its_named_connection_still_gives_its_query_and_sheets()
        {
            // The replacement renames the relation element and points it at a named connection
            // that does not exist; the analysis is expected to carry on without a query recovery
            // warning.
            var document = Analyze(Twb.Replace("_.fcp.ObjectModelEncapsulateLegacy.true...relation connection='sqlserver.1'", "relation connection='missing'"), "Sheet 1");

            Assert.DoesNotContain(document.MessageElements.WarningMessages, m => m.Key == "QueriesRecoveryError");
            var query = Assert.Single(document.Queries);
            Assert.Equal("Orders (sales)", query.Name);
            Assert.Contains(query.SemanticLayerObjects, o => o.Name == "amount");
            Assert.Single(document.Worksheets);
        }
    }
}
