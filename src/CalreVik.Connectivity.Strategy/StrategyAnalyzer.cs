/*
 * Maps Strategy reports onto cartography elements, following each report down through its
 * attributes, metrics, prompts, hierarchies and drill maps to the physical columns, tables,
 * schemas and databases that their expressions reference. Every definition is loaded through the
 * discovery service's GetDefinitionOf, and each cached kind of object is kept in a dictionary
 * keyed by its Strategy id. An object met again under another parent therefore reuses the same
 * element instance instead of being fetched a second time. The analysis methods call one another
 * recursively: reports lead to attributes, metrics, hierarchies, prompts and drill maps;
 * attributes can lead to drill maps; drill maps lead to attributes, metrics, hierarchies and
 * further drill maps; and metrics lead to facts and other metrics. Expression text is split into
 * candidate column names by a small parenthesis-aware parser, and a name is kept only when it
 * matches a column of the table's physical definition.
 */
using CalreVik.Connectivity.Core.Service;
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using CalreVik.Connectivity.Models.Cartography.Elements.Reporting;
using CalreVik.Connectivity.Strategy.Constante;
using CalreVik.Connectivity.Strategy.Model;
using System.Text.RegularExpressions;

namespace CalreVik.Connectivity.Strategy
{
    /// <summary>
    /// One instance keeps its caches for its whole lifetime, so objects resolved for an earlier
    /// report are reused by later ones; nothing here clears them.
    /// </summary>
    public class StrategyAnalyzer
    {
        /// <summary>
        /// Source of every definition; each GetDefinitionOf call receives a freshly built element
        /// whose Uid names the object to load.
        /// </summary>
        private StrategyDiscoveryService _strategyDiscovery;

        /// <summary>
        /// Prefix for the InternalIdentifiant of reports, metrics, prompts, drill maps and
        /// hierarchies, giving ids of the form project.object; if it is left null the concatenation
        /// yields only a leading dot before the object id.
        /// </summary>
        public string ProjetcId { get; set; }

        /// <summary>
        /// Physical table definitions by table id; only successful lookups are stored, so a table
        /// that cannot be loaded is requested again on each reference.
        /// </summary>
        private Dictionary<string,TableDefinition> _tables = new Dictionary<string, TableDefinition>();

        /// <summary>
        /// Resolved database elements by data source id, holding only data sources whose connection
        /// could also be loaded.
        /// </summary>
        private Dictionary<string,DatabaseElement> _datasource = new Dictionary<string, DatabaseElement>();

        /// <summary>
        /// Attribute elements by attribute id. The first parent to reach an attribute fixes its
        /// InternalIdentifiant prefix, and later parents share that same instance.
        /// </summary>
        private Dictionary<string, SemanticLayerObjectElement> _attributs = new Dictionary<string, SemanticLayerObjectElement>();
        private Dictionary<string, SemanticLayerObjectElement> _metrics = new Dictionary<string, SemanticLayerObjectElement>();

        /// <summary>
        /// Prompt, drill map and hierarchy containers; their children, not the containers
        /// themselves, are copied onto each parent that references them.
        /// </summary>
        private Dictionary<string, SemanticLayerElement> _prompts = new Dictionary<string, SemanticLayerElement>();

        private Dictionary<string, SemanticLayerElement> _drillmaps = new Dictionary<string, SemanticLayerElement>();

        private Dictionary<string, SemanticLayerElement> _hierarchies = new Dictionary<string, SemanticLayerElement>();

        /// <summary>
        /// Reports by report id, added only after the whole report has been analyzed.
        /// </summary>
        private Dictionary<string, DocumentElement> _reports = new Dictionary<string, DocumentElement>();

        public StrategyAnalyzer(StrategyDiscoveryService strategyDiscovery) 
        {
            _strategyDiscovery = strategyDiscovery;
        }

        /// <summary>
        /// Builds or reuses the report with the given id and adds the report's semantic layer
        /// objects, not the report element itself, to parent. Returns false only when the report
        /// definition cannot be loaded; nothing is cached then, so a later call tries again. A
        /// report already cached returns true without any fetch.
        /// </summary>
        public bool AnalyzeIfExistReport(DocumentElement parent, string reportId, string reportName) 
        {
            if(!_reports.ContainsKey(reportId))
            {
                var report = new DocumentElement { Name = reportName, Uid = reportId, Technology = "Strategy", InternalIdentifiant = this.ProjetcId + "." + reportId };
                var reportDefinition = this._strategyDiscovery.GetDefinitionOf<ReportDefinition>(report);

                if (reportDefinition == null )
                    return false;
                // Attributes and metrics are kept only when their Type equals the expected type
                // name, while hierarchies are passed through unfiltered.
                if (reportDefinition.Definition?.AvailableObjects != null)
                {
                    AnalyzeAttribut(report, reportDefinition.Definition.AvailableObjects.Attributes.Where(a => a.Type == StrategyObjectTypes.GetObjectTypesName(StrategyObjectTypesEnum.Attribute)));
                    AnalyzeMetrics(report, reportDefinition.Definition.AvailableObjects.Metrics.Where(a => a.Type == StrategyObjectTypes.GetObjectTypesName(StrategyObjectTypesEnum.Metric)));
                    AnalyzeHierarchy(report, reportDefinition.Definition.AvailableObjects.Hierarchies);
                }
                // Prompt types are compared after lowering their case, so a match needs the
                // expected prompt type name to be lowercase as well.
                var prompts = this._strategyDiscovery.GetReportPrompt(report.Uid).Where(p => p.Type.ToLower() == StrategyObjectTypes.GetObjectTypesName(StrategyObjectTypesEnum.Prompt));
                if (prompts != null)
                    AnalyzePrompt(report, prompts);

                // The report model supplies the drill maps used by the report's data template
                // units.
                var reportModel = this._strategyDiscovery.GetDefinitionOf<ReportModel>(report);
                if (reportModel != null)
                    this.AnalyzeReportModel(report, reportModel);
                // Cached only after all nested analysis has run, so the stored element already
                // holds its children.
                _reports.Add(reportId, report);
            }
            
            var finalReport = _reports[reportId];
            parent.AddElements(finalReport.SemanticLayerObjectElement);
            return true;
        }

        /// <summary>
        /// Adds each attribute to parent, analyzing it first when its id is not yet cached; the
        /// cached instance is the one attached, so one attribute can sit under many parents.
        /// </summary>
        public void AnalyzeAttribut(CartographyElementBase parent, IEnumerable<MetricAttribute> MetricAttributes)
        {
            foreach (var attribut in MetricAttributes)
            {
                if(!_attributs.ContainsKey(attribut.Id))
                    this.AnalyzeAttributDefinition(attribut,parent.InternalIdentifiant);
                var semanticObject = _attributs[attribut.Id];
                parent.AddElement(semanticObject);
            }
        }

        /// <summary>
        /// Same pattern for metrics, but the definition is loaded inline: the formula text and
        /// description are copied, and the expression tokens pull in fact columns and nested
        /// metrics as children of the metric.
        /// </summary>
        public void AnalyzeMetrics(CartographyElementBase parent, IEnumerable<MetricAttribute> MetricAttributes)
        {
            foreach (var attribut in MetricAttributes)
            {
                if(!_metrics.ContainsKey(attribut.Id))
                {
                    var metric = new SemanticLayerObjectElement { Name = attribut.Name, Uid = attribut.Id, TypeObject = attribut.Type, Technology = "Strategy", InternalIdentifiant = this.ProjetcId + "." + attribut.Id };
                    var metricDefinition = this._strategyDiscovery.GetDefinitionOf<StrategyMetric>(metric);
                    if (metricDefinition != null)
                    {
                        metric.FormuleSelect = metricDefinition.Expression?.Text;
                        metric.Description = metricDefinition.Information.Description;

                        if (metricDefinition.Expression != null && metricDefinition.Expression.Tokens != null)
                            this.AnalyzeToken(metric, metricDefinition.Expression.Tokens);
                    }
                    // A metric is cached even when its definition could not be loaded, and then
                    // carries only its name, id and type.
                    _metrics.Add(attribut.Id, metric);
                }
                var semanticObject = _metrics[attribut.Id];
                parent.AddElement(semanticObject);
            }
        }

        /// <summary>
        /// Takes the distinct drill map ids referenced by the data template units, so a map used by
        /// several units is analyzed and attached once per call.
        /// </summary>
        private void AnalyzeReportModel(DocumentElement document, ReportModel reportModel) 
        {
            if(reportModel.DataSource.DataTemplate?.Units != null)
            {
                var drillMapIds = reportModel.DataSource.DataTemplate.Units.Where(d => d.DrillMap != null).Select(u => u.DrillMap.ObjectId).Distinct();
                foreach (var drillMapId in drillMapIds)
                {
                    this.AnalyzeDrillMap(document, drillMapId);
                }
            }
        }

        /// <summary>
        /// Each prompt becomes a container holding the attributes and metrics it asks about, and
        /// the document receives the container's objects. A prompt whose definition is missing is
        /// still cached, with no children.
        /// </summary>
        public void AnalyzePrompt(DocumentElement document, IEnumerable<StrategyPrompt> prompts)
        {
            foreach (var prompt in prompts)
            {
                if(!_prompts.ContainsKey(prompt.Id))
                {
                    var semanticLayerElement = new SemanticLayerElement { Name = prompt.Name, Uid = prompt.Id, Technology = "Strategy", InternalIdentifiant = this.ProjetcId + "." + prompt.Id };
                    var promptDefinition = this._strategyDiscovery.GetDefinitionOf<StrategyPromptDefinition>(semanticLayerElement);

                    var attributMetricPrompts = promptDefinition?.Question?.AttributeMetricPrompt;
                    if(attributMetricPrompts != null && attributMetricPrompts.Count() > 0)
                    {
                        // Question entries are sorted by SubType: attribute entries go to
                        // AnalyzeAttribut and metric entries to AnalyzeMetrics, each converted to
                        // a MetricAttribute with ObjectId as Id; entries of any other subtype are
                        // ignored.
                        var attributsSelection = attributMetricPrompts.Where(attributMetricPrompt => attributMetricPrompt.SubType == StrategyObjectTypes.GetObjectTypesName(StrategyObjectTypesEnum.Attribute)).Select(attributMetricPrompt => new MetricAttribute { Id = attributMetricPrompt.ObjectId, Name = attributMetricPrompt.Name, Type = attributMetricPrompt.SubType}).ToList();
                        if (attributsSelection != null && attributsSelection.Count > 0)
                            this.AnalyzeAttribut(semanticLayerElement, attributsSelection);
                        var metricSelection = attributMetricPrompts.Where(attributMetricPrompt => attributMetricPrompt.SubType == StrategyObjectTypes.GetObjectTypesName(StrategyObjectTypesEnum.Metric)).Select(attributMetricPrompt => new MetricAttribute { Id = attributMetricPrompt.ObjectId, Name = attributMetricPrompt.Name, Type = attributMetricPrompt.SubType}).ToList();
                        if (metricSelection != null && metricSelection.Count > 0)
                            this.AnalyzeMetrics(semanticLayerElement, metricSelection);
                    }

                    _prompts.Add(prompt.Id, semanticLayerElement);
                }
                var semanticLayerObjectElement = _prompts[prompt.Id];
                document.AddElements(semanticLayerObjectElement.SemanticLayerObjects);
            }
        }

        /// <summary>
        /// Builds a drill map container from its drill paths and copies its objects onto parent.
        /// When the definition is missing, the method returns early, adding nothing and caching
        /// nothing.
        /// </summary>
        public void AnalyzeDrillMap(CartographyElementBase parent, string drillMapId)
        {
            if (!_drillmaps.ContainsKey(drillMapId))
            {
                var semanticLayerElement = new SemanticLayerElement { Uid = drillMapId, Technology = "Strategy", InternalIdentifiant = this.ProjetcId + "." + drillMapId };
                var drillMapDefinition = this._strategyDiscovery.GetDefinitionOf<DrillMapModel>(semanticLayerElement);
                if (drillMapDefinition == null)
                    return;
                semanticLayerElement.Name = drillMapDefinition.Information.Name;
                // Storing the map under its definition's ObjectId before the paths are walked lets
                // a path that leads back to this map stop at the cache check.
                _drillmaps[drillMapDefinition.Information.ObjectId] = semanticLayerElement;
                if (drillMapDefinition.DrillPaths != null && drillMapDefinition.DrillPaths.Count() > 0)
                {
                    // Drill path targets are split by SubType into attributes, metrics,
                    // hierarchies and nested drill maps; hierarchies are matched by prefix, so any
                    // subtype that starts with the hierarchy type name counts.
                    var attributsSelection = drillMapDefinition.DrillPaths.Where(d => d.Target.SubType == StrategyObjectTypes.GetObjectTypesName(StrategyObjectTypesEnum.Attribute)).Select(d => new MetricAttribute { Id = d.Target.ObjectId, Name = d.Target.Name, Type = d.Target.SubType }).ToList();
                    if (attributsSelection != null && attributsSelection.Count > 0)
                        this.AnalyzeAttribut(semanticLayerElement, attributsSelection);
                    var metricSelection = drillMapDefinition.DrillPaths.Where(d => d.Target.SubType == StrategyObjectTypes.GetObjectTypesName(StrategyObjectTypesEnum.Metric)).Select(d => new MetricAttribute { Id = d.Target.ObjectId, Name = d.Target.Name, Type = d.Target.SubType }).ToList();
                    if (metricSelection != null && metricSelection.Count > 0)
                        this.AnalyzeMetrics(semanticLayerElement, metricSelection);
                    var hierarchySelection = drillMapDefinition.DrillPaths.Where(d => d.Target.SubType.StartsWith(StrategyObjectTypes.GetObjectTypesName(StrategyObjectTypesEnum.HierarchyOfAttribute))).Select(d => new MetricAttribute { Id = d.Target.ObjectId, Name = d.Target.Name, Type = d.Target.SubType }).ToList();
                    if (hierarchySelection != null && hierarchySelection.Count > 0)
                        AnalyzeHierarchy(semanticLayerElement, hierarchySelection);

                    var subDrillMapSelection = drillMapDefinition.DrillPaths.Where(d => d.Target.SubType == StrategyObjectTypes.GetObjectTypesName(StrategyObjectTypesEnum.DrillMap)).Select(d => new MetricAttribute { Id = d.Target.ObjectId, Name = d.Target.Name, Type = d.Target.SubType }).ToList();
                    if(subDrillMapSelection != null && subDrillMapSelection.Count > 0)
                    {
                        foreach (var subDrillMap in subDrillMapSelection)
                        {
                            // Nested drill maps recurse into the same method. The current map is
                            // cached before this loop starts.
                            this.AnalyzeDrillMap(semanticLayerElement, subDrillMap.Id);
                        }
                    }
                }
                // Reassigns the same instance that was stored before the paths were walked.
                _drillmaps[drillMapDefinition.Information.ObjectId] = semanticLayerElement;
            }
            // This lookup uses the requested id, so it finds the entry only when the definition's
            // ObjectId equals drillMapId.
            var semanticLayerObjectElement = _drillmaps[drillMapId];
            parent.AddElements(semanticLayerObjectElement.SemanticLayerObjects);
        }

        /// <summary>
        /// Each hierarchy becomes a container of the attributes from its Hierarchy definition,
        /// cached by id; parent receives the container's objects.
        /// </summary>
        public void AnalyzeHierarchy(CartographyElementBase parent, List<MetricAttribute> hierarchies)
        {
            foreach (var hierarchy in hierarchies)
            {
                if(!_hierarchies.ContainsKey(hierarchy.Id))
                {
                    var semanticLayerElement = new SemanticLayerElement { Name = hierarchy.Name, Uid = hierarchy.Id, Technology = "Strategy", InternalIdentifiant = this.ProjetcId + "." + hierarchy.Id };
                    var hierarchyDefinition = this._strategyDiscovery.GetDefinitionOf<Hierarchy>(semanticLayerElement);

                    if(hierarchyDefinition?.Attributes != null && hierarchyDefinition.Attributes.Count() > 0)
                    {
                        this.AnalyzeAttribut(semanticLayerElement, hierarchyDefinition.Attributes);
                    }
                    _hierarchies.Add(hierarchy.Id, semanticLayerElement);
                }
                var semanticLayerObjectElement = _hierarchies[hierarchy.Id];
                parent.AddElements(semanticLayerObjectElement.SemanticLayerObjects);
            }
        }

        /// <summary>
        /// Creates and analyzes one attribute. Its InternalIdentifiant is parentId plus the
        /// attribute id, e.g. parent P1.R7 and attribute A3 give P1.R7.A3.
        /// </summary>
        private void AnalyzeAttributDefinition(MetricAttribute attribut, string parentId)
        {
            var semanticObject = new SemanticLayerObjectElement { Name = attribut.Name, Uid = attribut.Id, TypeObject = StrategyObjectTypes.GetObjectTypesName(StrategyObjectTypesEnum.Attribute), Technology = "Strategy", InternalIdentifiant = parentId + "." + attribut.Id };
            // Caching before the definition is loaded means a drill map that leads back to this
            // attribute finds it in the cache instead of analyzing it again.
            _attributs[attribut.Id] = semanticObject;
            var attributDefinition = this._strategyDiscovery.GetDefinitionOf<StrategyAttribute>(semanticObject);
            if (attributDefinition != null)
            {
                semanticObject.Description = attributDefinition.Information.Description;
                // Form expressions resolve to physical columns that are added under the attribute.
                this.AnalyzeAttributeForm(semanticObject, attributDefinition);
                if(attributDefinition.DrillMap != null)
                    this.AnalyzeDrillMap(semanticObject, attributDefinition.DrillMap.ObjectId);
            }
            // Same instance as the one stored above.
            _attributs[attribut.Id] = semanticObject;
        }

        /// <summary>
        /// The expressions of each form that has them are resolved into columns on the attribute.
        /// </summary>
        private void AnalyzeAttributeForm(SemanticLayerObjectElement semanticObject, StrategyAttribute attribute) 
        {
            foreach (var form in attribute.Forms)
            {
                if(form.Expressions != null)
                    this.AnalyzeExpression(semanticObject, form.Expressions);
            }
        }

        /// <summary>
        /// Fact tokens are not cached: each fact definition is fetched per token, and its
        /// expressions add columns directly to the metric. Metric tokens are handed to
        /// AnalyzeMetrics, so the referenced metrics become children of this metric.
        /// </summary>
        private void AnalyzeToken(SemanticLayerObjectElement metric, List<Token> tokens) 
        {
            var factsInfo = tokens.Where(t => t.Target?.SubType == StrategyObjectTypes.GetObjectTypesName(StrategyObjectTypesEnum.Fact)).ToList();
            foreach (var factInfo in factsInfo)
            {
                // This element only carries the fact id for the fetch and is never added to the
                // tree.
                var semanticObject = new SemanticLayerObjectElement { Uid = factInfo.Target.ObjectId, Technology = "Strategy" };
                var fact = this._strategyDiscovery.GetDefinitionOf<Fact>(semanticObject);
                if(fact != null)
                {
                    this.AnalyzeExpression(metric, fact.Expressions);
                }
            }
            var metricsInfo = tokens.Where(t => t.Target?.SubType == StrategyObjectTypes.GetObjectTypesName(StrategyObjectTypesEnum.Metric)).Select(d => new MetricAttribute { Id = d.Target.ObjectId, Name = d.Target.Name, Type = d.Target.SubType }).ToList();
            if (metricsInfo != null && metricsInfo.Count > 0)
            {
                this.AnalyzeMetrics(metric, metricsInfo);
            }
        }
        /// <summary>
        /// Turns each expression into column elements: every candidate name from the expression
        /// text is tried against every table of that expression, and a column is added only when
        /// the table's physical definition holds a column with exactly that name.
        /// </summary>
        private void AnalyzeExpression(SemanticLayerObjectElement semanticObject, List<ExpressionDetail> expressionDetail)
         {
            foreach (var expression in expressionDetail)
            {
                // Bare operators left by splitting on spaces are dropped here, e.g. QTY * PRICE
                // leaves QTY and PRICE.
                var columeNameToExclued = new List<string>() { "-", "+", "*" };
                var columnName = this.GetColumnNameInExpression(expression.Expression.Text).Distinct().Except(columeNameToExclued);
                foreach (var table in expression.Tables)
                {
                    foreach (var colName in columnName)
                    {
                        var finalColName = colName;
                        var tableDef = this.GetTable(table.ObjectId);
                        // The result is empty when the table definition or its columns are
                        // missing, and null when no column matches, so both cases skip the block
                        // below.
                        finalColName = this.GetPhycialColumnName(tableDef,finalColName);
                        var columeElement = new ColumnElement() { Name = finalColName };
                        if (!string.IsNullOrEmpty(finalColName))
                        {
                            // The physical table name may carry qualifiers: DB.dbo.SALES gives
                            // table SALES and schema dbo, dbo.SALES gives the same, and any other
                            // count of parts falls back to TableName, with the schema taken from
                            // TablePrefix stripped of dots.
                            var infoSplited = tableDef.PhysicalTable.Information.Name.Split('.');
                            var tableName = string.Empty;
                            var schemaName = tableDef.PhysicalTable.TablePrefix?.Trim('.');
                            if (infoSplited.Count() == 3)
                            {
                                tableName = infoSplited[2];
                                schemaName = infoSplited[1];
                            }
                            else if (infoSplited.Count() == 2)
                            {
                                tableName = infoSplited[1];
                                schemaName = infoSplited[0];
                            }
                            else 
                            {
                                tableName = tableDef.PhysicalTable.TableName;
                            }
                            columeElement.TableName = tableName;
                            columeElement.TableOrView = new TableElement() { Name = tableName};
                            // A schema is attached only when the table names a primary data source
                            // and that data source resolves to a database.
                            if(tableDef.PrimaryDataSource != null)
                            {
                                var datasourceElement = GetDatasource(tableDef.PrimaryDataSource.ObjectId);
                                if(datasourceElement != null)
                                {
                                    columeElement.TableOrView.Schema = new SchemaElement() {Name = schemaName, Database = datasourceElement };
                                }
                            }
                            semanticObject.AddElement(columeElement);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Loads a table definition through the cache; a null result is returned without being
        /// stored.
        /// </summary>
        private TableDefinition GetTable(string id)
        {
            if (_tables.ContainsKey(id))
                return _tables[id];
            var semanticObject = new TableElement() { Uid = id };
            var tableDefinition = this._strategyDiscovery.GetDefinitionOf<TableDefinition>(semanticObject);
            if(tableDefinition != null)
            {
                _tables.Add(id, tableDefinition);
            }
            return tableDefinition;
        }


        /// <summary>
        /// Resolves a data source in two fetches, first its definition and then its connection. It
        /// builds a database element whose name comes from the connection string and whose
        /// technology is formatted from the database type. Null is returned, and nothing cached,
        /// when either fetch returns null.
        /// </summary>
        private DatabaseElement? GetDatasource(string id)
        {
            if (_datasource.ContainsKey(id))
                return _datasource[id];
            var semanticObject = new DatabaseElement() { Uid = id };
            var datasourceDefinition = this._strategyDiscovery.GetDefinitionOf<DataSourceDefinition>(semanticObject);
            if (datasourceDefinition != null)
            {
                var connectionObject = new DatabaseElement() { Uid = datasourceDefinition.Database.Connection.Id };
                var connectionDefinition = this._strategyDiscovery.GetDefinitionOf<ConnectionDefinition>(connectionObject);
                if (connectionDefinition != null)
                {
                    var databaseElement = new DatabaseElement() { Name = this.GetDabaseName(connectionDefinition.ConnectionString, datasourceDefinition.Database.Type), Technology = DataFormatter.GetFormattedTechnologyName(datasourceDefinition.Database.Type) };
                    _datasource.Add(id, databaseElement);
                    return databaseElement;
                }
            }
            return null;
        }

        /// <summary>
        /// Matching is exact and case-sensitive, and the returned value is the physical column's
        /// own name.
        /// </summary>
        private string GetPhycialColumnName(TableDefinition table, string columnName)
        {
            if (table?.PhysicalTable != null && table.PhysicalTable.Columns.Count > 0 )
            {
                var column = table.PhysicalTable.Columns.FirstOrDefault(c => c.ColumnName == columnName);
                return column?.ColumnName;
            }
            return string.Empty;   
        }


        /// <summary>
        /// Maps database type keys to display names; unknown keys come back unchanged.
        /// </summary>
        private string GetTechnology(string technology)
        {
            switch (technology)
            {
                case "sql_server":
                    return "Sql Server";
                case "sybase":
                    return "Sybase";
                case "snow_flake":
                    return "Snowflake";
                case "oracle":
                    return "Oracle";
                case "postgre_sql":
                    return "PostgreSQL";
                default:
                    return technology;
            }
        }

        /// <summary>
        /// Extracts the database name from a connection string by type. For sql_server, oracle and
        /// postgre_sql, the DSN value is taken up to the next semicolon, e.g. DSN=SalesDb;UID=u;
        /// gives SalesDb, while a DSN at the very end with no semicolon does not match. For
        /// snow_flake, the db parameter must sit between two ampersands, e.g.
        /// &amp;db=ANALYTICS&amp;role=r gives ANALYTICS. Any other type, or a failed match, yields
        /// an empty string.
        /// </summary>
        private string GetDabaseName(string connectionString, string technology)
        {
            switch (technology)
            {
                case "sql_server":
                case "oracle":
                case "postgre_sql":
                    string pattern = "DSN=([^;]+);";
                    Match match = Regex.Match(connectionString, pattern);
                    if (match.Success)
                    {
                        return match.Groups[1].Value;
                    }
                    break;

                case "snow_flake":
                    string pattern2 = "&db=([^&]+)&";
                    Match match2 = Regex.Match(connectionString, pattern2);
                    if (match2.Success)
                    {
                        return match2.Groups[1].Value;
                    }

                    break;
            }

            return string.Empty;
        }

        /// <summary>
        /// Splits expression text into candidate column names recursively. With parentheses, it
        /// recurses into the top-level arguments between the first '(' and the last ')'; with
        /// spaces, it splits on single spaces; otherwise the whole text is one name. For Sum(QTY *
        /// PRICE) this gives QTY, '*' and PRICE, and the function name itself is never returned.
        /// </summary>
        private List<string> GetColumnNameInExpression(string expression) 
        {
            List<string> listColumn = new List<string>();
            if (expression.Contains("("))
            {
                var functs = ParseFunction(expression);
                foreach (var funct in functs)
                {
                    // An argument counts as a quoted literal, and is skipped, only when it both
                    // starts and ends with a double quote.
                    if (!funct.StartsWith('"') || !funct.EndsWith('"'))
                    {
                        listColumn.AddRange(this.GetColumnNameInExpression(funct));
                    }
                }
            }
            else if (expression.Contains(" "))
            {
                listColumn.AddRange(expression.Split(" ").ToList());
            }
            else
            {
                listColumn.Add(expression);
            }
            return listColumn;
        }

        /// <summary>
        /// Returns the comma-separated arguments between the first '(' and the last ')', ignoring
        /// commas inside nested parentheses, e.g. f(a, g(b, c)) gives a and g(b, c). An empty
        /// argument list still yields one entry, so f() gives a single empty string.
        /// </summary>
        private List<string> ParseFunction(string input)
        {
            List<string> arguments = new List<string>();
            // When no ')' exists, LastIndexOf returns -1, which falls below any '(' index and ends
            // the parse with an empty list.
            int lastParenthesesIndex = input.LastIndexOf(')');
            int firstParenthesesIndex = input.IndexOf('(');

            // Check for balanced parentheses
            if (lastParenthesesIndex < firstParenthesesIndex)
            {
                return arguments;
            }

            // Extract the arguments
            string argumentsPart = input.Remove(lastParenthesesIndex).Substring(firstParenthesesIndex + 1);

            // Iterate over the characters in the argument string
            int start = 0;
            // Depth counts the inner parentheses still open, so only commas at depth zero separate
            // arguments.
            int depth = 0;
            for (int current = 0; current < argumentsPart.Length; current++)
            {
                if (argumentsPart[current] == '(')
                {
                    depth++;
                }
                else if (argumentsPart[current] == ')')
                {
                    depth--;
                }
                else if (argumentsPart[current] == ',' && depth == 0)
                {
                    // Found a delimiter at the top-level, push the argument to the list
                    arguments.Add(argumentsPart.Substring(start, current - start).Trim());
                    start = current + 1;
                }
            }

            // Push the final argument to the list
            arguments.Add(argumentsPart.Substring(start).Trim());

            return arguments;
        }
    }
}
