/*
 * Builds lineage from a flow table: a database table whose rows each describe one data flow from a
 * source table or query to a target table. GetDatabases, GetTables and GetPreviewTable browse
 * through the injected database discovery, setting the database or collecting data before each
 * read. GetProject reads the flow table, maps configured column names to header positions, and
 * turns each data row into a transformation. GetTransformation, AnalyseSql and
 * CreateAndAddTransformation then parse that row's SQL into column-level lineage. Most ETL
 * extraction members of the base class throw NotSupportedException.
 */
using CalreVik.BLL.Services.Connectivity.FlowTable;
using CalreVik.BLL.Services.Connectivity.SqlParser;
using CalreVik.Connectivity.Core.Cartography.Database;
using CalreVik.Connectivity.Core.Cartography.Etl;
using CalreVik.Connectivity.Core.Service;
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using CalreVik.Connectivity.Models.Cartography.Elements.ETL;
using CalreVik.Connectivity.Models.Connection;

using Newtonsoft.Json;

namespace CalreVik.Connecticity.FlowTable
{
    public class FlowTableDiscoveryService : EtlDiscoveryServiceBase
    {
        /// <summary>
        /// Every database read goes through this service, after SetDatabase or CollectData as each
        /// method requires.
        /// </summary>
        private readonly IDatabaseDiscoveryService _databaseDiscover;
        /// <summary>
        /// Compared with "SqlServer" in GetTables to choose how schemas are looked up.
        /// </summary>
        private readonly string _databaseTechnology;

        /// <summary>
        /// Created once and reused by AnalyseSql for every flow row.
        /// </summary>
        private SqlParserService _sqlParser;

        public FlowTableDiscoveryService(string databaseTechnology, IDatabaseDiscoveryService databaseDiscover, NLog.ILogger logger) : base(logger)
        {
            _databaseTechnology = databaseTechnology;
            _databaseDiscover = databaseDiscover;
            _sqlParser = new SqlParserService();
        }

        /// <summary>
        /// Throws NotSupportedException, like the connection, dataset, file and parameter getters
        /// that follow.
        /// </summary>
        public override void AnalyseEntity(IEnumerable<ProjectElement> project)
        {
            throw new NotSupportedException();
        }

        public IEnumerable<DatabaseElement> GetDatabases()
        {
            // Database properties are collected first so that GetDatabases has data to return.
            _databaseDiscover.CollectData(DatabaseElementsEnum.DatabaseProperty);
            return _databaseDiscover.GetDatabases();
        }

        /// <summary>
        /// Returns the tables and views of every readable schema of one database, each name
        /// prefixed by its schema, e.g. "dbo.Orders".
        /// </summary>
        public IEnumerable<TableElementBase> GetTables(string databaseName)
        {
            List<TableElementBase> tables = new();
            _databaseDiscover.SetDatabase(databaseName);
            // Table, view and column data are collected together after selecting the database and
            // before the schemata are read.
            _databaseDiscover.CollectData(DatabaseElementsEnum.Table | DatabaseElementsEnum.View | DatabaseElementsEnum.ColumnOfTableView);
            IEnumerable<SchemaElement> schemata = _databaseDiscover.GetSchemata(databaseName, databaseName);

            foreach (var schema in schemata)
            {
                // A failure inside one schema is logged and that schema is skipped, so the list
                // still holds the other schemas' objects; tables added before a view lookup fails
                // stay in the list.
                try
                {
                    // SQL Server schemas are looked up by Uid and other technologies by Name; the
                    // displayed prefix always uses Name.
                    var schemaName = _databaseTechnology == "SqlServer" ? schema.Uid : schema.Name;
                    var tablesInSchema = _databaseDiscover.GetTables(schemaName, databaseName, schema.InternalIdentifiant);
                    foreach (var table in tablesInSchema)
                    {
                        // Renaming changes the returned element itself, so schema "dbo" and table
                        // "Orders" give the name "dbo.Orders".
                        table.Name = schema.Name + "." + table.Name;
                        tables.Add(table);
                    }
                    var viewsInSchema = _databaseDiscover.GetViews(schemaName, schema.InternalIdentifiant);
                    foreach (var view in viewsInSchema)
                    {
                        view.Name = schema.Name + "." + view.Name;
                        tables.Add(view);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, $"Error processing schema {schema.Name} in database {databaseName}");
                }
            }

            return tables;
        }

        /// <summary>
        /// Expects "database.schema.table": "Sales.dbo.Orders" gives Sales, dbo and Orders; names
        /// with two or four parts return an empty list instead of throwing.
        /// </summary>
        public IEnumerable<RowElementValue> GetPreviewTable(string name)
        {
            string[] fqn = name.Split('.');
            if (fqn.Count() != 3)
            {
                return new List<RowElementValue>();
            }
            else
            {
                var databaseName = fqn[0];
                var schemaName = fqn[1];
                var tableName = fqn[2];

                List<RowElementValue> rows = new();
                _databaseDiscover.SetDatabase(databaseName);
                // Unlike the preview in GetProject, this call passes 4 as a third argument.
                rows.AddRange(_databaseDiscover.PreviewTable(schemaName, tableName, 4));
                return rows;
            }
        }

        public override IEnumerable<ConnectionElement> GetConnections(ProjectElement project)
        {
            throw new NotSupportedException();
        }

        public override IEnumerable<DatasetElement> GetDatasets(ProjectElement project, IEnumerable<ConnectionElement> connections)
        {
            throw new NotSupportedException();
        }

        public override IEnumerable<FileElement> GetFiles(ProjectElement project, IEnumerable<ConnectionElement> connections)
        {
            throw new NotSupportedException();
        }

        public override IEnumerable<ParameterElement> GetParameters(ProjectElement project, IEnumerable<SchemaElement> schemata)
        {
            throw new NotSupportedException();
        }

        public override ProjectElement GetProject(string flowTableModelJson)
        {
            // JSON text of "null" deserializes to null and is rejected next; malformed JSON throws
            // from the deserializer.
            FlowColumnsModel flowTableModel = JsonConvert.DeserializeObject<FlowColumnsModel>(flowTableModelJson);

            if (flowTableModel is null)
            {
                throw new ArgumentNullException(nameof(flowTableModelJson), "Flow table model cannot be null");
            }

            // The prefix names the project and is reused as the leading part of every
            // transformation name.
            ProjectElement projectElement = new()
            {
                Uid = flowTableModel.Prefix,
                Name = flowTableModel.Prefix,
                InternalIdentifiant = flowTableModel.Prefix + "(FlowTable)"
            };

            // The flow table lives in DatabaseFlow, so that database is selected before it is
            // previewed.
            _databaseDiscover.SetDatabase(flowTableModel.DatabaseFlow);

            // SourceFlow names the flow table itself, e.g. "dbo.Flows"; "Flows" or "a.dbo.Flows"
            // are rejected.
            string[] fqn = flowTableModel.SourceFlow.Split('.');
            if (fqn.Length != 2)
            {
                throw new ArgumentException("Source flow must be in the format 'Schema.Table'");
            }

            var table = _databaseDiscover.PreviewTable(fqn[0], fqn[1]);
            // The header row supplies the column names; each configured name is matched by exact,
            // case-sensitive equality, so "Source_Table" does not match "source_table" and yields
            // -1.
            var header = table.FirstOrDefault(r => r.IsHeader);
            FlowColumnsIndex index = new()
            {
                SourceTechnology = Array.FindIndex(header.Value.ToArray(), r => r == flowTableModel.SourceTechnology),
                SourceDatabase = Array.FindIndex(header.Value, r => r == flowTableModel.SourceDatabase),
                SourceSchema = Array.FindIndex(header.Value, r => r == flowTableModel.SourceSchema),
                SourceTable = Array.FindIndex(header.Value, r => r == flowTableModel.SourceTable),
                SourceQuery = Array.FindIndex(header.Value, r => r == flowTableModel.SourceQuery),
                TargetTechnology = Array.FindIndex(header.Value, r => r == flowTableModel.TargetTechnology),
                TargetDatabase = Array.FindIndex(header.Value, r => r == flowTableModel.TargetDatabase),
                TargetSchema = Array.FindIndex(header.Value, r => r == flowTableModel.TargetSchema),
                TargetTable = Array.FindIndex(header.Value, r => r == flowTableModel.TargetTable)
            };

            // Every row that is not the header becomes one transformation under the project.
            foreach (var row in table.Where(r => !r.IsHeader))
            {
                var transformation = GetTransformation(projectElement.Name, index, row);
                if (transformation != null)
                {
                    projectElement.AddTargetElement(transformation);
                }
            }

            return projectElement;
        }

        /// <summary>
        /// Turns one flow row into a transformation named prefix_targetTable: prefix "P1" and
        /// target "Orders" give "P1_Orders", with identifier "P1_Orders(FlowTable)+Sales" when the
        /// source database is Sales.
        /// </summary>
        private TransformationElement GetTransformation(string prefix, FlowColumnsIndex columnsIndex, RowElementValue rowElementValue)
        {
            // Cells are read by the positions found in GetProject; a position of -1 makes the read
            // throw, which here happens outside the try block and ends GetProject.
            string transformationName = prefix + "_" + rowElementValue.Value[columnsIndex.TargetTable];
            string transformationDatabase = rowElementValue.Value[columnsIndex.SourceDatabase];
            string query = rowElementValue.Value[columnsIndex.SourceQuery];
            string schemaName = rowElementValue.Value[columnsIndex.SourceSchema];
            // A blank query falls back to reading the whole source table, e.g. schema "dbo" and
            // table "Orders" give "select * from dbo.Orders".
            if (string.IsNullOrWhiteSpace(query))
            {
                query = "select * from " + schemaName + "." + rowElementValue.Value[columnsIndex.SourceTable];
            }
            // Queries may contain #SCHEMA#, which is replaced with the row's source schema, e.g.
            // "select * from #SCHEMA#.T" with schema dbo becomes "select * from dbo.T".
            if (query.Contains("#SCHEMA#", StringComparison.OrdinalIgnoreCase))
            {
                query = query.Replace("#SCHEMA#", schemaName);
            }

            TransformationElement transformation = new()
            {
                Uid = transformationName,
                Name = transformationName,
                InternalIdentifiant = $"{transformationName}(FlowTable)+{transformationDatabase}",
                TypeOfTreatment = "FlowTable",
                ExpressionColumn = query
            };

            // A parsing failure does not drop the row: the transformation is still returned, with
            // a warning holding at most 800 characters of the message followed by ";" and its
            // name.
            try
            {
                AnalyseSql(transformation, columnsIndex, rowElementValue);
            }
            catch (Exception ex)
            {
                transformation.MessageElements.WarningMessages.Add(new("SqlParserServiceParsing", ex.Message.Substring(0, Math.Min(800, ex.Message.Length)) + ";" + transformation.Name));
            }

            return transformation;
        }

        /// <summary>
        /// Builds the target and source tables from the row's cells, parses the row's query and
        /// attaches each resulting column to the transformation with its lineage.
        /// </summary>
        private void AnalyseSql(TransformationElement transformationParent, FlowColumnsIndex columnsIndex, RowElementValue rowElementValue)
        {

            string sourceTechnology = rowElementValue.Value[columnsIndex.SourceTechnology];
            string targetDatabase = rowElementValue.Value[columnsIndex.TargetDatabase];
            string targetSchema = rowElementValue.Value[columnsIndex.TargetSchema];
            string targetTable = rowElementValue.Value[columnsIndex.TargetTable];

            // The target database carries a single schema and is passed to the parser together
            // with the query.
            DatabaseElement targetTableDatabase = new()
            {
                Name = targetDatabase,
                Uid = targetDatabase,
                Technology = rowElementValue.Value[columnsIndex.TargetTechnology],
                Schemata = new List<SchemaElement>
                {
                    new()
                    {
                        Name = targetSchema,
                        Uid = targetSchema
                    }
                }
            };
            TableElement targetTable1 = new()
            {
                Name = targetTable,
                Uid = targetTable,
                Schema = new()
                {
                    Name = targetSchema,
                    Database = targetTableDatabase
                }
            };
            string tablename = rowElementValue.Value[columnsIndex.SourceTable];
            TableElement sourceTable = new()
            {
                Name = tablename,
                Uid = tablename,
                Schema = new()
                {
                    Name = rowElementValue.Value[columnsIndex.SourceSchema],
                    Database = new()
                    {
                        Name = rowElementValue.Value[columnsIndex.SourceDatabase],
                        Technology = sourceTechnology
                    }
                }
            };

            // The query is parsed under the formatted source technology name, and each returned
            // element is then treated as a column.
            var lstResult = _sqlParser.Parsing(transformationParent.ExpressionColumn, DataFormatter.GetFormattedTechnologyName(sourceTechnology), targetTableDatabase, true);
            foreach (var element in lstResult)
            {
                var column = element as ColumnElement;
                column.ForceTransformationCreation = true;
                CreateAndAddTransformation(transformationParent, column, targetTable1, sourceTable);
            }

        }

        /// <summary>
        /// Attaches one parsed target column: a star column hangs directly on the row
        /// transformation, while any other column gets a child transformation, e.g.
        /// "P1_Orders.Amount", that shares the row's query.
        /// </summary>
        private void CreateAndAddTransformation(TransformationElement transformationParent, ColumnElement targetColumn, TableElement targetTable, TableElement tableSource)
        {
            var transformationName = transformationParent.Name + "." + targetColumn.Name;
            TransformationElement colParent;
            if (targetColumn.IsStar)
            {
                colParent = transformationParent;
            }
            else
            {
                colParent = new()
                {
                    Name = transformationName,
                    Uid = transformationName,
                    InternalIdentifiant = transformationParent.Uid + "." + targetColumn.Name,
                    ExpressionColumn = transformationParent.ExpressionColumn
                };
                transformationParent.AddTargetElement(colParent);
            }
            // The target column is bound to the row's target table, replacing whatever table the
            // parser set.
            targetColumn.TableName = targetTable.Name;
            targetColumn.TableOrView = targetTable;
            colParent.AddTargetElement(targetColumn);
            var lstSourceColumn = targetColumn.GetSourceElements();

            foreach (var source in lstSourceColumn)
            {
                if (source is ColumnElement sourceColumn)
                {
                    // With no source table name in the row, the parser's own table is kept and
                    // only its schema is replaced by the row's schema; otherwise the column is
                    // rebound to the row's source table.
                    if (string.IsNullOrWhiteSpace(tableSource.Name))
                    {
                        if (sourceColumn.TableOrView != null)
                        {
                            sourceColumn.TableOrView.Schema = tableSource.Schema;
                        }
                    }
                    else
                    {
                        sourceColumn.TableOrView = tableSource;
                    }
                    sourceColumn.ForceTransformationCreation = true;
                }
                colParent.AddSourceElements(lstSourceColumn);
            }

        }

        /// <summary>
        /// From here down, every member except TestConnection throws NotSupportedException.
        /// </summary>
        public override IEnumerable<ProjectElement> GetProjects()
        {
            throw new NotSupportedException();
        }

        public override IEnumerable<SchemaElement> GetSchemas(ProjectElement project, IEnumerable<ConnectionElement> connections)
        {
            throw new NotSupportedException();
        }

        public override IEnumerable<TreatmentElement> GetTraitements(ProjectElement project)
        {
            throw new NotSupportedException();
        }

        public override IEnumerable<TransformationElement> GetTransformations(ProjectElement project, IEnumerable<DatasetElement> datasets)
        {
            throw new NotSupportedException();
        }

        public override void LinkBetweenEntity(IEnumerable<ProjectElement> project, IEnumerable<SchemaElement> schema)
        {
            throw new NotSupportedException();
        }

        public override void LoadContextVariable(string propertiesPath)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Connection testing is delegated to the wrapped database discovery.
        /// </summary>
        public override IConnectionResult TestConnection()
        {
            return _databaseDiscover.TestConnection();
        }

        protected override void CloseConnection()
        {
            throw new NotSupportedException();
        }

        protected override void ExtractConnections()
        {
            throw new NotSupportedException();
        }

        protected override void ExtractDatabases()
        {
            throw new NotSupportedException();
        }

        protected override void ExtractDatasets()
        {
            throw new NotSupportedException();
        }

        protected override void ExtractFiles()
        {
            throw new NotSupportedException();
        }

        protected override void ExtractLinkBetweenEntity()
        {
            throw new NotSupportedException();
        }

        protected override void ExtractParameters()
        {
            throw new NotSupportedException();
        }

        protected override void ExtractProjects()
        {
            throw new NotSupportedException();
        }

        protected override void ExtractTraitements()
        {
            throw new NotSupportedException();
        }

        protected override void ExtractTransformations()
        {
            throw new NotSupportedException();
        }

        protected override void OpenConnection()
        {
            throw new NotSupportedException();
        }
    }
}
