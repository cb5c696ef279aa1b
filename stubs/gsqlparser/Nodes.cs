// Stand-in for gudusoft.gsqlparser.nodes (General SQL Parser is not served): the node types
// SQLParser reads, filled from ScriptDom fragments or from PlsqlReader.
using System.Collections;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace gudusoft.gsqlparser.nodes
{
    /// <summary>
    /// Imitates General SQL Parser node classes as small, immutable holders. They are filled from
    /// ScriptDom fragments or from values that PlsqlReader extracts, not by the library's own
    /// parser. Names, aliases, column names and expression texts are kept as plain strings. The
    /// list classes only wrap a List with the accessors the caller uses, and TTableList.Add drops
    /// null, which TTable.From returns for any table reference that is not a named table.
    /// </summary>
    public class TObjectName
    {
        private readonly string _schema;
        private readonly string _name;
        private readonly EDbObjectType _type;

        internal TObjectName(string schema, string name, EDbObjectType type = EDbObjectType.unknown)
        {
            _schema = schema;
            _name = name;
            _type = type;
        }

        public string getSchemaString() => _schema ?? string.Empty;

        public string getTableString() => _name;

        public EDbObjectType getDbObjectType() => _type;

        public string toString() => ToString();

        public override string ToString() => _name;
    }

    public class TTable
    {
        private readonly string _schema;
        private readonly string _name;
        private readonly string _alias;

        internal TTable(string schema, string name, string alias)
        {
            _schema = schema;
            _name = name;
            _alias = alias;
        }

        internal static TTable From(TableReference reference)
        {
            if (reference is not NamedTableReference n)
                return null;
            return new TTable(n.SchemaObject.SchemaIdentifier?.Value, n.SchemaObject.BaseIdentifier.Value, n.Alias?.Value);
        }

        /// <summary>Tables reached through a synonym or CTE are not resolved here.</summary>
        public TTable getLinkTable() => null;

        public TObjectName getTableName() => new TObjectName(_schema, _name, EDbObjectType.table);

        public string getPrefixSchema() => _schema;

        public string getAliasName() => _alias;

        public string getName() => _name;
    }

    public class TTableList : IEnumerable<TTable>
    {
        private readonly List<TTable> _items = new List<TTable>();

        internal void Add(TTable t)
        {
            if (t != null) _items.Add(t);
        }

        public int size() => _items.Count;

        public TTable getElement(int index) => _items[index];

        public IEnumerator<TTable> GetEnumerator() => _items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class TExpression
    {
        private readonly string _text;
        private readonly TExpression _left;

        internal TExpression(string text, TExpression left = null)
        {
            _text = text;
            _left = left;
        }

        public TExpression getLeftOperand() => _left;

        public string toString() => ToString();

        public override string ToString() => _text;
    }

    public class TResultColumn
    {
        private readonly string _columnName;
        private readonly TExpression _expr;

        internal TResultColumn(ColumnReferenceExpression column)
        {
            _columnName = column.MultiPartIdentifier?.Identifiers.Last().Value ?? "*";
            _expr = new TExpression(ScriptDomParser.Text(column));
        }

        internal TResultColumn(AssignmentSetClause set)
        {
            var left = new TExpression(ScriptDomParser.Text(set.Column));
            _columnName = set.Column?.MultiPartIdentifier?.Identifiers.Last().Value;
            _expr = new TExpression(ScriptDomParser.Text(set), left);
        }

        private TResultColumn(string columnName, TExpression expr)
        {
            _columnName = columnName;
            _expr = expr;
        }

        internal static TResultColumn From(SelectElement element)
        {
            switch (element)
            {
                case SelectScalarExpression s when s.Expression is ColumnReferenceExpression c:
                    return new TResultColumn(c);
                case SelectScalarExpression s:
                    return new TResultColumn(s.ColumnName?.Value ?? string.Empty, new TExpression(ScriptDomParser.Text(s.Expression)));
                default:
                    return new TResultColumn(ScriptDomParser.Text(element), new TExpression(ScriptDomParser.Text(element)));
            }
        }

        /// <summary>The column name of a column reference, without its table prefix.</summary>
        public string getColumnNameOnly() => _columnName ?? string.Empty;

        public TExpression getExpr() => _expr;
    }

    public class TResultColumnList : IEnumerable<TResultColumn>
    {
        private readonly List<TResultColumn> _items;

        internal TResultColumnList(IEnumerable<TResultColumn> items) => _items = items.ToList();

        public IEnumerator<TResultColumn> GetEnumerator() => _items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class TCTE
    {
        internal TCTE(string name) => Name = name;

        internal string Name { get; }
    }

    public class TCTEList : IEnumerable<TCTE>
    {
        private readonly List<TCTE> _items = new List<TCTE>();

        internal void Add(TCTE cte) => _items.Add(cte);

        public IEnumerator<TCTE> GetEnumerator() => _items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class TWhereClause
    {
    }

    public class TTypeName
    {
        private readonly string _text;

        internal TTypeName(string text) => _text = text;

        public override string ToString() => _text;
    }

    public class TParameterDeclaration
    {
        private readonly string _name;
        private readonly string _dataType;

        internal TParameterDeclaration(string name, string dataType)
        {
            _name = name;
            _dataType = dataType;
        }

        public TObjectName getParameterName() => new TObjectName(null, _name);

        public TTypeName getDataType() => new TTypeName(_dataType);
    }

    public class TParameterDeclarationList : IEnumerable<TParameterDeclaration>
    {
        private readonly List<TParameterDeclaration> _items;

        internal TParameterDeclarationList(IEnumerable<TParameterDeclaration> items) => _items = items.ToList();

        public IEnumerator<TParameterDeclaration> GetEnumerator() => _items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
