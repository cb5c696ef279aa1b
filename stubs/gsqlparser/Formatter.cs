// Stand-in for the gudusoft.gsqlparser pretty-printer (General SQL Parser is not served):
// ScriptDom's script generator formats the parsed script.
using gudusoft.gsqlparser.pp.para;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace gudusoft.gsqlparser.pp.para
{
    public class GFmtOpt
    {
    }

    public static class GFmtOptFactory
    {
        public static GFmtOpt newInstance() => new GFmtOpt();
    }
}

namespace gudusoft.gsqlparser.pp.stmtformatter
{
    public static class FormatterFactory
    {
        /// <summary>Formats the text of a parser on which parse() succeeded.</summary>
        public static string pp(TGSqlParser parser, GFmtOpt option)
        {
            if (parser.Fragment == null)
                return string.Join(Environment.NewLine, parser.sqlstatements.Select(s => s.ToString()));
            new Sql170ScriptGenerator().GenerateScript(parser.Fragment, out string script);
            return script;
        }
    }
}
