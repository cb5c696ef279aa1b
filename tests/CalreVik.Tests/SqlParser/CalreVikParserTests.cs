using System.Linq;
using SQLParser;
using SQLParser.CalreVik;
using SQLParser.Exception;
using Xunit;

namespace CalreVik.Tests.SqlParser
{
    public class CalreVikParserTests
    {
        private static string[] Links(CalreVikParser parser) =>
            parser.Relations.Select(r => r.Target.FullName() + " <- " + r.Source.FullName()).OrderBy(s => s).ToArray();

        [Fact]
        public void InsertSelectWithJoinAndAliases_LinksTargetColumnsToTheAliasedTables()
        {
            var parser = new CalreVikParser();
            parser.ParseSqlRequest(
                "INSERT INTO dbo.Target (a, b) SELECT s.x, o.y FROM dbo.Src s JOIN dbo.Other o ON s.id = o.id",
                EDbVendorEnum.SqlServer, true, false);

            Assert.Equal(new[] { "dbo.Target.a <- dbo.Src.x", "dbo.Target.b <- dbo.Other.y" }, Links(parser));
            Assert.Equal(new[] { "dbo.Target <- dbo.Other", "dbo.Target <- dbo.Src" },
                parser.RelationTables.Select(r => r.Target.FullName() + " <- " + r.Source.FullName()).OrderBy(s => s).ToArray());
        }

        [Fact]
        public void CreateView_TargetsTheViewUnderItsColumnAliases()
        {
            var parser = new CalreVikParser();
            parser.ParseSqlRequest("CREATE VIEW dbo.V AS SELECT t.a, t.b AS c FROM dbo.T t", EDbVendorEnum.SqlServer, true, false);

            Assert.Equal(new[] { "dbo.V.a <- dbo.T.a", "dbo.V.c <- dbo.T.b" }, Links(parser));
            Assert.True(parser.Tables.Single(t => t.Name == "V").IsView);
        }

        [Fact]
        public void ScriptWithSyntaxError_ThrowsSyntaxErrorCarryingTheScript()
        {
            var parser = new CalreVikParser();
            const string sql = "SELEC a FROM t WHERE";

            var error = Assert.Throws<ParserExceptionSyntaxError>(() => parser.ParseSqlRequest(sql, EDbVendorEnum.SqlServer, true, false));

            Assert.Contains("[SqlTextOrigin] " + sql, error.Message);
            Assert.Empty(parser.Relations);
        }
    }
}
