/*
 * Pulls lineage facts out of Power Query M text with regular expressions: database, schema, table,
 * file and sheet names, the technology behind a source, embedded native SQL, and the steps of a
 * let-chain. Every method that returns a string returns an empty string, not null, when nothing
 * matches, so callers test with IsNullOrEmpty. ExtractColumnElement turns a scanned table and
 * column into a ColumnElement whose shape depends on whether the source is Excel, a physical table
 * or a SQL query. FindColumnTransformationIfExists then searches the step list built by
 * AnalyzePowerQuery for a step that mentions that column. ExtractNativeQuery falls back on
 * ExtractElementsAfterQuery and the database-name extractor when its own patterns yield no SQL.
 */
using CalreVik.Connectivity.Core.Service;
using CalreVik.Connectivity.Models.Cartography.Constants;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using CalreVik.Connectivity.Models.Cartography.Elements.ETL;
using CalreVik.Connectivity.Models.Cartography.Elements.Reporting;
using CalreVik.Connectivity.PowerBI.Model.PowerQueryMAnalyzerModel;
using CalreVik.Connectivity.PowerBI.Model.ScanResultModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.IO;
using ILogger = NLog.ILogger;
using NLog;

namespace CalreVik.Connectivity.PowerBI
{
    public class PBIPowerQueryAnalyzerService
    {
        private readonly ILogger _logger = NLog.LogManager.GetCurrentClassLogger();

        public PBIPowerQueryAnalyzerService()
        {
        }

        /// <summary>
        /// Returns the DatabaseName group of PBIConsts.ServerBaseRegex, or empty for null input or
        /// no match; unlike the columns variant below it has no ODBC fallback.
        /// </summary>
        public string ExtractDataBaseNameFromDataSetTableExpression(string powerQueryMExpression)
        {
            string databaseName = string.Empty;

            if (powerQueryMExpression != null)
            {
                var matchServer = PBIConsts.ServerBaseRegex.Match(powerQueryMExpression);

                if (matchServer.Success)
                {
                    databaseName = matchServer.Groups["DatabaseName"].Value;
                }
            }

            return databaseName;
        }

        /// <summary>
        /// Tries ServerBaseRegex first and PBIConsts.OdbcServerBaseRegex only when it fails, so
        /// text matching both yields the first pattern's groups. The Technology group is normalized
        /// through DataFormatter.GetFormattedTechnologyName; on null input or no match both results
        /// are empty.
        /// </summary>
        public string ExtractDataBaseNameAndTechnologyFromColumnsExpression(string powerQueryMExpression, out string technology)
        {
            string databaseName = string.Empty;
            technology = string.Empty;

            if (powerQueryMExpression != null)
            {
                var matchServer = PBIConsts.ServerBaseRegex.Match(powerQueryMExpression);

                if (matchServer.Success)
                {
                    databaseName = matchServer.Groups["DatabaseName"].Value;
                    technology = DataFormatter.GetFormattedTechnologyName(matchServer.Groups["Technology"].Value);
                }
                else
                {
                    var odbcMatchServer = PBIConsts.OdbcServerBaseRegex.Match(powerQueryMExpression);

                    if (odbcMatchServer.Success)
                    {
                        databaseName = odbcMatchServer.Groups["DatabaseName"].Value;
                        technology = DataFormatter.GetFormattedTechnologyName(odbcMatchServer.Groups["Technology"].Value);
                    }
                }
            }

            return databaseName;
        }

        /// <summary>
        /// Shared by the file and sheet extractors: type picks the pattern and group, "Files" using
        /// ExcelServerBaseRegex with FileName and "Sheets" using ExcelSheetRegex with SheetName.
        /// Any other type leaves match null and returns empty.
        /// </summary>
        private string ExtractFromTableExpression(string expression, string type)
        {
            string valueAfter = string.Empty;
            string groupName = string.Empty;
            Match match = null;

            if (expression != null)
            {
                if (type == "Files")
                {
                    match = PBIConsts.ExcelServerBaseRegex.Match(expression);
                    groupName = "FileName";
                }
                else if (type == "Sheets")
                {
                    match = PBIConsts.ExcelSheetRegex.Match(expression);
                    groupName = "SheetName";
                }

                if (match != null && match.Success)
                {
                    valueAfter = match.Groups[groupName].Value;

                    if (type == "Files")
                    {
                        // Only file names are percent-decoded, e.g. My%20Book.xlsx becomes My
                        // Book.xlsx; sheet names are returned exactly as captured.
                        valueAfter = Uri.UnescapeDataString(valueAfter);
                    }
                }
            }
            return valueAfter;
        }

        public string ExtractFileNameFromTableExpression(string powerQueryExpression)
        {
            return ExtractFromTableExpression(powerQueryExpression, "Files");
        }

        public string ExtractSheetNameFromTableExpression(string powerQueryExpression)
        {
            return ExtractFromTableExpression(powerQueryExpression, "Sheets");
        }

        /// <summary>
        /// Reads the value between [Schema=" and the following ",Item, e.g.
        /// {[Schema="dbo",Item="Sales"]} gives dbo, and falls back to the SchemaName group of
        /// PBIConsts.OdbcSchemaRegex. The lookbehind and lookahead keep the quotes out of
        /// match.Value. The expression must not be null, since Regex.Match throws
        /// ArgumentNullException on null input.
        /// </summary>
        public string ExtractSchemaName(string powerQueryMExpression)
        {
            string schemaName = string.Empty;

            var regexSchemaVal = "(?<=\\[Schema=\")[^\\\"]+(?=\\\",Item)";
            var match = Regex.Match(powerQueryMExpression, regexSchemaVal);
            if (match.Success)
            {
                schemaName = match.Value;
            }
            else
            {
                match = PBIConsts.OdbcSchemaRegex.Match(powerQueryMExpression);
                if (match.Success)
                {
                    schemaName = match.Groups["SchemaName"].Value;
                }
            }

            return schemaName;
        }

        public string ExtractTableName(string powerQueryMExpression)
        {
            string tableName = string.Empty;

            var regexTableVal = "(?<=Item=\")[^\"]+";
            // Every Item=" occurrence is visited and each overwrites the previous one, so the last
            // wins: text with Item="Sales" followed later by Item="Orders" yields Orders.
            foreach (Match match in Regex.Matches(powerQueryMExpression, regexTableVal))
            {
                tableName = match.Value;
            }

            // The ODBC pattern is consulted only when no Item=" value was found at all.
            if (string.IsNullOrEmpty(tableName))
            {
                var match = PBIConsts.OdbcTableRegex.Match(powerQueryMExpression);
                if (match.Success)
                {
                    tableName = match.Groups["TableName"].Value;
                }
            }

            return tableName;
        }

        /// <summary>
        /// Branch order decides the shape: Excel is checked first whatever else is set, then a
        /// physical table name, then a SQL query; a table with none of these gets null.
        /// </summary>
        public ColumnElement ExtractColumnElement(ScanResultDataSetTables table, ScanResultTableColumns column)
        {
            if (table.databaseTechnology == "Excel")
            {
                // For Excel, databaseName holds the full file path, so C:\Data\book.xlsx splits
                // into Name book.xlsx and Path C:\Data, and schemaName is reused as the sheet
                // name.
                var fileName = Path.GetFileName(table.databaseName);
                var filePath = Path.GetDirectoryName(table.databaseName);
                var columnElement = new ColumnElement
                {
                    Name = column.name,
                    TableName = table.physicalName,
                    SheetName = table.schemaName,
                    File = new FileElement
                    {
                        Name = fileName,
                        Path = filePath,
                        ToolTechnologyOrigin = TechnologyEnum.PowerBI
                    },
                    DataType = new SqlDataType
                    {
                        TypeName = column.columnType
                    }
                };

                return columnElement;
            }
            else if (!string.IsNullOrEmpty(table.physicalName))
            {
                // A physical table nests table, schema and database elements, copying the scanned
                // technology string unchanged.
                var columnElement = new ColumnElement
                {
                    Name = column.name,
                    TableName = table.physicalName,
                    TableOrView = new TableElement
                    {
                        Name = table.physicalName,
                        Schema = new SchemaElement
                        {
                            Name = table.schemaName,
                            Database = new DatabaseElement
                            {
                                Name = table.databaseName,
                                Technology = table.databaseTechnology
                            }
                        }
                    },
                    DataType = new SqlDataType
                    {
                        TypeName = column.columnType
                    }
                };

                return columnElement;
            }
            else if (!string.IsNullOrEmpty(table.sqlValue))
            {
                // Without a physical name, the column points at the SQL text instead of a table,
                // still carrying the schema and database.
                var columnElement = new ColumnElement
                {
                    Name = column.name,
                    SQLalacarte = new SQLalacarteElement
                    {
                        SqlQuery = table.sqlValue,
                        Schema = new SchemaElement
                        {
                            Name = table.schemaName,
                            Database = new DatabaseElement
                            {
                                Name = table.databaseName,
                                Technology = table.databaseTechnology
                            }
                        }
                    },
                    DataType = new SqlDataType
                    {
                        TypeName = column.columnType
                    }
                };

                return columnElement;
            }

            return null!;
        }

        public string TryDeductDatabaseTechnology(string datasetExpression)
        {
            // Try to deduct the technology from the exrpression
            // The expression likely contains something like:
            // `let Source = Sql.Databases("server\instance")`
            // `let Source = Excel.Contents("e:\Data\file.xlsx")`, in which case we consider the result as `Excel`

            var result = Regex.Match(datasetExpression, "\\b(?<tech>\\w+)\\.Databases?\\b");
            // The Databases form is tried first, so an expression containing both Sql.Database and
            // Excel.Contents reports the database technology. The optional s also accepts the
            // singular, as in Sql.Database(...), whose tech group is Sql.
            if (result.Success)
            {
                return DataFormatter.GetFormattedTechnologyName(result.Groups["tech"].Value);
            }

            result = Regex.Match(datasetExpression, "\\b(?<tech>\\w+)\\.Contents?\\b");
            if (result.Success)
            {
                return DataFormatter.GetFormattedTechnologyName(result.Groups["tech"].Value);
            }

            // Neither pattern matched: the caller gets an empty technology, not null.
            return string.Empty;
        }

        /// <summary>
        /// Each assignment of the form target = Table.Function(source, rest) becomes one entry, in
        /// text order.
        /// </summary>
        public List<PowerQueryExtractedTransformations> AnalyzePowerQuery(string powerQueryExpression)
        {
            List<PowerQueryExtractedTransformations> powerQueryExtractedTransformationsList = new List<PowerQueryExtractedTransformations>();

            // tabletgt is either a quoted #"..." step name or a run of non-space characters;
            // tblsrc stops at the first comma and expression takes the rest of the line, since .
            // does not cross newlines without Singleline. Example: #"Changed Type" =
            // Table.TransformColumnTypes(Source,{{"Col", type text}}) gives target #"Changed
            // Type", function TransformColumnTypes, source Source, expression {{"Col", type
            // text}}).
            string pattern = @"(?<tabletgt>(\#""[^""]*""|[^\s]*))\s*=\s*Table.(?<fct>[^\(]*)\((?<tblsrc>[^,]*),(?<expression>.*)";
            foreach (Match m in Regex.Matches(powerQueryExpression, pattern))
            {
                PowerQueryExtractedTransformations powerQueryExtractedTransformations = new PowerQueryExtractedTransformations
                {
                    TableTarget = m.Groups["tabletgt"].Value,
                    Function = m.Groups["fct"].Value,
                    TableSource = m.Groups["tblsrc"].Value,
                    Expression = m.Groups["expression"].Value
                };

                powerQueryExtractedTransformationsList.Add(powerQueryExtractedTransformations);
            }

            return powerQueryExtractedTransformationsList;
        }

        /// <summary>
        /// Returns the first step in list order whose Expression contains the column name as a
        /// case-sensitive substring, or null when none does; a column named Id therefore also
        /// matches an expression mentioning OrderId.
        /// </summary>
        public PowerQueryExtractedTransformations FindColumnTransformationIfExists(ColumnElement columnElement, List<PowerQueryExtractedTransformations> powerQueryExtractedTransformationsList)
        {
            string columnName = columnElement.Name;
            return powerQueryExtractedTransformationsList.Find(t => t.Expression.Contains(columnName));
        }

        /// <summary>
        /// True when the text calls Value.NativeQuery, matched case-insensitively as a whole word,
        /// or carries a [Query="..."] option; the second check runs only if the first fails.
        /// </summary>
        public bool CheckForNativeQueryFunction(string query)
        {
            string pattern2 = @"\bValue\.NativeQuery\b";
            Match matchNativeQyery = Regex.Match(query, pattern2, RegexOptions.IgnoreCase);
            bool nativeQueryFlag = matchNativeQyery.Success;

            if (!matchNativeQyery.Success)
            {
                // [^"]* means this check recognizes only a Query value that contains no quote
                // characters.
                Match matchQuery = Regex.Match(query, "\\[Query=\"([^\"]*)\"\\]", RegexOptions.IgnoreCase);

                if (matchQuery.Success)
                {
                    nativeQueryFlag = matchQuery.Success;
                }
            }

            return nativeQueryFlag;
        }

        /// <summary>
        /// Pulls the SQL from a [Query="..."] option and undoes M escaping: doubled quotes become
        /// one, #(lf) becomes a newline and #(tab) a single space. Example: [Query="SELECT
        /// ""A""#(lf)FROM T"] gives SELECT "A", a line break, then FROM T. Null or empty input
        /// returns empty.
        /// </summary>
        private string ExtractElementsAfterQuery(string tableSourceExpression)
        {
            var sqlValue = string.Empty;

            if (string.IsNullOrEmpty(tableSourceExpression))
            {
                return sqlValue;
            }

            Match match = Regex.Match(tableSourceExpression, @"\[Query=""((?:[^""]|"""")*)""\]");

            if (match.Success && match.Groups.Count > 1)
            {
                sqlValue = match.Groups[1].Value.Replace("\"\"", "\"").Replace("#(lf)", "\n").Replace("#(tab)", " ");
            }
            return sqlValue;
        }

        public (string sqlValue, string databaseName) ExtractNativeQuery(string query, List<ScanResultDataSourceExpressions> expressions)
        {
            // Extract Native Query from the expression
            // The query likely contains something like:
            // `Value.NativeQuery(Snowflake.Databases("127.0.0.1:12345",[Implementation="2.0"]){[Name="srv",Kind="Database"]}[Data], "SELECT CON1.CUST_CD AS \"Customer\", EMP.EMPE_NAME AS \"Employee\"  FROM SALES_DEV.PUBLIC.CONC_SALE_PART1 CON1 INNER JOIN SALES_DEV.PUBLIC.EMPLOYEE_PRTE EMP ON CON1.EMPE_KEY = EMP.EMPE_KEY",[EnableFolding=true])
            // `Value.NativeQuery(Snowflake.Databases(server,warehouse,[Implementation="2.0"]){[Name=db,Kind="Database"]}[Data], "SELECT ID, POSTCODE, ITEM FROM SALES_DB.PUBLIC.ADDRESS" & param1,null,[EnableFolding=true])
            //    -> where param1 is a reference to Expression like  `SALES_DB.PUBLIC.HOUSE(PRODUCT_CODE = "&param1&")"`
            //    -> in which case we must get the value resolved from references containing a text such as `(PRODUCT_CODE = "X1234567")`

            string sqlValue = string.Empty;
            string databaseName = string.Empty;
            // regexPattern1 captures the Name value of the navigation record up to the first comma
            // or bracket, quotes included (e.g. "srv", or a parameter reference such as db).
            // regexPattern2 then requires the SQL to be one quoted literal with no quote
            // characters inside, followed by a comma.
            string regexPattern1 = "\\bValue\\.NativeQuery\\([^{]+{\\[Name=(?<instance>[^\\],]+)[^\\]]*\\]}\\[Data\\],\\s+";
            string regexPattern2 = "\\bValue\\.NativeQuery\\([^{]+{\\[Name=(?<instance>[^\\]]+)\\]}\\[Data\\],\\s+\\\"(?<sql>[^\\\"]+)\\\",";

            // Try to get only the query itself
            var nativeQueryQueryOnlyMatchResult = Regex.Match(query, regexPattern1, RegexOptions.IgnoreCase);
            if (nativeQueryQueryOnlyMatchResult.Success)
            {
                var instanceName = nativeQueryQueryOnlyMatchResult.Groups["instance"].Value;
                // The first expression whose name occurs inside the captured instance is taken,
                // and its first double-quoted literal becomes the database name: an expression
                // named db whose text starts with "SALES_DB" yields SALES_DB. If none matches,
                // databaseName stays empty. expressions must be non-null here, since
                // FirstOrDefault throws on a null source.
                var expressionVals = expressions.FirstOrDefault(exp => instanceName.Contains(exp.name));
                if (expressionVals != null)
                {
                    var regexExtractUnderQuotes = "\\\"([^\\\"]+)\\\"";
                    var matchBetweenQuotes = Regex.Match(expressionVals.expression, regexExtractUnderQuotes, RegexOptions.IgnoreCase);

                    if (matchBetweenQuotes.Success)
                    {
                        databaseName = matchBetweenQuotes.Groups[1].Value;
                    }

                }

                // A concatenation " & db & " is replaced by the resolved name, then any other " &
                // ... & " segment is removed outright, so regexPattern2 sees one contiguous
                // literal. Example: "FROM " & db & ".PUBLIC.T" becomes "FROM SALES_DB.PUBLIC.T".
                string replacedQuery = query.Replace("\" & " + nativeQueryQueryOnlyMatchResult.Groups["instance"].Value + " & \"", databaseName);
                string removePattern = "\\\"\\s*& .*?&\\s*\\\"";
                var removedQuery = Regex.Replace(replacedQuery, removePattern, "");
                var nativeQueryMatchResult = Regex.Match(removedQuery, regexPattern2, RegexOptions.IgnoreCase);
                if (nativeQueryMatchResult.Success)
                {
                    sqlValue = nativeQueryMatchResult.Groups["sql"].Value;
                }
            }

            // Fallback when the NativeQuery form gave no SQL: the SQL is read from a [Query="..."]
            // option and the database name from the server patterns, replacing any name resolved
            // above; the technology output is discarded.
            if (string.IsNullOrEmpty(sqlValue))
            {
                sqlValue = ExtractElementsAfterQuery(query);
                string technology;
                databaseName = ExtractDataBaseNameAndTechnologyFromColumnsExpression(query, out technology);

            }

            return (sqlValue, databaseName);
        }

        /// <summary>
        /// Lists the navigation steps of a let-chain. The first pattern takes target =
        /// source{[Schema="s",Item="i"]}[Data], e.g. dbo_Sales =
        /// Source{[Schema="dbo",Item="Sales"]}[Data] gives target dbo_Sales, source Source and
        /// expression "dbo Sales".
        /// </summary>
        internal List<PowerQueryExtractedTransformations> ExtractSourceItem(string tableSourceExpression)
        {
            List<PowerQueryExtractedTransformations> powerQueryExtractedTransformationsList = new List<PowerQueryExtractedTransformations>();

            string pattern = @"(?<tabletgt>(\#""[^""]*""|[^\s]*))\s*=\s*(?<tablesrc>(\#""[^""]*""|[^\s]*)){\[Schema=""(?<schema>[^""]*)"",Item=""(?<item>[^""]*)""\]}\[Data\]";
            foreach (Match m in Regex.Matches(tableSourceExpression, pattern))
            {
                PowerQueryExtractedTransformations powerQueryExtractedTransformations = new PowerQueryExtractedTransformations
                {
                    TableTarget = m.Groups["tabletgt"].Value,
                    Function = "SourceItem",
                    TableSource = m.Groups["tablesrc"].Value,
                    Expression = m.Groups["schema"].Value + " " + m.Groups["item"].Value
                };
                powerQueryExtractedTransformationsList.Add(powerQueryExtractedTransformations);
            }

            // Only when no schema/item navigation exists does a looser pattern run, catching
            // target = source, with exactly one whitespace character after the equals sign and a
            // source without parentheses; these entries leave Expression unset.
            if (!powerQueryExtractedTransformationsList.Any())
            {
                pattern = @"(?<tabletgt>(\#""[^""]*""?)|[\w]*)\s*=\s(?<tablesrc>(\#"")?[^""\(]*("")?),";

                foreach (Match m in Regex.Matches(tableSourceExpression, pattern))
                {
                    PowerQueryExtractedTransformations powerQueryExtractedTransformations = new PowerQueryExtractedTransformations
                    {
                        TableTarget = m.Groups["tabletgt"].Value,
                        Function = "SourceItem",
                        TableSource = m.Groups["tablesrc"].Value
                    };
                    powerQueryExtractedTransformationsList.Add(powerQueryExtractedTransformations);
                }
            }

            return powerQueryExtractedTransformationsList;
        }

        /// <summary>
        /// Returns the step named after the first word "in" followed by whitespace. `in #"Changed Type"`
        /// gives #"Changed Type".
        /// </summary>
        internal string ExtractVirtualTableName(string tableSourceExpression)
        {
            string valueAfter = string.Empty;
            // \b stops words that end in "in", such as join, from matching, and the first
            // qualifying in wins; \s+ also spans line breaks, so in on one line and the step name
            // on the next still match.
            Regex regex = new Regex("\\bin\\s+(?<TableOut>\\#\\\"[^\\\"]*\\\"|[^\\s]*)");

            var match = regex.Match(tableSourceExpression);
            if (match.Success)
            {
                valueAfter = match.Groups["TableOut"].Value;
            }

            return valueAfter;
        }

        /// <summary>
        /// Collects names written as a single quoted string in braces, e.g. {"A"} gives A. A list
        /// such as {"A", "B"} or a pair such as {{"Col", type text}} yields nothing, because the
        /// closing brace must follow the quote directly.
        /// </summary>
        internal List<string> ExtractColumns(string expression)
        {
            List<string> columns = new List<string>();

            string pattern = @"({\""(?<col>[^\""]+)\""})";
            foreach (Match m in Regex.Matches(expression, pattern))
            {
                columns.Add(m.Groups["col"].Value);
            }

            return columns;
        }
    }
}
