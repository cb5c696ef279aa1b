// Stand-in for gudusoft.gsqlparser (General SQL Parser), which is not served: only the members
// that SQLParser calls. SQL is parsed by Microsoft's T-SQL ScriptDom (all vendors; Oracle
// PL/SQL units by PlsqlReader), then wrapped into the statement/table/column types below.
using System.Collections;
using System.Text;
using System.Text.RegularExpressions;
using gudusoft.gsqlparser.nodes;
using gudusoft.gsqlparser.stmt;
using gudusoft.gsqlparser.stmt.mssql;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace gudusoft.gsqlparser
{
    public enum EDbVendor
    {
        dbvgeneric, dbvoracle, dbvmssql, dbvteradata, dbvmysql, dbvdb2, dbvpostgresql, dbvsnowflake, dbvdatabricks
    }

    public enum ESqlStatementType
    {
        sstunknown, sstselect, sstinsert, sstupdate, sstdelete, sstcreateview, sstcreatetable, sstmssqlexec
    }

    public enum EDbObjectType
    {
        unknown, table, procedure
    }

    public class TGSqlParser
    {
        private readonly EDbVendor _vendor;
        private readonly List<string> _errors = new List<string>();

        public TGSqlParser(EDbVendor vendor)
        {
            _vendor = vendor;
            sqlstatements = new TStatementList();
        }

        public string sqltext { get; set; }

        public TStatementList sqlstatements { get; private set; }

        internal TSqlFragment Fragment { get; private set; }

        /// <summary>0 when the text parses, else the number of syntax errors.</summary>
        public int parse()
        {
            _errors.Clear();
            sqlstatements = new TStatementList();
            Fragment = null;
            string sql = sqltext ?? string.Empty;

            // Oracle text that contains PL/SQL units is split by PlsqlReader, and this path always
            // returns 0 with no syntax check. General SQL Parser instead checks such text with its
            // Oracle grammar and reports errors.
            if (_vendor == EDbVendor.dbvoracle && PlsqlReader.HasUnits(sql))
            {
                foreach (var unit in PlsqlReader.Read(sql))
                    sqlstatements.Add(unit);
                return 0;
            }

            // All other vendors are parsed with the T-SQL grammar of ScriptDom, after the rewrites
            // in Parse. Syntax that only another vendor accepts therefore counts as errors here,
            // whereas General SQL Parser parses each vendor with its own grammar.
            Fragment = ScriptDomParser.Parse(sql, _vendor, out var errors);
            foreach (var e in errors)
                _errors.Add($"({e.Line},{e.Column}) {e.Message}");
            if (_errors.Count > 0)
                return _errors.Count;

            if (Fragment is TSqlScript script)
                foreach (var batch in script.Batches)
                    foreach (var st in batch.Statements)
                        sqlstatements.Add(TCustomSqlStatement.Wrap(st));
            return 0;
        }

        public int getErrorCount() => _errors.Count;

        public string getErrormessage() => string.Join(Environment.NewLine, _errors);
    }

    /// <summary>Hands the text to ScriptDom.</summary>
    internal static class ScriptDomParser
    {
        private static readonly Regex ThreePartCreate = new Regex(@"(?<create>\bCREATE\s+(?:VIEW|TABLE)\s+)(?<db>[\w$]+|""[^""]+""|\[[^\]]+\])\.(?<schema>[\w$]+|""[^""]+""|\[[^\]]+\])\.", RegexOptions.IgnoreCase);

        /// <summary>
        /// MySQL/Databricks back-quotes become brackets; outside SQL Server a created
        /// "catalog.schema.name" keeps its first two parts as one bracketed schema.
        /// </summary>
        internal static TSqlFragment Parse(string sql, EDbVendor vendor, out IList<ParseError> errors)
        {
            if (vendor == EDbVendor.dbvmysql || vendor == EDbVendor.dbvdatabricks)
                sql = Regex.Replace(sql, "`([^`]*)`", "[$1]");
            if (vendor != EDbVendor.dbvmssql)
                sql = ThreePartCreate.Replace(sql, m => m.Groups["create"].Value + "[" + m.Groups["db"].Value.Trim('"', '[', ']') + "." + m.Groups["schema"].Value.Trim('"', '[', ']') + "].");
            var parser = new TSql170Parser(true);
            using var reader = new StringReader(sql);
            return parser.Parse(reader, out errors);
        }

        internal static string Text(TSqlFragment f)
        {
            if (f == null) return string.Empty;
            if (f.ScriptTokenStream == null || f.FirstTokenIndex < 0) return string.Empty;
            var sb = new StringBuilder();
            for (int i = f.FirstTokenIndex; i <= f.LastTokenIndex; i++)
                sb.Append(f.ScriptTokenStream[i].Text);
            return sb.ToString();
        }

        internal static string Name(SchemaObjectName n) =>
            n == null ? null : string.Join(".", n.Identifiers.Select(i => i.Value));
    }

    public class TStatementList : IEnumerable<TCustomSqlStatement>
    {
        private readonly List<TCustomSqlStatement> _items = new List<TCustomSqlStatement>();

        internal void Add(TCustomSqlStatement s) => _items.Add(s);

        public int size() => _items.Count;

        public TCustomSqlStatement get(int index) => _items[index];

        public IEnumerator<TCustomSqlStatement> GetEnumerator() => _items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class TCustomSqlStatement
    {
        internal string Text;
        internal TStatementList Children = new TStatementList();
        internal TTable TargetTable;
        internal TResultColumnList ResultColumns;
        internal TWhereClause Where;
        internal TCTEList Ctes = new TCTEList();

        public TTableList tables { get; internal set; } = new TTableList();

        public TStatementList getStatements() => Children;

        public TCTEList getCteList() => Ctes;

        public TTable getTargetTable() => TargetTable;

        public TResultColumnList getResultColumnList() => ResultColumns;

        public TWhereClause getWhereClause() => Where;

        public override string ToString() => Text;

        /// <summary>Wraps a ScriptDom statement: its kind, tables, columns and nested statements.</summary>
        internal static TCustomSqlStatement Wrap(TSqlStatement st)
        {
            TCustomSqlStatement ret;
            var ctes = new TCTEList();
            if (st is StatementWithCtesAndXmlNamespaces w && w.WithCtesAndXmlNamespaces != null)
                foreach (var cte in w.WithCtesAndXmlNamespaces.CommonTableExpressions)
                    ctes.Add(new TCTE(cte.ExpressionName.Value));
            switch (st)
            {
                case SelectStatement s:
                    ret = Select(s.QueryExpression, ctes);
                    break;
                case InsertStatement i:
                    ret = new TInsertSqlStatement();
                    ret.TargetTable = TTable.From(i.InsertSpecification.Target);
                    ret.ResultColumns = new TResultColumnList(i.InsertSpecification.Columns.Select(c => new TResultColumn(c)));
                    if (i.InsertSpecification.InsertSource is SelectInsertSource source)
                        ret.Children.Add(Select(source.Select, ctes));
                    break;
                case UpdateStatement u:
                    ret = new TUpdateSqlStatement();
                    ret.TargetTable = TTable.From(u.UpdateSpecification.Target);
                    ret.ResultColumns = new TResultColumnList(u.UpdateSpecification.SetClauses.OfType<AssignmentSetClause>().Select(a => new TResultColumn(a)));
                    // Only the presence of a WHERE clause is kept here. The TWhereClause made for
                    // it holds no condition, unlike General SQL Parser, where the clause carries
                    // the parsed condition.
                    ret.Where = u.UpdateSpecification.WhereClause != null ? new TWhereClause() : null;
                    break;
                case DeleteStatement d:
                    ret = new TDeleteSqlStatement();
                    ret.TargetTable = TTable.From(d.DeleteSpecification.Target);
                    ret.Where = d.DeleteSpecification.WhereClause != null ? new TWhereClause() : null;
                    break;
                case ExecuteStatement e:
                    ret = new TMssqlExecute(e);
                    break;
                case CreateTableStatement:
                    ret = new TCreateTableSqlStatement();
                    break;
                case AlterTableStatement:
                    ret = new TAlterTableStatement();
                    break;
                case DropTableStatement:
                    ret = new TMssqlDropTable();
                    break;
                default:
                    ret = new TCustomSqlStatement();
                    break;
            }

            ret.Text = ScriptDomParser.Text(st);
            ret.Ctes = ctes;
            if (st is InsertStatement || st is UpdateStatement || st is DeleteStatement)
                AddTables(ret, st, ctes);

            foreach (var child in ChildStatements(st))
                ret.Children.Add(Wrap(child));
            return ret;
        }

        /// <summary>A query, alone or as the source of an INSERT.</summary>
        private static TSelectSqlStatement Select(QueryExpression query, TCTEList ctes)
        {
            var ret = new TSelectSqlStatement { Text = ScriptDomParser.Text(query) };
            if (query is QuerySpecification qs)
            {
                ret.ResultColumns = new TResultColumnList(qs.SelectElements.Select(TResultColumn.From));
                ret.Where = qs.WhereClause != null ? new TWhereClause() : null;
            }
            AddTables(ret, query, ctes);
            return ret;
        }

        /// <summary>Named tables of the statement; references to its CTEs are not tables.</summary>
        private static void AddTables(TCustomSqlStatement ret, TSqlFragment fragment, TCTEList ctes)
        {
            var v = new NamedTableCollector();
            fragment.Accept(v);
            foreach (var t in v.Tables.Where(t => !(t.SchemaObject.SchemaIdentifier == null && ctes.Any(c => c.Name.Equals(t.SchemaObject.BaseIdentifier.Value, StringComparison.OrdinalIgnoreCase)))))
                ret.tables.Add(TTable.From(t));
        }

        private static IEnumerable<TSqlStatement> ChildStatements(TSqlStatement st)
        {
            switch (st)
            {
                case ProcedureStatementBodyBase p when p.StatementList != null:
                    return p.StatementList.Statements;
                case BeginEndBlockStatement b:
                    return b.StatementList.Statements;
                case IfStatement i:
                    return new[] { i.ThenStatement, i.ElseStatement }.Where(s => s != null);
                case WhileStatement w:
                    return new[] { w.Statement };
                case TryCatchStatement t:
                    return t.TryStatements.Statements.Concat(t.CatchStatements.Statements);
                default:
                    return Enumerable.Empty<TSqlStatement>();
            }
        }

        private sealed class NamedTableCollector : TSqlFragmentVisitor
        {
            public readonly List<NamedTableReference> Tables = new List<NamedTableReference>();

            public override void Visit(NamedTableReference node) => Tables.Add(node);
        }
    }
}
