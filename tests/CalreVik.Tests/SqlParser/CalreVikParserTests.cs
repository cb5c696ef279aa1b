/*
 * Tests the lineage that CalreVikParser extracts from SQL scripts for several database vendors. A
 * test parses one statement and then checks `Relations`, which link target columns to source
 * columns, or `RelationTables`, which link tables. Each pair is rendered as "target <- source" and
 * the strings are sorted, so the checks do not depend on the order of the relations. Other tests
 * cover aliases, linked-server names, views, batch separators, vendor keywords and syntax errors.
 */
using System.Linq;
using SQLParser;
using SQLParser.CalreVik;
using SQLParser.Exception;
using Xunit;

namespace CalreVik.Tests.SqlParser
{
    public class CalreVikParserTests
    {
        /// <summary>
        /// Sorting ordinally by the formatted text makes a comparison with a literal array
        /// repeatable.
        /// </summary>
        private static string[] Links(CalreVikParser parser) =>
            parser.Relations.Select(r => r.Target.FullName() + " <- " + r.Source.FullName()).OrderBy(s => s).ToArray();

        [Fact]
        public void InsertSelectWithJoinAndAliases_LinksTargetColumnsToTheAliasedTables()
        {
            var parser = new CalreVikParser();
            parser.ParseSqlRequest(
                "INSERT INTO dbo.Target (a, b) SELECT s.x, o.y FROM dbo.Src s JOIN dbo.Other o ON s.id = o.id",
                EDbVendorEnum.SqlServer, true, false);

            // The aliases s and o resolve to their own tables, and the ON clause columns add no
            // column links, because exactly two links are expected.
            Assert.Equal(new[] { "dbo.Target.a <- dbo.Src.x", "dbo.Target.b <- dbo.Other.y" }, Links(parser));
            Assert.Equal(new[] { "dbo.Target <- dbo.Other", "dbo.Target <- dbo.Src" },
                parser.RelationTables.Select(r => r.Target.FullName() + " <- " + r.Source.FullName()).OrderBy(s => s).ToArray());
        }

        [Fact]
        public void InsertSelectFromALinkedServerTable_LinksTheTargetColumnToTheSourceTable()
        {
            var parser = new CalreVikParser();
            parser.ParseSqlRequest("INSERT INTO dbo.T (a) SELECT s.a FROM srv.db.dbo.S s", EDbVendorEnum.SqlServer, true, false);

            // The four-part linked-server name comes out as dbo.S, so the server and database
            // parts are not in FullName.
            Assert.Equal(new[] { "dbo.T.a <- dbo.S.a" }, Links(parser));
        }

        [Fact]
        public void CreateView_TargetsTheViewUnderItsColumnAliases()
        {
            var parser = new CalreVikParser();
            parser.ParseSqlRequest("CREATE VIEW dbo.V AS SELECT t.a, t.b AS c FROM dbo.T t", EDbVendorEnum.SqlServer, true, false);

            // Column a keeps its source name, while b is renamed to its alias c in the view.
            Assert.Equal(new[] { "dbo.V.a <- dbo.T.a", "dbo.V.c <- dbo.T.b" }, Links(parser));
            Assert.True(parser.Tables.Single(t => t.Name == "V").IsView);
        }

        [Fact]
        public void SqlServerScriptStartingWithUse_KeepsTheQueryAfterIt()
        {
            var parser = new CalreVikParser();
            // The USE statement and the GO separator do not stop the INSERT from being parsed, and
            // the square brackets are removed from the names.
            parser.ParseSqlRequest("USE [db]\nGO\nINSERT INTO [dbo].[T] ([a]) SELECT [s].[a] FROM [dbo].[S] [s]", EDbVendorEnum.SqlServer, true, false);

            Assert.Equal(new[] { "dbo.T.a <- dbo.S.a" }, Links(parser));
        }

        [Fact]
        public void SnowflakeColumnNamedWithTrue_KeepsItsName()
        {
            var parser = new CalreVikParser();
            // Under Snowflake, a column name containing "true" stays an identifier and is not read
            // as a boolean literal.
            parser.ParseSqlRequest("INSERT INTO t (is_true) SELECT s.is_true FROM s", EDbVendorEnum.Snowflake, true, false);

            Assert.Equal(new[] { "t.is_true <- s.is_true" }, Links(parser));
        }

        [Fact]
        public void DatabricksQueryGroupedByTwoColumns_LinksBothToTheirTable()
        {
            var parser = new CalreVikParser();
            // Grouping by the selected columns adds no duplicate links; the array comparison
            // requires exactly these two.
            parser.ParseSqlRequest("INSERT INTO t (a, b) SELECT s.a, s.b FROM s GROUP BY s.a, s.b", EDbVendorEnum.Databricks, true, false);

            Assert.Equal(new[] { "t.a <- s.a", "t.b <- s.b" }, Links(parser));
        }

        [Fact]
        public void DeleteThroughAnAliasOfSeveralLetters_TargetsTheAliasedTable()
        {
            var parser = new CalreVikParser();
            // The multi-letter alias ord resolves to dbo.Orders as the target, and both tables in
            // the FROM list, including Orders itself, count as sources.
            parser.ParseSqlRequest("DELETE ord FROM dbo.Orders AS ord, dbo.Archive AS arc WHERE ord.id = arc.id", EDbVendorEnum.SqlServer, true, false);

            Assert.Equal(new[] { "dbo.Orders <- dbo.Archive", "dbo.Orders <- dbo.Orders" },
                parser.RelationTables.Select(r => r.Target.FullName() + " <- " + r.Source.FullName()).OrderBy(s => s).ToArray());
        }

        [Fact]
        public void ScriptWithSyntaxError_ThrowsSyntaxErrorCarryingTheScript()
        {
            var parser = new CalreVikParser();
            const string sql = "SELEC a FROM t WHERE";

            // "SELEC" is the syntax error here, and the exception message carries the whole script
            // after the "[SqlTextOrigin] " prefix.
            var error = Assert.Throws<ParserExceptionSyntaxError>(() => parser.ParseSqlRequest(sql, EDbVendorEnum.SqlServer, true, false));

            Assert.Contains("[SqlTextOrigin] " + sql, error.Message);
            // A failed parse leaves no partial relations behind.
            Assert.Empty(parser.Relations);
        }
    }
}
