using System.Text.RegularExpressions;

namespace CalreVik.Connectivity.Cognos.Model
{
    /// <summary>
    /// A column named in an expression: [schema].[table].[column], "table"."column" or
    /// table.column.
    /// </summary>
    public class CognosColumnReference
    {
        public string Schema { get; set; }
        public string Table { get; set; }
        public string Column { get; set; }

        /// <summary>
        /// The parts given, joined with dots, e.g. "Sales.Orders.Amount".
        /// </summary>
        public string FullName { get; set; }
    }

    /// <summary>
    /// Database named by a data source connection string.
    /// </summary>
    public record CognosDataSourceResult(string Technology, string DatabaseName);

    public static class CognosExpressionParser
    {
        // Type codes of the connection string, e.g. ";LOCAL;JD-SS;URL=..." or ";LOCAL;OL;DBInfo_Type=MS;...".
        private static readonly Dictionary<string, string> Technologies = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            ["JD-SS"] = "Sql Server", ["SS"] = "Sql Server", ["MS"] = "Sql Server",
            ["JD-OR"] = "Oracle", ["OR"] = "Oracle",
            ["JD-PG"] = "PostgreSQL", ["PG"] = "PostgreSQL",
            ["JD-D2"] = "DB2", ["D2"] = "DB2",
            ["JD-MY"] = "MySQL", ["JD-SF"] = "Snowflake"
        };

        /// <summary>
        /// Reads the technology (type code, or DBInfo_Type for OLE DB) and the database (Initial
        /// Catalog, DATABASENAME or the path of a JDBC URL) of a connection string.
        /// </summary>
        public static CognosDataSourceResult ParseDataSource(string connectString)
        {
            var parts = connectString.Split(';').Select(p => p.Trim()).ToList();
            string Value(string key) => parts.Where(p => p.StartsWith(key + "=", StringComparison.OrdinalIgnoreCase)).Select(p => p.Substring(key.Length + 1)).FirstOrDefault();
            var code = parts.FirstOrDefault(p => Technologies.ContainsKey(p)) ?? Value("DBInfo_Type");
            var database = Value("Initial Catalog") ?? Value("DATABASENAME") ?? Value("Database");
            var url = Value("URL");
            if (database == null && url != null)
            {
                var match = Regex.Match(url, @"//[^/;]+/(?<db>[^?;/]+)");
                database = match.Success ? match.Groups["db"].Value : null;
            }
            return new CognosDataSourceResult(code != null && Technologies.TryGetValue(code, out var technology) ? technology : code, database);
        }

        private const string Segment = @"(?:\[[^\]]+\]|""[^""]+""|[A-Za-z_]\w*)";

        // A reference is a dotted chain of segments, or one bracketed or quoted segment; a name
        // followed by "(" is a function and is skipped.
        private static readonly Regex Reference = new Regex(@"(?<![\w\]""])(" + Segment + @"(?:\." + Segment + @")+|\[[^\]]+\]|""[^""]+"")(?!\s*\()");

        private static readonly Regex SearchPathName = new Regex(@"\[@name='(?<name>[^']*)'\]");

        public static List<CognosColumnReference> ExtractColumns(string expression)
        {
            var references = new List<CognosColumnReference>();
            if (string.IsNullOrWhiteSpace(expression))
            {
                return references;
            }
            foreach (Match match in Reference.Matches(expression))
            {
                var parts = Regex.Matches(match.Value, Segment).Select(m => m.Value.Trim('[', ']', '"')).ToList();
                var reference = new CognosColumnReference
                {
                    Column = parts[^1],
                    Table = parts.Count > 1 ? parts[^2] : null,
                    Schema = parts.Count > 2 ? parts[^3] : null,
                    FullName = string.Join(".", parts.TakeLast(3))
                };
                references.Add(reference);
            }
            return references;
        }

        /// <summary>
        /// Reads the names of a search path, e.g.
        /// /dataSource[@name='GO']/dataSourceConnection[@name='go']/dataSourceSchema[@name='sales/dbo']
        /// gives data source "GO", database "sales" and schema "dbo"; without a "catalog/schema"
        /// form the database is the second name.
        /// </summary>
        public static CognosSourceResult SearchPathParse(string searchPath)
        {
            var names = SearchPathName.Matches(searchPath ?? "").Select(m => m.Groups["name"].Value).ToList();
            if (names.Count == 0)
            {
                return new CognosSourceResult(null, null, null);
            }
            var last = names[^1];
            var slash = last.IndexOf('/');
            if (slash >= 0)
            {
                return new CognosSourceResult(names[0], last.Substring(0, slash), last.Substring(slash + 1));
            }
            return new CognosSourceResult(names[0], names.Count > 2 ? names[1] : null, last);
        }
    }
}
