// Stand-in for the statement types of gudusoft.gsqlparser (General SQL Parser is not served):
// only what SQLParser calls. PlsqlReader splits Oracle PL/SQL packages, procedures and functions
// into their declarations and DML statements, which ScriptDom cannot read.
using System.Text.RegularExpressions;
using gudusoft.gsqlparser.nodes;
using gudusoft.gsqlparser.stmt;
using gudusoft.gsqlparser.stmt.oracle;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace gudusoft.gsqlparser.stmt
{
    /// <summary>
    /// Supplies the statement classes as plain holders, whose Text and Children are set by the code
    /// here, and PlsqlReader, which builds them from Oracle source with regular expressions rather
    /// than a grammar. Read strips comments and cuts the script at each CREATE header. A package
    /// becomes its variable declarations plus nested routines, and a routine becomes its
    /// parameters, its variables, and the SELECT, INSERT, UPDATE or DELETE statements found between
    /// top-level semicolons after BEGIN. These DML statement classes carry no parsed structure,
    /// only their text.
    /// </summary>
    public class TSelectSqlStatement : TCustomSqlStatement { }

    public class TInsertSqlStatement : TCustomSqlStatement { }

    public class TUpdateSqlStatement : TCustomSqlStatement { }

    public class TDeleteSqlStatement : TCustomSqlStatement { }

    public class TCreateTableSqlStatement : TCustomSqlStatement { }

    public class TAlterTableStatement : TCustomSqlStatement { }

    public class TVarDeclStmt : TCustomSqlStatement
    {
        internal string Name;
        internal string DataType;

        public TObjectName getElementName() => new TObjectName(null, Name);

        public TTypeName getDataType() => new TTypeName(DataType);
    }
}

namespace gudusoft.gsqlparser.stmt.mssql
{
    public class TMssqlDropTable : TCustomSqlStatement { }

    public class TMssqlExecute : TCustomSqlStatement
    {
        private readonly TObjectName _module;

        internal TMssqlExecute(ExecuteStatement e)
        {
            if (e.ExecuteSpecification?.ExecutableEntity is ExecutableProcedureReference p && p.ProcedureReference?.ProcedureReference?.Name is SchemaObjectName n)
                _module = new TObjectName(n.SchemaIdentifier?.Value, n.BaseIdentifier.Value, EDbObjectType.procedure);
        }

        /// <summary>The executed procedure, or null for EXEC of a string.</summary>
        public TObjectName getModuleName() => _module;
    }
}

namespace gudusoft.gsqlparser.stmt.oracle
{
    public class TPlsqlCreatePackage : TCustomSqlStatement
    {
        internal string Name;

        public TObjectName getPackageName() => new TObjectName(null, Name);
    }

    public class TPlsqlCreateProcedure : TCustomSqlStatement
    {
        internal string Name;
        internal TParameterDeclarationList Parameters;

        public TObjectName getProcedureName() => new TObjectName(null, Name);

        public TParameterDeclarationList getParameterDeclarations() => Parameters;
    }

    public class TPlsqlCreateFunction : TCustomSqlStatement
    {
        internal string Name;
        internal TParameterDeclarationList Parameters;

        public TObjectName getFunctionName() => new TObjectName(null, Name);

        public TParameterDeclarationList getParameterDeclarations() => Parameters;
    }
}

namespace gudusoft.gsqlparser
{
    internal static class PlsqlReader
    {
        private const RegexOptions Opt = RegexOptions.IgnoreCase | RegexOptions.Singleline;
        private static readonly Regex Unit = new Regex(@"\bCREATE\s+(?:OR\s+REPLACE\s+)?(?:(?:NON)?EDITIONABLE\s+)?(?<kind>PACKAGE\s+BODY|PACKAGE|PROCEDURE|FUNCTION)\s+(?<name>[\w\.""$#]+)", Opt);
        private static readonly Regex SubUnit = new Regex(@"\b(?<kind>PROCEDURE|FUNCTION)\s+(?<name>[\w""$#]+)", Opt);
        private static readonly Regex IsAs = new Regex(@"\b(IS|AS)\b", Opt);
        private static readonly Regex Begin = new Regex(@"\bBEGIN\b", Opt);
        private static readonly Regex Variable = new Regex(@"^(?<name>[\w$#""]+)\s+(?:CONSTANT\s+)?(?<type>.+?)(?:\s*(?::=|\bDEFAULT\b).*)?$", Opt);
        private static readonly Regex Parameter = new Regex(@"^(?<name>[\w$#""]+)\s+(?:(?:IN\s+OUT|IN|OUT)\s+)?(?:NOCOPY\s+)?(?<type>.+?)(?:\s*(?::=|\bDEFAULT\b).*)?$", Opt);
        private static readonly Regex Dml = new Regex(@"^\s*(?:(?:BEGIN|THEN|ELSE|LOOP|DECLARE|EXCEPTION|WHEN\s+[\w\s]+?\s+THEN|(?:ELS)?IF\b.*?\bTHEN|FOR\b.*?\bLOOP|WHILE\b.*?\bLOOP)\s+)*(?<dml>(?<kind>SELECT|INSERT|UPDATE|DELETE)\b.*)$", Opt);
        private static readonly Regex NotVariable = new Regex(@"^(CURSOR|TYPE|SUBTYPE|PRAGMA|END|BEGIN)\b|\bEXCEPTION\s*$", Opt);

        internal static bool HasUnits(string sql) => Unit.IsMatch(sql);

        internal static IEnumerable<TCustomSqlStatement> Read(string sql)
        {
            // Comments are blanked first so that CREATE, IS, AS or BEGIN inside them cannot start
            // a unit or move a boundary.
            sql = Regex.Replace(Regex.Replace(sql, @"/\*.*?\*/", " ", Opt), @"--[^\n]*", " ");
            var units = Unit.Matches(sql);
            for (int i = 0; i < units.Count; i++)
            {
                int end = i + 1 < units.Count ? units[i + 1].Index : sql.Length;
                string text = Regex.Replace(sql.Substring(units[i].Index, end - units[i].Index), @"\n\s*/\s*$", "").Trim();
                string kind = units[i].Groups["kind"].Value.ToUpperInvariant();
                string name = units[i].Groups["name"].Value.Replace("\"", "");
                int headerLength = units[i].Length;
                yield return kind.StartsWith("PACKAGE") ? Package(name, text, headerLength) : Routine(kind, name, text, headerLength);
            }
        }

        private static TCustomSqlStatement Package(string name, string text, int headerLength)
        {
            var package = new TPlsqlCreatePackage { Name = name, Text = text };
            var isAs = IsAs.Match(text, headerLength);
            if (!isAs.Success) return package;
            int start = isAs.Index + isAs.Length;
            var subs = SubUnit.Matches(text, start);
            int declEnd = subs.Count > 0 ? subs[0].Index : text.Length;
            foreach (var v in Variables(text.Substring(start, declEnd - start)))
                package.Children.Add(v);
            for (int i = 0; i < subs.Count; i++)
            {
                int end = i + 1 < subs.Count ? subs[i + 1].Index : text.Length;
                package.Children.Add(Routine(subs[i].Groups["kind"].Value.ToUpperInvariant(), subs[i].Groups["name"].Value.Replace("\"", ""),
                    text.Substring(subs[i].Index, end - subs[i].Index).Trim(), subs[i].Length));
            }
            return package;
        }

        private static TCustomSqlStatement Routine(string kind, string name, string text, int headerLength)
        {
            int pos = headerLength;
            while (pos < text.Length && char.IsWhiteSpace(text[pos])) pos++;
            var parameters = new List<TParameterDeclaration>();
            if (pos < text.Length && text[pos] == '(')
            {
                int close = Close(text, pos);
                foreach (var p in SplitTop(text.Substring(pos + 1, close - pos - 1), ','))
                {
                    var m = Parameter.Match(p.Trim());
                    if (m.Success) parameters.Add(new TParameterDeclaration(m.Groups["name"].Value.Replace("\"", ""), m.Groups["type"].Value.Trim()));
                }
                pos = close + 1;
            }

            TCustomSqlStatement routine = kind == "FUNCTION"
                ? new TPlsqlCreateFunction { Name = name, Parameters = new TParameterDeclarationList(parameters) }
                : new TPlsqlCreateProcedure { Name = name, Parameters = new TParameterDeclarationList(parameters) };
            routine.Text = text;

            // A specification ends at ';' before any IS/AS: no declarations and no body.
            var isAs = IsAs.Match(text, pos);
            int semicolon = text.IndexOf(';', pos);
            if (!isAs.Success || (semicolon >= 0 && semicolon < isAs.Index)) return routine;
            int start = isAs.Index + isAs.Length;
            var begin = Begin.Match(text, start);
            int declEnd = begin.Success ? begin.Index : text.Length;
            foreach (var v in Variables(text.Substring(start, declEnd - start)))
                routine.Children.Add(v);
            if (begin.Success)
                foreach (var part in SplitTop(text.Substring(begin.Index), ';'))
                {
                    // A part that begins with anything other than block keywords such as BEGIN,
                    // THEN or LOOP, followed by DML, yields no statement, so assignments and calls
                    // are dropped.
                    var m = Dml.Match(part);
                    if (!m.Success) continue;
                    TCustomSqlStatement st = m.Groups["kind"].Value.ToUpperInvariant() switch
                    {
                        "SELECT" => new TSelectSqlStatement(),
                        "INSERT" => new TInsertSqlStatement(),
                        "UPDATE" => new TUpdateSqlStatement(),
                        _ => new TDeleteSqlStatement()
                    };
                    st.Text = m.Groups["dml"].Value.Trim();
                    routine.Children.Add(st);
                }
            return routine;
        }

        private static IEnumerable<TVarDeclStmt> Variables(string declarations)
        {
            foreach (var item in SplitTop(declarations, ';'))
            {
                string decl = item.Trim();
                if (decl.Length == 0 || NotVariable.IsMatch(decl)) continue;
                var m = Variable.Match(decl);
                if (m.Success)
                    yield return new TVarDeclStmt { Name = m.Groups["name"].Value.Replace("\"", ""), DataType = m.Groups["type"].Value.Trim(), Text = decl };
            }
        }

        private static int Close(string text, int open)
        {
            int depth = 0;
            for (int i = open; i < text.Length; i++)
            {
                if (text[i] == '(') depth++;
                else if (text[i] == ')' && --depth == 0) return i;
            }
            return text.Length - 1;
        }

        /// <summary>Splits on the separator outside parentheses and quotes.</summary>
        private static List<string> SplitTop(string text, char separator)
        {
            var parts = new List<string>();
            int depth = 0, last = 0;
            bool quoted = false;
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (c == '\'') quoted = !quoted;
                else if (quoted) continue;
                else if (c == '(') depth++;
                else if (c == ')') depth--;
                else if (c == separator && depth == 0)
                {
                    parts.Add(text.Substring(last, i - last));
                    last = i + 1;
                }
            }
            parts.Add(text.Substring(last));
            return parts;
        }
    }
}
