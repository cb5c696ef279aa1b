// Stand-in for the data-flow and lineage generators of gudusoft.gsqlparser and its demos
// (General SQL Parser is not served). DfModel walks the ScriptDom tree: physical tables and views,
// one result set per query block, CTE or derived table, and column relations between them.
// DataFlowAnalyzer writes that graph as <dlineage> XML; DlineageRelation writes the table-to-table
// column lineage as <dlineageRelation> XML.
using System.Text;
using System.Xml.Linq;
using demos.dlineageRelation.model.xml;
using gudusoft.gsqlparser;
using gudusoft.gsqlparser.dlineage;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace gudusoft.gsqlparser.dlineage
{
    internal sealed class DfColumn
    {
        public int Id;
        public string Name;
        public DfTable Parent;
        public string Coordinate;
    }

    internal sealed class DfTable
    {
        public int Id;
        public string Name;
        public string Alias;
        public string Kind; // table, view or resultset
        public string Type;
        public string Coordinate;
        public readonly List<DfColumn> Columns = new List<DfColumn>();
    }

    internal sealed class DfSource
    {
        public int Id;
        public DfColumn Column;
        public string Name;
        public string Value;
    }

    internal sealed class DfRelation
    {
        public int Id;
        public string Type = "dataflow";
        public DfColumn Target;
        public readonly List<DfSource> Sources = new List<DfSource>();
    }

    internal sealed class DfModel
    {
        private sealed class Scope
        {
            public readonly List<(string Alias, DfTable Table)> Entries = new List<(string, DfTable)>();
            public Scope Parent;
        }

        public readonly List<DfTable> Tables = new List<DfTable>();
        public readonly List<DfRelation> Relations = new List<DfRelation>();
        private int _id;
        private int _resultSets;

        /// <summary>Null with the parse errors in errors when the text does not parse.</summary>
        public static DfModel Build(string sql, EDbVendor vendor, StringBuilder errors)
        {
            // Parsing here goes through ScriptDomParser, and every statement and expression walked
            // below is a T-SQL ScriptDom node. General SQL Parser instead parses with its own
            // parser for each EDbVendor.
            var fragment = ScriptDomParser.Parse(sql ?? string.Empty, vendor, out var parseErrors);
            if (parseErrors.Count > 0)
            {
                foreach (var e in parseErrors)
                    errors.AppendLine($"syntax error ({e.Line},{e.Column}): {e.Message}");
                return null;
            }
            var model = new DfModel();
            if (fragment is TSqlScript script)
                foreach (var batch in script.Batches)
                    foreach (var st in batch.Statements)
                        model.Statement(st);
            return model;
        }

        private static bool Same(string a, string b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);

        private static string Coordinate(TSqlFragment f) => f == null ? null : $"[{f.StartLine},{f.StartColumn}]";

        private DfColumn Column(DfTable table, string name, TSqlFragment at = null)
        {
            var col = table.Columns.FirstOrDefault(c => Same(c.Name, name));
            if (col == null)
            {
                col = new DfColumn { Id = ++_id, Name = name, Parent = table, Coordinate = Coordinate(at) };
                table.Columns.Add(col);
            }
            return col;
        }

        private DfTable Physical(SchemaObjectName name, string kind = "table")
        {
            string full = ScriptDomParser.Name(name);
            var table = Tables.FirstOrDefault(t => t.Kind != "resultset" && Same(t.Name, full));
            if (table == null)
            {
                table = new DfTable { Id = ++_id, Name = full, Kind = kind, Type = kind, Coordinate = Coordinate(name) };
                Tables.Add(table);
            }
            else if (kind == "view")
            {
                table.Kind = table.Type = kind;
            }
            return table;
        }

        private DfTable ResultSet(string name, string type, TSqlFragment at)
        {
            var rs = new DfTable { Id = ++_id, Name = name ?? "RS-" + ++_resultSets, Kind = "resultset", Type = type, Coordinate = Coordinate(at) };
            Tables.Add(rs);
            return rs;
        }

        private void Link(DfColumn target, IEnumerable<DfSource> sources)
        {
            var rel = new DfRelation { Id = ++_id, Target = target };
            foreach (var s in sources)
            {
                s.Id = ++_id;
                if (s.Value != null) rel.Type = "constant";
                rel.Sources.Add(s);
            }
            if (rel.Sources.Count > 0) Relations.Add(rel);
        }

        private void Link(DfColumn target, DfColumn source) => Link(target, new[] { new DfSource { Column = source } });

        /// <summary>Target columns take the given names in order, else the result set names.</summary>
        private void Feed(DfTable target, IList<string> names, DfTable rs, TSqlFragment at)
        {
            for (int i = 0; i < rs.Columns.Count; i++)
            {
                string name = names != null && i < names.Count ? names[i] : rs.Columns[i].Name;
                Link(Column(target, name, at), rs.Columns[i]);
            }
        }

        private void Statement(TSqlStatement st)
        {
            switch (st)
            {
                case SelectStatement s:
                {
                    var ctes = Ctes(s.WithCtesAndXmlNamespaces);
                    var rs = Query(s.QueryExpression, ctes, null, s.Into == null ? "RESULT SET COLUMNS" : null, "select_list");
                    if (s.Into != null) Feed(Physical(s.Into), null, rs, s.Into);
                    break;
                }
                case InsertStatement i:
                {
                    var spec = i.InsertSpecification;
                    var ctes = Ctes(i.WithCtesAndXmlNamespaces);
                    var target = (spec.Target as NamedTableReference)?.SchemaObject is SchemaObjectName n ? Physical(n) : null;
                    var names = spec.Columns.Select(c => c.MultiPartIdentifier?.Identifiers.Last().Value ?? "*").ToList();
                    if (spec.InsertSource is SelectInsertSource sel)
                    {
                        var rs = Query(sel.Select, ctes, null, null, "insert-select");
                        if (target != null) Feed(target, names, rs, spec.Target);
                    }
                    else if (spec.InsertSource is ValuesInsertSource values && target != null)
                    {
                        foreach (var row in values.RowValues)
                            for (int c = 0; c < row.ColumnValues.Count && c < names.Count; c++)
                                Link(Column(target, names[c], spec.Target), Sources(row.ColumnValues[c], new Scope(), ctes));
                    }
                    break;
                }
                case UpdateStatement u:
                {
                    var spec = u.UpdateSpecification;
                    var ctes = Ctes(u.WithCtesAndXmlNamespaces);
                    var scope = new Scope();
                    var target = Target(spec.Target, spec.FromClause, scope, ctes);
                    foreach (var set in spec.SetClauses.OfType<AssignmentSetClause>().Where(a => a.Column != null && a.NewValue != null))
                        if (target != null)
                            Link(Column(target, set.Column.MultiPartIdentifier.Identifiers.Last().Value, set.Column), Sources(set.NewValue, scope, ctes));
                    break;
                }
                case DeleteStatement d:
                    Target(d.DeleteSpecification.Target, d.DeleteSpecification.FromClause, new Scope(), Ctes(d.WithCtesAndXmlNamespaces));
                    break;
                case CreateViewStatement v:
                {
                    var view = Physical(v.SchemaObjectName, "view");
                    var rs = Query(v.SelectStatement.QueryExpression, Ctes(v.SelectStatement.WithCtesAndXmlNamespaces), null, null, "select_list");
                    Feed(view, v.Columns.Select(c => c.Value).ToList(), rs, v.SchemaObjectName);
                    break;
                }
                case CreateTableStatement t when t.SelectStatement != null:
                    Feed(Physical(t.SchemaObjectName), null, Query(t.SelectStatement.QueryExpression, Ctes(t.SelectStatement.WithCtesAndXmlNamespaces), null, null, "select_list"), t.SchemaObjectName);
                    break;
                case ProcedureStatementBodyBase p when p.StatementList != null:
                    p.StatementList.Statements.ToList().ForEach(Statement);
                    break;
                case BeginEndBlockStatement b:
                    b.StatementList.Statements.ToList().ForEach(Statement);
                    break;
                case IfStatement f:
                    Statement(f.ThenStatement);
                    if (f.ElseStatement != null) Statement(f.ElseStatement);
                    break;
                case WhileStatement w:
                    Statement(w.Statement);
                    break;
                case TryCatchStatement tc:
                    tc.TryStatements.Statements.Concat(tc.CatchStatements.Statements).ToList().ForEach(Statement);
                    break;
            }
        }

        /// <summary>The written table of an UPDATE or DELETE, which may be an alias from its FROM.</summary>
        private DfTable Target(TableReference target, FromClause from, Scope scope, Dictionary<string, DfTable> ctes)
        {
            if (from != null)
                foreach (var tr in from.TableReferences)
                    Add(tr, scope, ctes);
            if (target is not NamedTableReference n) return null;
            string name = n.SchemaObject.BaseIdentifier.Value;
            if (n.SchemaObject.SchemaIdentifier == null)
            {
                var known = scope.Entries.FirstOrDefault(e => Same(e.Alias, name));
                if (known.Table != null) return known.Table;
            }
            var table = Physical(n.SchemaObject);
            scope.Entries.Add((n.Alias?.Value ?? name, table));
            return table;
        }

        private Dictionary<string, DfTable> Ctes(WithCtesAndXmlNamespaces with)
        {
            var ctes = new Dictionary<string, DfTable>(StringComparer.OrdinalIgnoreCase);
            if (with == null) return ctes;
            foreach (var cte in with.CommonTableExpressions)
            {
                string name = cte.ExpressionName.Value;
                var rs = Query(cte.QueryExpression, ctes, null, name, "with_cte");
                if (cte.Columns.Count > 0)
                {
                    var renamed = ResultSet(name, "with_cte", cte);
                    Feed(renamed, cte.Columns.Select(c => c.Value).ToList(), rs, cte);
                    rs = renamed;
                }
                ctes[name] = rs;
            }
            return ctes;
        }

        private DfTable Query(QueryExpression q, Dictionary<string, DfTable> ctes, Scope outer, string name, string type)
        {
            switch (q)
            {
                case QueryParenthesisExpression p:
                    return Query(p.QueryExpression, ctes, outer, name, type);
                case BinaryQueryExpression b:
                {
                    var first = Query(b.FirstQueryExpression, ctes, outer, null, type);
                    var second = Query(b.SecondQueryExpression, ctes, outer, null, type);
                    var rs = ResultSet(name, type, b);
                    for (int i = 0; i < first.Columns.Count; i++)
                    {
                        var sources = new List<DfSource> { new DfSource { Column = first.Columns[i] } };
                        if (i < second.Columns.Count) sources.Add(new DfSource { Column = second.Columns[i] });
                        Link(Column(rs, first.Columns[i].Name, b), sources);
                    }
                    return rs;
                }
                case QuerySpecification qs:
                {
                    var scope = new Scope { Parent = outer };
                    if (qs.FromClause != null)
                        foreach (var tr in qs.FromClause.TableReferences)
                            Add(tr, scope, ctes);
                    var rs = ResultSet(name, type, qs);
                    foreach (var element in qs.SelectElements)
                        Select(element, rs, scope, ctes);
                    return rs;
                }
                default:
                    return ResultSet(name, type, q);
            }
        }

        private void Select(SelectElement element, DfTable rs, Scope scope, Dictionary<string, DfTable> ctes)
        {
            if (element is SelectScalarExpression s)
            {
                string name = s.ColumnName?.Value
                    ?? (s.Expression as ColumnReferenceExpression)?.MultiPartIdentifier?.Identifiers.Last().Value
                    ?? ScriptDomParser.Text(s.Expression);
                Link(Column(rs, name, s), Sources(s.Expression, scope, ctes));
            }
            else if (element is SelectStarExpression star)
            {
                string qualifier = star.Qualifier?.Identifiers.Last().Value;
                foreach (var entry in scope.Entries.Where(e => qualifier == null || Same(e.Alias, qualifier) || Same(ShortName(e.Table), qualifier)))
                {
                    if (entry.Table.Kind == "resultset" && entry.Table.Columns.Any(c => c.Name != "*"))
                        foreach (var c in entry.Table.Columns.ToList())
                            Link(Column(rs, c.Name, star), c);
                    else
                        Link(Column(rs, "*", star), Column(entry.Table, "*", star));
                }
            }
        }

        private static string ShortName(DfTable t) => t.Name.Split('.').Last();

        private void Add(TableReference tr, Scope scope, Dictionary<string, DfTable> ctes)
        {
            switch (tr)
            {
                case NamedTableReference n:
                {
                    string name = n.SchemaObject.BaseIdentifier.Value;
                    DfTable table = n.SchemaObject.SchemaIdentifier == null && ctes.TryGetValue(name, out var cte) ? cte : Physical(n.SchemaObject);
                    if (table.Alias == null && n.Alias != null) table.Alias = n.Alias.Value;
                    scope.Entries.Add((n.Alias?.Value ?? name, table));
                    break;
                }
                case JoinTableReference j:
                    Add(j.FirstTableReference, scope, ctes);
                    Add(j.SecondTableReference, scope, ctes);
                    break;
                case JoinParenthesisTableReference p:
                    Add(p.Join, scope, ctes);
                    break;
                case QueryDerivedTable d:
                    scope.Entries.Add((d.Alias?.Value, Query(d.QueryExpression, ctes, scope.Parent, d.Alias?.Value, "query_table")));
                    break;
            }
        }

        /// <summary>
        /// Columns an expression reads; a literal gives its value, CURRENT_TIMESTAMP its name, and
        /// an expression reading nothing its own text as a constant.
        /// </summary>
        private List<DfSource> Sources(ScalarExpression e, Scope scope, Dictionary<string, DfTable> ctes)
        {
            var sources = new List<DfSource>();
            if (e is Literal literal)
            {
                sources.Add(new DfSource { Value = literal.Value ?? "NULL" });
                return sources;
            }
            var finder = new ReferenceFinder();
            e.Accept(finder);
            foreach (var node in finder.Found)
            {
                if (node is ScalarSubquery sub)
                {
                    var rs = Query(sub.QueryExpression, ctes, scope, null, "select_list");
                    sources.AddRange(rs.Columns.Select(c => new DfSource { Column = c }));
                }
                else if (node is ColumnReferenceExpression cr)
                {
                    var col = Resolve(cr, scope);
                    if (col != null) sources.Add(new DfSource { Column = col });
                }
            }
            string text = ScriptDomParser.Text(e);
            if (sources.Count == 0)
                sources.Add(text.IndexOf("CURRENT_TIMESTAMP", StringComparison.OrdinalIgnoreCase) >= 0
                    ? new DfSource { Name = "CURRENT_TIMESTAMP" }
                    : new DfSource { Value = text });
            return sources;
        }

        private DfColumn Resolve(ColumnReferenceExpression cr, Scope scope)
        {
            var ids = cr.MultiPartIdentifier?.Identifiers;
            if (ids == null || ids.Count == 0) return null;
            string name = cr.ColumnType == ColumnType.Wildcard ? "*" : ids.Last().Value;
            string qualifier = ids.Count > 1 ? ids[ids.Count - 2].Value : null;
            for (var s = scope; s != null; s = s.Parent)
            {
                var entries = s.Entries.Where(e => e.Table != null).ToList();
                if (qualifier != null)
                    entries = entries.Where(e => Same(e.Alias, qualifier) || Same(ShortName(e.Table), qualifier)).ToList();
                if (entries.Count == 0) continue;
                var holder = entries.FirstOrDefault(e => e.Table.Kind == "resultset" && e.Table.Columns.Any(c => Same(c.Name, name)));
                var table = holder.Table ?? entries.FirstOrDefault(e => e.Table.Kind != "resultset").Table ?? entries[0].Table;
                return Column(table, name, cr);
            }
            return null;
        }

        private sealed class ReferenceFinder : TSqlFragmentVisitor
        {
            public readonly List<TSqlFragment> Found = new List<TSqlFragment>();

            public override void ExplicitVisit(ScalarSubquery node) => Found.Add(node);

            public override void ExplicitVisit(ColumnReferenceExpression node) => Found.Add(node);
        }

        /// <summary>Physical columns that feed a column, through any result sets.</summary>
        public IEnumerable<DfColumn> Origins(DfColumn column, HashSet<DfColumn> seen = null)
        {
            seen ??= new HashSet<DfColumn>();
            if (!seen.Add(column)) yield break;
            if (column.Parent.Kind != "resultset")
            {
                yield return column;
                yield break;
            }
            foreach (var rel in Relations.Where(r => r.Target == column))
                foreach (var s in rel.Sources.Where(s => s.Column != null))
                    foreach (var o in Origins(s.Column, seen))
                        yield return o;
        }
    }

    /// <summary>Lineage engine entry: parses the script and yields its column impact.</summary>
    public class DlineageCommon
    {
        private readonly string _sql;
        private readonly EDbVendor _vendor;

        public DlineageCommon(string sqlText, EDbVendor vendor, bool strict, bool showUIInfo)
        {
            _sql = sqlText;
            _vendor = vendor;
        }

        /// <summary>Parse errors go to errorMessage and give an empty result.</summary>
        public columnImpactResult generateColumnImpact(StringBuilder errorMessage)
        {
            return new columnImpactResult { Model = DfModel.Build(_sql, _vendor, errorMessage) };
        }
    }
}

namespace demos.dlineageRelation.model.xml
{
    public class columnImpactResult
    {
        internal DfModel Model;
    }
}

namespace demos.dlineageRelation
{
    public class DlineageRelation
    {
        /// <summary>
        /// Tables and views with their columns, and one relation per physical source column
        /// feeding a table or view column.
        /// </summary>
        public string generateDlineageRelation(DlineageCommon dlineage, columnImpactResult impactResult)
        {
            var model = impactResult?.Model;
            if (model == null) return string.Empty;
            var root = new XElement("dlineageRelation");
            foreach (var t in model.Tables.Where(t => t.Kind != "resultset"))
                root.Add(new XElement("table", new XAttribute("name", t.Name), new XAttribute("isView", t.Kind == "view" ? "true" : "false"),
                    t.Columns.Select(c => new XElement("column", new XAttribute("name", c.Name)))));
            var seen = new HashSet<(DfColumn, DfColumn)>();
            foreach (var rel in model.Relations.Where(r => r.Target.Parent.Kind != "resultset"))
                foreach (var source in rel.Sources.Where(s => s.Column != null).SelectMany(s => model.Origins(s.Column)))
                    if (seen.Add((source, rel.Target)))
                        root.Add(new XElement("relation",
                            new XElement("source", new XAttribute("column", source.Name), new XAttribute("table", source.Parent.Name), new XAttribute("coordinate", source.Coordinate ?? "")),
                            new XElement("target", new XAttribute("column", rel.Target.Name), new XAttribute("table", rel.Target.Parent.Name), new XAttribute("coordinate", rel.Target.Coordinate ?? ""))));
            return root.ToString();
        }
    }
}

namespace dataFlowAnalyzer
{
    public class DataFlowAnalyzer
    {
        private readonly string _sql;
        private readonly EDbVendor _vendor;

        /// <summary>simpleOutput is accepted as the callers pass it; the full graph is always written.</summary>
        public DataFlowAnalyzer(string sqlContent, EDbVendor dbVendor, bool simpleOutput)
        {
            _sql = sqlContent;
            _vendor = dbVendor;
        }

        /// <summary>The data-flow graph as dlineage XML; parse errors go to errorMessage.</summary>
        public string generateDataFlow(StringBuilder errorMessage)
        {
            var model = DfModel.Build(_sql, _vendor, errorMessage);
            if (model == null) return string.Empty;
            var root = new XElement("dlineage");
            foreach (var t in model.Tables)
            {
                string element = t.Kind == "resultset" ? "resultset" : t.Kind;
                root.Add(new XElement(element,
                    new XAttribute("id", t.Id), new XAttribute("name", t.Name),
                    t.Alias != null && element == "table" ? new XAttribute("alias", t.Alias) : null,
                    new XAttribute("type", t.Type),
                    t.Coordinate != null ? new XAttribute("coordinate", t.Coordinate) : null,
                    t.Columns.Select(c => new XElement("column", new XAttribute("id", c.Id), new XAttribute("name", c.Name),
                        c.Coordinate != null ? new XAttribute("coordinate", c.Coordinate) : null))));
            }
            foreach (var r in model.Relations)
                root.Add(new XElement("relation", new XAttribute("id", r.Id), new XAttribute("type", r.Type),
                    End("target", r.Target),
                    r.Sources.Select(s => s.Column != null
                        ? End("source", s.Column)
                        : new XElement("source", new XAttribute("id", s.Id), new XAttribute("column", s.Name ?? s.Value ?? ""),
                            new XAttribute("parent_id", "-1"), s.Value != null ? new XAttribute("value", s.Value) : null))));
            return root.ToString();
        }

        private static XElement End(string element, DfColumn c) =>
            new XElement(element, new XAttribute("id", c.Id), new XAttribute("column", c.Name), new XAttribute("parent_id", c.Parent.Id),
                new XAttribute("parent_name", c.Parent.Name), c.Coordinate != null ? new XAttribute("coordinate", c.Coordinate) : null);
    }
}
