/*
 * Tests SqlParserService, which turns SQL into lineage elements. Given a known database model, a
 * stored procedure's tables resolve to the existing elements, and temporary tables are skipped.
 * Without a model, a two-part name such as dbo.Src fills both the schema and the database name
 * from its first part, unless the service is built with true.
 */
using CalreVik.BLL.Services.Connectivity.SqlParser;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using Xunit;

namespace CalreVik.Tests.BLLServices
{
    public class SqlParserServiceTests
    {
        [Fact]
        public void Stored_procedure_tables_are_matched_to_the_known_database_and_temporary_tables_are_skipped()
        {
            var known = new TableElement { Name = "Src" };
            var schema = new SchemaElement { Name = "dbo", Tables = new List<TableElement> { known } };
            var database = new DatabaseElement { Name = "sales", Schemata = new List<SchemaElement> { schema } };
            var procedure = new StoredProcedureElement { Name = "LoadTarget" };

            new SqlParserService().ParsingStoredProcedureSql(
                "INSERT INTO #work (x) SELECT s.x FROM dbo.Src s; INSERT INTO dbo.Target (x) SELECT w.x FROM #work w",
                procedure, database);

            // #work is skipped, so dbo.Src is the only source. It is the very instance in the
            // known model, linked to its schema.
            var source = Assert.Single(procedure.GetSourceElements());
            Assert.Same(known, source);
            Assert.Same(schema, known.Schema);
            // Target is not in the model, so a new TableElement is made for it with no schema.
            var target = Assert.IsType<TableElement>(Assert.Single(procedure.GetTargetElements()));
            Assert.Equal("Target", target.Name, ignoreCase: true);
            Assert.Null(target.Schema);
        }

        [Fact]
        public void A_single_part_source_base_names_the_database_too_unless_told_otherwise()
        {
            const string sql = "INSERT INTO dbo.Target (a) SELECT s.x FROM dbo.Src s";

            // The single inserted column a yields one ColumnElement, whose single source is Src's
            // column x.
            var column = Assert.IsType<ColumnElement>(Assert.Single(new SqlParserService().Parsing(sql, "SqlServer", null)));
            var source = Assert.IsType<ColumnElement>(Assert.Single(column.GetSourceElements()));
            Assert.Equal("dbo", source.TableOrView.Schema.Name);
            Assert.Equal("dbo", source.TableOrView.Schema.Database.Name);

            // With the constructor flag set to true, the database name stays empty and is not
            // copied from the schema part.
            column = Assert.IsType<ColumnElement>(Assert.Single(new SqlParserService(true).Parsing(sql, "SqlServer", null)));
            source = Assert.IsType<ColumnElement>(Assert.Single(column.GetSourceElements()));
            Assert.Equal(string.Empty, source.TableOrView.Schema.Database.Name);
        }
    }
}
