/*
 * Builds a Power BI semantic layer from a deserialized data model. Each named model expression is
 * first parsed into a DataSource. Then each table's first-partition source text is classified as a
 * native SQL query, a JSON document or a database/schema/table reference. Columns and measures
 * become SemanticLayerObjectElements whose lineage points either at the extracted SQL text or at
 * physical columns, after rename and add-column steps found in the same text are traced back to
 * base columns. The DataSource list is built before any table is read, because table references
 * look up their database in it by name.
 */
using CalreVik.Connectivity.Core.Service;
using CalreVik.Connectivity.Models.Cartography.Elements.Reporting;
using CalreVik.Connectivity.PowerBI.Model.DataModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using DataSource = CalreVik.Connectivity.PowerBI.Model.DataModel.DataSource;
using Databases = CalreVik.Connectivity.Models.Cartography.Elements.Databases;

namespace CalreVik.Connectivity.PowerBI
{
    /// <summary>
    /// Stateless: no fields, so every method works only on its arguments and one instance can serve
    /// any number of models.
    /// </summary>
    public class AnalyzerDataModelSchema
    {
        /// <summary>
        /// Extract model
        /// </summary>
        /// <param name="model">Model to extract</param>
        /// <returns></returns>
        public SemanticLayerElement GetSemanticLayer(DataModelSchema model, string reportName, string reportId)
        {
            #region Semantic Layer import
            // Holds one DataSource per model expression. When Expressions is null the list stays
            // empty, so every later lookup by name yields a null database.
            List<DataSource> dataSources = new();
            if (model.Model.Expressions != null)
            {
                foreach (var datasource in model.Model.Expressions)
                {
                    dataSources.Add(ExtractDatabase(datasource));
                }
            }

            // Every column and measure id below is built from this Uid; e.g. report "r1", table
            // "Sales" and column "Amount" give Uid "r1@Sales@Amount" and internal id
            // "r1.Sales.Amount".
            SemanticLayerElement semanticLayer = new SemanticLayerElement
            {
                Name = reportName,
                Uid = reportId,
                SemanticLayerType = "Power BI",
                Technology = "Power BI",
                InternalIdentifiant = reportId + "." + model.Name
            };


            foreach (var table in model.Model.Tables)
            {
                string selectQuery = String.Empty;
                DataSource database = null;
                // Only the first partition's source is read, and its expression lines are
                // concatenated with no separator. First throws when a table has no partitions.
                string query = String.Join("", table.Partitions.First()?.Source.Expression);

                string schema = string.Empty;
                string tableName = string.Empty;
                bool isJsonDocument = false;

                // Without schema
                if (CheckForNativeQueryFunction(query))
                {
                    (selectQuery, database) = ExtractNativeQuery(query, dataSources);
                }
                else if (CheckForJsonDocumentFunction(query))
                {
                    // JSON sources keep an empty schema and table name and a null database, so
                    // their columns get no physical lineage; their measures still go through
                    // GetColumnElement with those empty values.
                    isJsonDocument = true;
                }
                else
                {
                    // The order of the checks decides the case: a native query wins over a JSON
                    // document, and only otherwise is the text parsed as a database.schema.table
                    // reference. On a match, the database is the model expression with that exact
                    // name, or null if there is none.
                    Match parts = PBIConsts.DataBaseSchemaTableRegex.Match(query);
                    if (parts.Success)
                    {
                        var dataBaseName = parts.Groups["DatabaseName"].Value;
                        schema = parts.Groups["SchemaName"].Value;
                        tableName = parts.Groups["TableName"].Value;

                        database = dataSources.FirstOrDefault(selectedDataSource => selectedDataSource.Name == dataBaseName);
                    }
                    else
                    {
                        // Without database
                        database = ExtractDatabase("", query);

                        // Fallback without a database name: ExtractDatabase takes server and
                        // database straight from this table's own text under an empty name. Schema
                        // and table then come from the shorter pattern and stay empty if it also
                        // fails.
                        parts = PBIConsts.SchemaTableRegex.Match(query);
                        if (parts.Success)
                        {
                            schema = parts.Groups["SchemaName"].Value;
                            tableName = parts.Groups["TableName"].Value;
                        }
                    }
                }


                // Extract rename and add transformations

                var renameTransformation = GetRenameFunctionColumn(query);
                // Both transformation lists are read once from the table text and shared by every
                // column and measure of the table.
                var addTransformation = GetAddColumnFunction(query);

                foreach (var column in table.Columns)
                {
                    // FormuleSelect holds the native SQL, which is empty unless the table used a
                    // native query that parsed.
                    SemanticLayerObjectElement colElement = new SemanticLayerObjectElement
                    {
                        Name = column.Name,
                        TypeObject = column.DataType,
                        Directory = table.Name,
                        Technology = "Power BI",
                        Uid = semanticLayer.Uid + "@" + table.Name + "@" + column.Name,
                        InternalIdentifiant = semanticLayer.Uid + "." + table.Name + "." + column.Name,
                        FormuleSelect = selectQuery,
                    };
                    if (!isJsonDocument)
                    {
                        // A non-empty SQL text means the lineage points at the query rather than
                        // at a table.
                        if (!string.IsNullOrEmpty(selectQuery))
                        {
                            // Column with sql request source (query in partitions)
                            colElement.AddElements(GetColumnElementInColumnWithQuery(column, selectQuery, database));
                        }
                        else
                        {
                            colElement.AddElements(GetColumnElementInColumn(column, renameTransformation, addTransformation, tableName, schema, database));
                        }
                    }



                    // A column is added only when no equal element is already present. Measures
                    // below are added without this check.
                    if (!semanticLayer.SemanticLayerObjects.Contains(colElement))
                    {
                        semanticLayer.AddElement(colElement);
                    }
                }

                //Measure columns
                if (table.Measures == null)
                    continue;

                // Measures get no data type or directory. Their lineage is every bracketed name in
                // the measure text; e.g. "SUM([Amount])" yields the single source column "Amount".
                foreach (var measure in table.Measures)
                {
                    string expression = String.Join("", measure.Expression);

                    SemanticLayerObjectElement colElement = new SemanticLayerObjectElement
                    {
                        Name = measure.Name,
                        Technology = "Power BI",
                        Uid = semanticLayer.Uid + "@" + table.Name + "@" + measure.Name,
                        InternalIdentifiant = semanticLayer.Uid + "." + table.Name + "." + measure.Name,
                        FormuleSelect = expression
                    };

                    List<string> columnNames = GetColumnInExpression(expression);

                    foreach (var columnName in columnNames)
                    {
                        // selectQuery is the table-level value, so every measure of a native-query
                        // table points at the same SQL text.
                        if (!string.IsNullOrEmpty(selectQuery))
                        {
                            // Column with sql request source (query in partitions)
                            colElement.AddElement(CreateColumnSqlALaCarte(columnName, selectQuery, database));
                        }
                        else
                        {
                            // Column from partitions or lineageTags with rename and transformations
                            colElement.AddElements(
                                GetColumnElement(
                                    columnName,
                                    string.Empty,
                                    renameTransformation,
                                    addTransformation,
                                    tableName,
                                    schema,
                                    database
                                )
                            );
                        }
                    }
                    semanticLayer.AddElement(colElement);
                }
            }
            return semanticLayer;

            #endregion
        }

        /// <summary>
        /// A column with an Expression yields one SQL-sourced element per bracketed name in it. A
        /// column without one yields a single element for its SourceColumn.
        /// </summary>
        private List<Databases.ColumnElement> GetColumnElementInColumnWithQuery(Column column, string query, DataSource database)
        {
            List<Databases.ColumnElement> columnElements = new();


            if (column.Expression != null)
            {
                string expression = String.Join("", column.Expression);
                var columnNames = GetColumnInExpression(expression);
                foreach (var col in columnNames)
                {
                    columnElements.Add(CreateColumnSqlALaCarte(col, query, database));
                }
            }
            else
            {
                columnElements.Add(CreateColumnSqlALaCarte(column.SourceColumn, query, database));
            }

            return columnElements;
        }

        /// <summary>
        /// The element has no table: only the SQL text, an empty schema name, and the database name
        /// and technology, which are null when no data source matched.
        /// </summary>
        private Databases.ColumnElement CreateColumnSqlALaCarte(string columnName, string query, DataSource database)
        {
            return new Databases.ColumnElement()
            {
                Name = columnName,
                SQLalacarte = new()
                {
                    SqlQuery = query,
                    Schema = new Databases.SchemaElement()
                    {
                        Name = "",
                        Database = new Databases.DatabaseElement()
                        {
                            Name = database?.Database,
                            Technology = database?.Technology
                        }
                    }
                }
            };
        }

        private List<Databases.ColumnElement> GetColumnElementInColumn(Column column, List<TransformationColumn> renameTranformColumns, List<TransformationColumn> addTransformationColumns, string tableName, string schema, DataSource database)
        {
            List<Databases.ColumnElement> columnElements = new List<Databases.ColumnElement>();

            if (column.Expression != null)
            {
                string expression = String.Join("", column.Expression);
                var columnNames = GetColumnInExpression(expression);
            }
            else
            {
                // A column read directly from the source is resolved through renames and add steps
                // under its SourceColumn, and its data type is carried onto each resulting
                // element.
                columnElements.AddRange(GetColumnElement(column.SourceColumn, column.DataType, renameTranformColumns, addTransformationColumns, tableName, schema, database));
            }

            return columnElements;
        }

        /// <summary>
        /// Create column element from table schema 
        /// </summary>
        /// <param name="columnName"></param>
        /// <param name="dataType"></param>
        /// <param name="renameTranformColumns"></param>
        /// <param name="addTransformationColumns"></param>
        /// <param name="tableName"></param>
        /// <param name="schema"></param>
        /// <param name="database"></param>
        /// <returns></returns>
        private List<Databases.ColumnElement> GetColumnElement(string columnName, string dataType, List<TransformationColumn> renameTranformColumns, List<TransformationColumn> addTransformationColumns, string tableName, string schema, DataSource database)
        {
            var columnElements = new List<Databases.ColumnElement>();

            string colName = columnName;
            // Renames are undone first. With a rename "a"→"b", a request for "b" continues as "a".
            // Only the first matching rename is used, and its single source is taken.
            TransformationColumn renameCol = renameTranformColumns.FirstOrDefault(c => c.TargetColumn == colName);
            if (renameCol != null)
            {
                colName = renameCol.SourceColumn.First();
            }

            List<string> colTransformationNames = new List<string>();
            // Add-column steps are traced from the pre-rename name, and each base column found
            // becomes one element sharing table, schema, database and data type. An empty result,
            // as for an added column built from no bracketed names, falls back to one element for
            // colName itself.
            colTransformationNames = FindAncestor(new List<string> { colName }, addTransformationColumns);
            if (colTransformationNames.Count > 0)
            {
                foreach (var element in colTransformationNames)
                {
                    Databases.ColumnElement columnTransformationElement = CreateColumnElement(element, tableName, schema, database, dataType);
                    columnElements.Add(columnTransformationElement);
                }

            }
            else
            {
                Databases.ColumnElement columnElement = CreateColumnElement(colName, tableName, schema, database, dataType);
                columnElements.Add(columnElement);
            }

            return columnElements;
        }

        /// <summary>
        /// Get columns names from an expression by regexp
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        private List<string> GetColumnInExpression(string expression)
        {
            var columnNames = new List<string>();

            // Every [..] span counts as a name, in text order with duplicates kept; e.g.
            // "SUM([Amount]) + [Tax]" gives Amount and Tax. A table prefix outside the brackets is
            // dropped, and a name cannot contain ']'.
            string pattern = @"\[(?<col>[^\]]+)\]";
            foreach (Match match in Regex.Matches(expression, pattern))
            {
                columnNames.Add(match.Groups["col"].Value);
            }
            return columnNames;
        }

        /// <summary>
        /// Resolves added columns to their base columns depth-first; only the first add
        /// transformation per target name is used, and a column defined from itself resolves to its
        /// own name plus its other sources.
        /// </summary>
        public List<string> FindAncestor(List<string> targetCol, List<TransformationColumn> addTransformationColumns)
        {
            List<string> foundColNames = new List<string>();
            foreach (var col in targetCol)
            {
                var matchCol = addTransformationColumns.FirstOrDefault(c => c.TargetColumn == col);
                if (matchCol != null)
                {
                    if (matchCol.SourceColumn.Contains(col))
                    {
                        foundColNames.Add(col);
                    }
                    // Example: with add steps C from [C, B] and B from [A], input [C] first keeps
                    // C as a self-reference, then resolves B to A, giving [C, A].
                    List<string> colNames = FindAncestor(matchCol.SourceColumn.Where(s => s != col).ToList(), addTransformationColumns);
                    if (colNames != null)
                    {
                        foundColNames.AddRange(colNames);
                    }
                }
                else
                {
                    foundColNames.Add(col);
                }

            }
            return foundColNames;
        }

        private Databases.ColumnElement CreateColumnElement(string columnName, string tableName, string schema, DataSource database, string dataType)
        {
            return new Databases.ColumnElement()
            {
                Name = columnName,
                TableOrView = new Databases.TableElement()
                {
                    Name = tableName,
                    Schema = new Databases.SchemaElement()
                    {
                        Name = schema,
                        Database = new Databases.DatabaseElement()
                        {
                            Name = database?.Database,
                            Technology = database?.Technology
                        }
                    }
                },
                DataType = new Databases.SqlDataType()
                {
                    TypeName = dataType
                }
            };
        }


        /// <summary>
        /// Identify rename transformation employed in the table query
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        public List<TransformationColumn> GetRenameFunctionColumn(string expression)
        {
            List<TransformationColumn> transformationColumns = new List<TransformationColumn>();
            // Matches a rename call holding one or more {"old","new"} pairs; each pair yields one
            // transformation.
            var renamePattern = @$"\b{PBIConsts.RenameColumnExpressionKey}\([^{{]+{{(?:\s*{{""(?<columnName>[^""]*)""\s*,\s*""(?<newColumnName>[^""]*)""\s*}}\s*,?)+\s*}}\)";
            foreach (Match match in Regex.Matches(expression, renamePattern, RegexOptions.IgnoreCase))
            {
                // Both groups capture once per pair, so index i of each Captures collection
                // belongs to the same pair; e.g. pairs {"a","b"},{"c","d"} give a→b and c→d.
                // Matching ignores case, and each rename has exactly one source column.
                for (int i = 0; i < match.Groups["columnName"].Captures.Count; i++)
                {
                    transformationColumns.Add(
                        new TransformationColumn
                        {
                            SourceColumn = new List<string> { match.Groups["columnName"].Captures[i].Value },
                            TargetColumn = match.Groups["newColumnName"].Captures[i].Value
                        });
                }
            }


            return transformationColumns;
        }

        /// <summary>
        /// Identify add (and modify by adding an other having the same name) column transformation employed in the table query
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        public List<TransformationColumn> GetAddColumnFunction(string expression)
        {
            List<TransformationColumn> transformationColumns = new List<TransformationColumn>();

            // Contains is case-sensitive while the pattern ignores case, so the key must appear in
            // its exact case before any add step is searched for.
            if (expression.Contains(PBIConsts.AddColumnExpressionKey))
            {
                // Takes the quoted new-column name and the next argument up to its first comma;
                // e.g. key(Prev, "Total", each [Price] * [Qty], type number) gives target Total
                // with sources Price and Qty. Only bracketed names before that comma count, and a
                // comma must follow the argument for a match.
                var addPattern = @$"\b{PBIConsts.AddColumnExpressionKey}\([^,]+\s*,\s*""(?<columnName>[^""]*)""\s*,\s*(?<expression>[^,]*),";

                foreach (Match match in Regex.Matches(expression, addPattern, RegexOptions.IgnoreCase))
                {
                    string exp = match.Groups["expression"].Value;
                    List<string> originalColumns = new List<string>();

                    string pattern = @$"\[(?<col>[^\]]+)\]";
                    // Extraire les colonnes
                    foreach (Match matchName in Regex.Matches(exp, pattern))
                    {
                        originalColumns.Add(matchName.Groups["col"].Value);
                    }

                    // An argument with no brackets gives an empty source list, which
                    // GetColumnElement then resolves to the added column's own name.
                    transformationColumns.Add(
                        new TransformationColumn
                        {
                            SourceColumn = originalColumns,
                            TargetColumn = match.Groups["columnName"].Value
                        });
                }
            }

            return transformationColumns;
        }

        /// <summary>
        /// Return a boolean indicating if the table query contains SQL request string at least 
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public bool CheckForNativeQueryFunction(string query)
        {
            // Word boundaries plus ignore-case make any mention of the call in the text enough,
            // even when ExtractNativeQuery then cannot parse its arguments.
            string pattern = @"\bValue\.NativeQuery\b";

            Match match = Regex.Match(query, pattern, RegexOptions.IgnoreCase);
            return match.Success;
        }

        /// <summary>
        /// Return a boolean indicating if the table query contains .JSON file path  
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public bool CheckForJsonDocumentFunction(string query)
        {
            // Same kind of test for the JSON document call. The caller reaches it only when no
            // native query was found.
            string pattern = @"\bJson\.Document\b";

            Match match = Regex.Match(query, pattern, RegexOptions.IgnoreCase);
            return match.Success;
        }

        /// <summary>
        /// Return the remote table SQL request under a string 
        /// </summary>
        /// <param name="query"></param>
        /// <param name="datasources"></param>
        /// <returns></returns>
        public (string, DataSource) ExtractNativeQuery(string query, List<DataSource> datasources)
        {
            string extractedSql = string.Empty;

            // Expects the instance as the first quoted string and the SQL as the second, closed by
            // a quote and ')'; e.g. Value.NativeQuery(Src, "Db1", "SELECT a FROM t") gives
            // instance Db1 and the SQL. Leading spaces of the SQL are dropped, and SQL that
            // contains a double quote does not match.
            var sqlPattern = @"\bValue\.NativeQuery\([^""]+""(?<instance>[^""]+)""\s*,\s*""\s*(?<sql>[^""]+)\""\)";

            DataSource database = null;

            var match = Regex.Match(query, sqlPattern, RegexOptions.IgnoreCase);

            // Without a match, the SQL stays empty and the database null, so the caller treats the
            // table's columns as direct table columns.
            if (match.Success)
            {
                var instance = match.Groups["instance"].Value;
                // The raw instance text is compared exactly with each DataSource.Name, whose
                // setter passes the value through FileNameNormalizer. With no match, the SQL is
                // kept but the database is null.
                database = datasources.FirstOrDefault(ds => instance == ds.Name);
                extractedSql = match.Groups["sql"].Value;
            }

            return (extractedSql, database);
        }

        /// <summary>
        /// Return the data source with server name and database for a specific datasource object
        /// </summary>
        /// <param name="datasource"></param>
        /// <returns></returns>
        public DataSource ExtractDatabase(Expression datasource)
        {
            return ExtractDatabase(datasource.Name, datasource.Expr);
        }

        /// <summary>
        /// Return the data source with server name and database for a specific datasource object
        /// </summary>
        /// <param name="dataSourceName"></param>
        /// <param name="expression"></param>
        /// <returns></returns>
        public DataSource ExtractDatabase(string dataSourceName, string expression)
        {
            // The name is set even when the pattern fails, which leaves Server, Database and
            // Technology null. On a match, the setters normalize server and database, and the
            // technology name is reformatted.
            var datasource = new DataSource()
            {
                Name = dataSourceName
            };
            if (PBIConsts.ServerBaseRegex.Match(expression) is Match parts && parts.Success)
            {
                datasource.Server = parts.Groups["ServerName"].Value;
                datasource.Database = parts.Groups["DatabaseName"].Value;
                datasource.Technology = DataFormatter.GetFormattedTechnologyName(parts.Groups["Technology"].Value); // Formatted technology name (instead of raw technology name)

            }
            return datasource;
        }
    }
}
