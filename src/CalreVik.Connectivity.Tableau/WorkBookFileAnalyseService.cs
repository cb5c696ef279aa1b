/*
 * Turns a parsed Tableau workbook into cartography elements and attaches them to a document
 * element. Each data source becomes a query holding semantic-layer objects, and those objects are
 * linked to the database tables, files or SQL text they read from. Workbook parameters, worksheets
 * and dashboards are built after the queries. AnalyzeDocument runs the generators in a fixed
 * order, and each generator wraps its failure in a step-specific exception that AnalyzeDocument
 * turns into a warning on the document. The instance keeps state across steps: the query,
 * parameter, worksheet and dashboard lists only grow and are read by later steps, while the
 * _sources map is rebuilt per data source and used to link columns to their physical source.
 * AnalyzeDataSource reuses the same relation and object builders for a standalone data source and
 * looks up its query in the lists an earlier call on the same instance filled.
 */
using CalreVik.Connectivity.Core.Service;
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using CalreVik.Connectivity.Models.Cartography.Elements.ETL;
using CalreVik.Connectivity.Models.Cartography.Elements.Reporting;
using CalreVik.Connectivity.Tableau.XmlEntity.DataSources;
using CalreVik.Connectivity.Tableau.XmlEntity.Workbook.DataSources;
using CalreVik.Connectivity.Tableau.XmlEntity.Workbook.Dashboards;
using CalreVik.Connectivity.Tableau.XmlEntity.Workbook.Windows;
using CalreVik.Connectivity.Tableau.XmlEntity.Workbook.Worksheets;
using CalreVik.Framework.Exceptions.Technical.Connectivity;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace CalreVik.Connectivity.Tableau
{
    /// <summary>
    /// The lists below are only ever appended to, so an instance reused for a second workbook
    /// carries over the queries, parameters, worksheets and dashboards of the first.
    /// </summary>
    public class WorkBookFileAnalyseService
    {
        #region PROPERTIES

        /// <summary>
        /// Physical sources found in the relations of the data source being processed, keyed by
        /// relation name, or by table name for schema-qualified tables. It is replaced by an empty
        /// map before each data source, and the first entry stored under a key wins.
        /// </summary>
        private Dictionary<string, ICartographyElement> _sources = new Dictionary<string, ICartographyElement>();

        /// <summary>
        /// One query per distinct data source name or caption. Later steps look queries up by Uid
        /// to resolve worksheet columns, parameter targets and formula references.
        /// </summary>
        private List<QueryElement> _queries = new List<QueryElement>();

        private List<ParameterElement> _parameters = new List<ParameterElement>();

        /// <summary>
        /// Collects every non-sqlproxy primitive object and every calculated object built on this
        /// instance, across all data sources.
        /// </summary>
        private List<SemanticLayerObjectElement> _semanticLayerObjects = new List<SemanticLayerObjectElement>();

        private List<WorksheetElement> _worksheets = new List<WorksheetElement>();

        /// <summary>
        /// Dashboards in workbook order with storyboards excluded; LinkWorksheetsToDashboards
        /// matches them to dashboard windows by exact name.
        /// </summary>
        private List<DashboardElement> _dashbaords = new List<DashboardElement>();

        private readonly ILogger _logger = LogManager.GetCurrentClassLogger();

        #endregion

        #region PUBLIC METHODS

        /// <summary>
        /// The order of steps matters. Parameters look up the queries, worksheets resolve their
        /// columns through the queries, and dashboard linking sets UsedInDashboard before the
        /// filtered add at the end. The first step that throws stops the rest, so elements added
        /// before it stay on the document and later ones are missing.
        /// </summary>
        public void AnalyzeDocument(DocumentElement documentElement, WorkBookFile workbookObject, string uid, List<XmlEntity.Workbook.DataSources.View> views)
        {
            try
            {
                try
                {
                    GenerateQueries(workbookObject, documentElement);
                    documentElement.AddElements(_queries);
                    GenerateParameters(uid, workbookObject);
                    documentElement.AddElements(_parameters);
                    // views holds the published views; a sheet or dashboard counts as published
                    // when a view with its exact name exists.
                    GenerateWorksheets(workbookObject, views, documentElement.InternalIdentifiant);
                    GenerateDashboards(workbookObject, views, documentElement.InternalIdentifiant);
                    documentElement.AddElements(_dashbaords);
                    // A worksheet placed on a dashboard is listed here only if it is also
                    // published. For example, a sheet shown on a dashboard but absent from views
                    // is reachable only through that dashboard.
                    documentElement.AddElements(_worksheets.Where(s => !s.UsedInDashboard || s.Published == true));
                }
                catch (QueriesRecoveryErrorException qreex)
                {
                    _logger.Error(qreex.Message ?? "");
                    // Each known failure becomes a warning keyed by its step with an empty value,
                    // so the document keeps whatever was added before the failure.
                    documentElement.MessageElements.WarningMessages.Add(new KeyValuePair<string, string>("QueriesRecoveryError", ""));
                }
                catch (ParametersRecoveryErrorException preex)
                {
                    _logger.Error(preex.Message ?? "");
                    documentElement.MessageElements.WarningMessages.Add(new KeyValuePair<string, string>("ParametersRecoveryError", ""));
                }
                catch (SheetsRecoveryErrorException sheetex)
                {
                    _logger.Error(sheetex.Message ?? "");
                    documentElement.MessageElements.WarningMessages.Add(new KeyValuePair<string, string>("SheetsRecoveryError", ""));
                }
                catch (DashboardsRecoveryErrorException dashex)
                {
                    _logger.Error(dashex.Message ?? "");
                    documentElement.MessageElements.WarningMessages.Add(new KeyValuePair<string, string>("DashboardsRecoveryError", ""));
                }
                catch (Exception ex)
                {
                    _logger.Error(ex.Message ?? "");
                    // Exceptions that no generator wrapped, such as ones raised by AddElements,
                    // land here under a generic key.
                    documentElement.MessageElements.WarningMessages.Add(new KeyValuePair<string, string>("DocumentAnalysisError", ""));
                }
            }
            catch (System.Exception ex)
            {
                // Reached only when recording a warning fails itself, for example when
                // MessageElements is null; the error is only logged.
                _logger.Error(ex, "An error occurred while creating the document");
            }
        }

        /// <summary>
        /// Builds the objects of one standalone data source and attaches them to the given semantic
        /// layer. On any failure nothing is attached and the error is only logged.
        /// </summary>
        public void AnalyzeDataSource(SemanticLayerElement semanticLayerElement, XmlEntity.Workbook.DataSources.Datasource dataSource)
        {
            try
            {
                var semanticLayerObjects = GenerateSemanticLayerObjects(dataSource);
                semanticLayerElement.AddElements(semanticLayerObjects);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Not possible create SemanticLayerObject element please check logs or contact an administrator");
            }
        }

        #endregion

        #region PRIVATE METHODS

        /// <summary>
        /// Only columns carrying a calculation become objects; plain columns are skipped. The Uid
        /// prefix is "[D].[P]" with documentId "D" and parentId "P", or "[P]" without a document.
        /// The raw column Name is appended after a dot, so Name "[C]" gives "[D].[P].[C]".
        /// </summary>
        private List<SemanticLayerObjectElement> GenerateComplexSemanticLayerObjects(List<XmlEntity.Workbook.DataSources.DataSourceColumn> dataSourceColumns, List<SemanticLayerObjectElement> simpleObjects, string parentId, string documentId = null, SemanticLayerElement semanticLayer = null)
        {
            List<SemanticLayerObjectElement> result = new List<SemanticLayerObjectElement>();
            string uid;
            if (string.IsNullOrEmpty(documentId))
            {
                uid = "[" + parentId + "]";
            }
            else
            {
                uid = $"[{documentId}].[{parentId}]";
            }
            foreach (var dataSourceColumn in dataSourceColumns)
            {
                if (dataSourceColumn.DataSourceColumnCalculation != null)
                {
                    var semanticLayerObject = new SemanticLayerObjectElement() { Technology = "Tableau" };
                    semanticLayerObject.Name = dataSourceColumn.Caption ?? dataSourceColumn.Name;
                    // An empty formula falls back to the calculation's Column value, so
                    // FormuleSelect can still hold a single referenced column.
                    if (!string.IsNullOrEmpty(dataSourceColumn.DataSourceColumnCalculation?.Formule))
                    {
                        semanticLayerObject.FormuleSelect = dataSourceColumn.DataSourceColumnCalculation?.Formule;
                    }
                    else
                    {
                        semanticLayerObject.FormuleSelect = dataSourceColumn.DataSourceColumnCalculation?.Column;
                    }
                    semanticLayerObject.Qualification = dataSourceColumn?.Role;
                    semanticLayerObject.TypeObject = dataSourceColumn?.Type;
                    semanticLayerObject.Uid = uid + "." + dataSourceColumn.Name;
                    // Appends role and type, e.g. Uid "[D].[P].[C]" with Role "r" and Type "t"
                    // gives "[D].[P].[C](r,t)". A null role or type leaves an empty slot between
                    // the parentheses.
                    semanticLayerObject.InternalIdentifiant = $"{semanticLayerObject.Uid}({semanticLayerObject.Qualification},{semanticLayerObject.TypeObject})";

                    result.Add(semanticLayerObject);
                }
            }
            // The objects are recorded globally as well as returned, so the caller can attach them
            // to its own parent.
            _semanticLayerObjects.AddRange(result);

            return result;
        }

        /// <summary>
        /// Resolves each bracketed token in the object's formula to an existing object and attaches
        /// the distinct matches as its children. An empty formula leaves the object without
        /// children.
        /// </summary>
        private void GenerateComplexeObjectRelations(SemanticLayerObjectElement semanticLayerObject, List<SemanticLayerObjectElement> alreadyExistObjects, QueryElement query, string parentId)
        {
            if (string.IsNullOrEmpty(semanticLayerObject.FormuleSelect))
            {
                return;
            }
            // Matches each bracketed token with no opening bracket inside. For example,
            // "SUM([Sales]) / [Qty]" yields "[Sales]" and "[Qty]", while "[ds].[col]" yields
            // "[ds]" and "[col]" as separate tokens.
            var regex = new Regex(@"\[{1}([^\[]*)\]{1}");
            List<SemanticLayerObjectElement> listObjects = new List<SemanticLayerObjectElement>();
            SemanticLayerObjectElement existObject;
            var matches = regex.Matches(semanticLayerObject.FormuleSelect);
            foreach (Match match in matches)
            {
                existObject = SearchInExistingObject(alreadyExistObjects, query, match.Value, parentId);
                // Tokens that resolve to no object are skipped, and an object referenced twice in
                // the formula is attached once.
                if (existObject != null && !listObjects.Contains(existObject))
                {
                    listObjects.Add(existObject);
                }
            }
            // Warns only when the formula has no bracketed token at all; tokens that matched
            // nothing are not reported.
            if (matches.Count == 0)
            {
                _logger.Warn("Not Found Source For Semantic Object Element");
            }
            semanticLayerObject.AddElements(listObjects);
        }

        private SemanticLayerObjectElement SearchInExistingObject(List<SemanticLayerObjectElement> simpleObjects, QueryElement query, string objectName, string parentId, SemanticLayerElement semanticLayer = null)
        {
            // Strips the brackets so the name can be re-wrapped in the Uid pattern; "[Sales]"
            // becomes "Sales".
            var searchName = objectName.Trim('[').Trim(']');
            SemanticLayerObjectElement existObject;
            // There are three Uid shapes. Without a query, the search runs in the given list by
            // "[parentId].[name]". A query whose Uid starts with "sqlproxy" is searched by the
            // same shape in its own objects. Any other query adds its Uid, e.g. parentId "D",
            // query "q" and name "Sales" give "[D].[q].[Sales]", which is the shape primitive
            // objects get when a document id is given.
            if (query == null)
            {
                existObject = simpleObjects.FirstOrDefault(s => s.Uid == $"[{parentId}].[{searchName}]");
            }
            else if (query.Uid.StartsWith("sqlproxy"))
            {
                existObject = query.SemanticLayerObjects.FirstOrDefault(s => s.Uid == $"[{parentId}].[{searchName}]");
            }
            else
            {
                existObject = query.SemanticLayerObjects.FirstOrDefault(s => s.Uid == $"[{parentId}].[{query.Uid}].[{searchName}]");
            }

            return existObject;
        }

        /// <summary>
        /// Builds one object per metadata record that has a LocalName. Records whose parent is
        /// "sqlproxy" become objects of the given semantic layer, are skipped when none is given,
        /// and are returned without being added to _semanticLayerObjects. All other records get a
        /// column element linked to the source that _sources holds under the parent name.
        /// </summary>
        private List<SemanticLayerObjectElement> GenerateSemanticLayerObjectsPrimitive(List<XmlEntity.Workbook.DataSources.MetadataRecord> semanticsLayerObjectPrimitive, string parentId, string documentId = null, SemanticLayerElement semanticLayer = null)
        {
            List<SemanticLayerObjectElement> resultsObjects = new List<SemanticLayerObjectElement>();
            foreach (var semanticLayerObjectPrimitive in semanticsLayerObjectPrimitive)
            {
                if (string.IsNullOrEmpty(semanticLayerObjectPrimitive.LocalName))
                {
                    continue;
                }

                // ParentName "[Orders]" becomes the key "Orders", which must equal the key the
                // relation builders registered.
                var parentName = semanticLayerObjectPrimitive.ParentName.Trim('[').Trim(']');
                // On a dictionary, FirstOrDefault returns a default pair with a null Key when
                // nothing matches, and that null Key is what the check further down tests.
                var source = _sources.FirstOrDefault(r => r.Key.Equals(parentName));
                var name = semanticLayerObjectPrimitive.LocalName.Trim('[').Trim(']');
                SemanticLayerObjectElement semanticLayerObject = new SemanticLayerObjectElement() { Technology = "Tableau" };
                if (parentName == "sqlproxy")
                {
                    if (semanticLayer == null)
                    {
                        continue;
                    }
                    // The Uid is the layer Uid plus the raw LocalName, e.g. "[L]" and "[Sales]"
                    // give "[L].[Sales]". The identifiant appends the qualification in
                    // parentheses.
                    var semanticLayerObjectSource = new SemanticLayerObjectElement() { Name = name, Uid = semanticLayer.Uid + "." + semanticLayerObjectPrimitive.LocalName, SemanticLayer = semanticLayer, Qualification = semanticLayerObjectPrimitive.Qualification, Technology = "Tableau" };
                    semanticLayerObject = semanticLayerObjectSource;
                    semanticLayerObject.InternalIdentifiant = semanticLayerObject.Uid + "(" + semanticLayerObject.Qualification + ")";
                }
                else
                {
                    semanticLayerObject.Name = name;
                    // The inner expression is empty exactly when documentId is null or empty. This
                    // branch therefore builds the Uid without a document prefix: "[P].[Sales]"
                    // here, versus "[D].[P].[Sales]" below with document "D".
                    if (string.IsNullOrEmpty(string.IsNullOrEmpty(documentId) ? "" : "[" + documentId + "]"))
                    {
                        semanticLayerObject.Uid = $"[{parentId}].[{name}]";

                    }
                    else
                    {
                        semanticLayerObject.Uid = $"[{documentId}].[{parentId}].[{name}]";
                    }
                    semanticLayerObject.InternalIdentifiant = semanticLayerObject.Uid;
                    var complexeColumnElement = new Models.Cartography.Elements.Databases.ColumnElement();
                    complexeColumnElement.Name = semanticLayerObjectPrimitive.RemoteName.Trim('[').Trim(']');
                    complexeColumnElement.Alias = semanticLayerObjectPrimitive.RemoteAlias;
                    if (source.Key != null)
                    {
                        // The runtime type is compared exactly, so a source whose type derives
                        // from one of these three matches no branch, yet the column is still
                        // attached. Table sources get no data type, while file and SQL sources
                        // take the record's LocalType.
                        if (source.Value.GetType() == typeof(TableElementBase))
                        {
                            complexeColumnElement.TableOrView = (TableElementBase)source.Value;
                        }
                        else if (source.Value.GetType() == typeof(FileElement))
                        {
                            complexeColumnElement.File = (FileElement)source.Value;
                            complexeColumnElement.DataType = new SqlDataType()
                            {
                                TypeName = semanticLayerObjectPrimitive.LocalType,
                            };
                        }
                        else if (source.Value.GetType() == typeof(SQLalacarteElement))
                        {
                            complexeColumnElement.SQLalacarte = (SQLalacarteElement)source.Value;
                            complexeColumnElement.DataType = new SqlDataType()
                            {
                                TypeName = semanticLayerObjectPrimitive.LocalType,
                            }; ;
                        }
                        semanticLayerObject.AddElement(complexeColumnElement);
                    }
                    else
                    {
                        // With no registered source the object is still kept and returned, only
                        // without a column element.
                        _logger.Warn("Not Possible find source for semantic layer object" + parentName);
                    }
                    _semanticLayerObjects.Add(semanticLayerObject);
                }

                resultsObjects.Add(semanticLayerObject);
            }
            return resultsObjects;
        }

        /// <summary>
        /// The Uid is the named connection's Name in brackets, and the name prefers the
        /// connection's FileName over its caption. Only the first source per relation name is
        /// stored, but the new element is returned either way.
        /// </summary>
        private FileElement AddFileElementSource(string relationName, NamedConnection namedConnection)
        {
            var sourceElement = new FileElement();
            sourceElement.Uid = "[" + namedConnection.Name + "]";
            if (!string.IsNullOrEmpty(namedConnection.Connection.FileName))
            {
                sourceElement.Name = namedConnection.Connection.FileName;
            }
            else
            {
                sourceElement.Name = namedConnection.Caption;
            }

            if (!_sources.ContainsKey(relationName))
            {
                _sources.Add(relationName, sourceElement);
            }
            return sourceElement;
        }

        private void AddDataPrepElementSource(string relationName, XmlEntity.Workbook.DataSources.NamedConnection namedConnection)
        {
            // Connections whose Dbname starts with "Data/Extracts/" register nothing, so columns
            // of such relations end up with no source link.
            if (namedConnection.Connection.Dbname.StartsWith("Data/Extracts/"))
            {
                return;
            }

            var sourceElement = new FileElement();
            sourceElement.Uid = "[" + namedConnection.Name + "]";
            if (!string.IsNullOrEmpty(namedConnection.Connection.Dbname))
            {
                sourceElement.Name = namedConnection.Connection.Dbname;
            }
            else
            {
                sourceElement.Name = namedConnection.Caption;
            }

            if (!_sources.ContainsKey(relationName))
            {
                _sources.Add(relationName, sourceElement);
            }
        }

        /// <summary>
        /// The schema comes from the named connection when it has one and is otherwise null, so a
        /// text relation without a matching connection still registers. The SQL is stored after its
        /// parameter placeholders are replaced.
        /// </summary>
        private void AddSqlalacarteElementSource(string sourceName, string sqlQuery, XmlEntity.Workbook.DataSources.NamedConnection namedConnections)
        {
            var schema = namedConnections?.Connection == null ? null : new SchemaElement()
            {
                Name = namedConnections.Connection.Schema,
                Database = new DatabaseElement()
                {
                    Name = namedConnections.Connection.Dbname,
                    Technology = DataFormatter.GetFormattedTechnologyName(namedConnections.Connection.Technology),
                    DbServer = new DBServerElement()
                    {
                        Name = namedConnections.Connection.Server
                    }
                }
            };
            var treatedSql = ReplaceParameters(sqlQuery);
            var sourceElement = new SQLalacarteElement()
            {
                Name = sourceName,
                Schema = schema,
                SqlQuery = treatedSql
            };

            if (!_sources.ContainsKey(sourceName))
            {
                _sources.Add(sourceName, sourceElement);
            }
        }
        // Method to replace parameters in the SQL query
        private string ReplaceParameters(string sqlQuery)
        {
            // Each "<[Parameters]...>" placeholder becomes the literal 0, e.g. "WHERE id =
            // <[Parameters].[P1]>" becomes "WHERE id = 0". The pattern cannot span another angle
            // bracket.
            string replacedSql = Regex.Replace(sqlQuery, @"<\[Parameters\][^<>]*>", "0");
            return replacedSql;
        }
        private void AddTableElementSource(string sourceName, string tableName, XmlEntity.Workbook.DataSources.NamedConnection namedConnection)
        {
            // Nothing is registered unless there is both a key and a table name.
            if (string.IsNullOrEmpty(sourceName) || string.IsNullOrEmpty(tableName))
            {
                return;
            }
            var schema = new SchemaElement()
            {
                Name = namedConnection.Connection.Schema,
                Database = new DatabaseElement()
                {
                    Name = namedConnection.Connection.Dbname,
                    Technology = DataFormatter.GetFormattedTechnologyName(namedConnection.Connection.Technology),
                    DbServer = new DBServerElement()
                    {
                        Name = namedConnection.Connection.Server
                    }
                }
            };
            string name = tableName;

            // Splits "[dbo].[Orders]" into schema "dbo" and table "Orders", overrides the
            // connection schema and re-keys the source by the table name. The groups are greedy,
            // so "[a].[b].[c]" gives schema "a].[b" and table "c". A name without this shape keeps
            // the original key and the connection schema.
            var match = Regex.Match(name, @"\[(?<schema>.*)\]\.\[(?<table>.*)\]");
            if (match.Success)
            {
                name = match.Groups["table"].Value;
                schema.Name = match.Groups["schema"].Value;
                sourceName = match.Groups["table"].Value;

            }

            var source = new TableElementBase() { Name = name, Schema = schema };

            if (!_sources.ContainsKey(sourceName))
            {
                _sources.Add(sourceName, source);
            }
        }

        /// <summary>
        /// Builds one query per data source except the one named "Parameters", and skips data
        /// sources whose name or caption equals the Name of a query already built. For each new
        /// query it resets _sources, registers sources from the relations, builds primitive objects
        /// from metadata records and calculated objects from columns, then links each calculated
        /// object to the objects its formula references. Any failure is wrapped in
        /// QueriesRecoveryErrorException.
        /// </summary>
        private void GenerateQueries(WorkBookFile workbookObject, DocumentElement document)
        {
            try
            {
                foreach (var datasource in workbookObject.Datasources.SelectMany(datasources => datasources.DataSource).Where(ds => ds.Name != "Parameters").ToList())
                {
                    var query = new QueryElement();
                    if (datasource.Caption != null)
                    {
                        query.Name = datasource.Caption;
                    }
                    else
                    {
                        query.Name = datasource.Name;
                    }
                    query.Uid = datasource.Name;
                    query.Technology = "Tableau";
                    // For example, document "Doc" and caption "Sales" give "Doc.Sales", while the
                    // Uid stays the data source's internal Name.
                    query.InternalIdentifiant = document.InternalIdentifiant + "." + query.Name;
                    if (!_queries.Any(q => q.Name == datasource.Caption || q.Name == datasource.Name))
                    {
                        _queries.Add(query);
                        // Reset per query so that metadata records only see the sources of this
                        // data source's relations.
                        _sources = new Dictionary<string, ICartographyElement>();

                        // Null entries are dropped, and all named connections of the data source
                        // are flattened into one list that relations search by name.
                        var namedConnections = datasource.Connection?.NamedConnections.Where(n => n != null)
                                .SelectMany(c => c.NamedConnection)
                                .ToList();
                        if (datasource.Connection?.Relations != null)
                        {
                            GenerateRelation(datasource.Connection?.Relations, namedConnections);
                        }

                        if (datasource.Connection?.ObjectModeRelation?.ConnectionRelation != null)
                        {
                            GenerateRelation(datasource.Connection?.ObjectModeRelation?.ConnectionRelation, namedConnections);
                        }

                        if (!_sources.Any())
                        {
                            // The object-model relation itself is used as the source only when
                            // neither relation set registered anything.
                            GenerateRelationByObjectModeRelation(datasource, namedConnections, query);
                        }

                        SemanticLayerElement sourceLocation = null;
                        if (datasource.Location != null)
                        {
                            // The data source's location becomes the semantic layer for sqlproxy
                            // records, with Uid "[id]".
                            sourceLocation = new SemanticLayerElement() { Uid = "[" + datasource.Location.Id + "]", InternalIdentifiant = datasource.Location.Id ?? "" };

                        }
                        if (datasource.Connection?.MetadataRecords?.MetadataRecord is { } metadataRecordsPrimitive)
                        {
                            var semanticLayerObjects = GenerateSemanticLayerObjectsPrimitive(metadataRecordsPrimitive, query.Uid, document.Uid, sourceLocation);
                            query.AddElements(semanticLayerObjects);

                        }

                        // Calculated objects take document.Uid and query.Uid as prefix, the same
                        // Uid shape the primitive objects of this query use.
                        var semanticLayerObjectsComplexe = GenerateComplexSemanticLayerObjects(datasource.DataSourceColumn, query.SemanticLayerObjects, query.Uid, document.Uid, sourceLocation);
                        query.AddElements(semanticLayerObjectsComplexe);

                        var resultQuery = _queries.FirstOrDefault(q => q.Uid == query.Uid);
                        foreach (var semanticLayerObject in semanticLayerObjectsComplexe)
                        {
                            // For an sqlproxy object model, formula tokens are resolved against
                            // the location id, because sqlproxy primitives carry the location Uid
                            // as prefix. Otherwise the document Uid is the parent used in the
                            // search.
                            if (datasource.Connection?.ObjectModeRelation?.Name == "sqlproxy")
                            {
                                GenerateComplexeObjectRelations(semanticLayerObject, resultQuery.SemanticLayerObjects, resultQuery, datasource.Location?.Id);
                            }
                            else
                            {
                                GenerateComplexeObjectRelations(semanticLayerObject, resultQuery.SemanticLayerObjects, resultQuery, document.Uid);

                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
                throw new QueriesRecoveryErrorException("Tableau", ex.Message);
            }
        }

        /// <summary>
        /// Builds parameters from the columns of the data source named "Parameters". A parameter
        /// whose name or caption equals an existing parameter's Name is skipped, and a missing
        /// Parameters data source yields none. Failures are wrapped in
        /// ParametersRecoveryErrorException.
        /// </summary>
        private void GenerateParameters(string documentUid, WorkBookFile workbookObject)
        {
            try
            {

                var parametersDatasource = workbookObject.Datasources.SelectMany(datasources => datasources.DataSource).FirstOrDefault(ds => ds.Name == "Parameters");
                if (parametersDatasource != null)
                {
                    foreach (var parameter in parametersDatasource.DataSourceColumn)
                    {
                        var parameterElement = new ParameterElement();
                        parameterElement.Name = parameter.Caption ?? parameter.Name;
                        // For example, document "D" and name "[P1]" give "[D].[P1]"; the
                        // identifiant then appends the domain type in parentheses.
                        parameterElement.Uid = "[" + documentUid + "]." + parameter.Name;
                        parameterElement.Technology = "Tableau";
                        parameterElement.DataType = parameter.Datatype;
                        parameterElement.Type = parameter.ParamDomainType;
                        parameterElement.InternalIdentifiant = parameterElement.Uid + "(" + parameterElement.Type + ")";
                        if (!_parameters.Any(q => q.Name == parameter.Caption || q.Name == parameter.Name))
                        {
                            _parameters.Add(parameterElement);
                            _sources = new Dictionary<string, ICartographyElement>();

                            if (!string.IsNullOrEmpty(parameter.SourceObjectUid))
                            {
                                // Takes the text inside the first bracket pair as the query Uid,
                                // so "[ds1].[Region]" gives "ds1". The target must then have Uid
                                // "[D].[ds1].[Region]", which is the shape primitive objects of
                                // query ds1 get in document D.
                                var m = Regex.Match(parameter.SourceObjectUid, @"(?<=[[])[^\]]*(?=[]])");
                                var queryId = m.Value;
                                var queryTarget = _queries.FirstOrDefault(q => q.Uid == queryId);

                                if (queryTarget != null)
                                {
                                    var targetObject = queryTarget?.SemanticLayerObjects.FirstOrDefault(o => o.Uid == "[" + documentUid + "]." + parameter.SourceObjectUid);
                                    if (targetObject != null)
                                    {
                                        parameterElement.AddElement(targetObject);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
                throw new ParametersRecoveryErrorException("Tableau", ex.Message);
            }
        }

        /// <summary>
        /// Runs the same relation and object steps as GenerateQueries for a standalone data source,
        /// with its location id as parent and no document prefix, so Uids look like
        /// "[loc].[Sales]". No semantic layer is passed, so sqlproxy records are skipped. Any
        /// failure is logged and replaced by a plain Exception with a fixed message.
        /// </summary>
        private List<SemanticLayerObjectElement> GenerateSemanticLayerObjects(XmlEntity.Workbook.DataSources.Datasource dataSource)
        {
            try
            {
                // Location must be set; a null Location throws here and ends in the generic
                // exception.
                var parentId = dataSource.Location.Id;
                var semanticLayerObjects = new List<SemanticLayerObjectElement>();

                _sources = new Dictionary<string, ICartographyElement>();

                var namedConnections = dataSource.Connection?.NamedConnections.Where(n => n != null)
                    .SelectMany(c => c.NamedConnection)
                    .ToList();
                if (dataSource.Connection?.Relations != null)
                {
                    GenerateRelation(dataSource.Connection?.Relations, namedConnections);
                }

                if (dataSource.Connection?.ObjectModeRelation?.ConnectionRelation != null)
                {
                    GenerateRelation(dataSource.Connection?.ObjectModeRelation?.ConnectionRelation, namedConnections);
                }

                if (!_sources.Any())
                {
                    GenerateRelationByObjectModeRelation(dataSource, namedConnections, null);
                }

                if (dataSource.Connection?.MetadataRecords?.MetadataRecord is { } metadataRecordsPrimitive)
                {
                    semanticLayerObjects = GenerateSemanticLayerObjectsPrimitive(metadataRecordsPrimitive, parentId);

                }

                var semanticLayerObjectsComplexe = GenerateComplexSemanticLayerObjects(dataSource.DataSourceColumn, semanticLayerObjects, parentId);
                // Union drops repeated entries, and the combined list lets formulas reference both
                // primitive and calculated objects.
                var listSemanticObject = semanticLayerObjects.Union(semanticLayerObjectsComplexe).ToList();
                // Looks for a query with the location id as Uid among those built earlier on this
                // instance. When there is none, the search falls back to the combined list by
                // "[loc].[name]".
                var sourceObject = _queries.FirstOrDefault(q => q.Uid == parentId);
                foreach (var semanticLayerObject in semanticLayerObjectsComplexe)
                {
                    GenerateComplexeObjectRelations(semanticLayerObject, listSemanticObject, sourceObject, parentId);
                }

                return listSemanticObject;
            }
            catch (Exception ex)
            {
                string error = "Error read source in xml file";
                _logger.Error(ex, error);
                throw new Exception(error);
            }
        }

        /// <summary>
        /// Fallback source registration from the object-model relation, used when no relation
        /// registered a source. The first named connection, if any, decides the kind of source.
        /// </summary>
        private void GenerateRelationByObjectModeRelation(XmlEntity.Workbook.DataSources.Datasource datasource, List<NamedConnection> namedConnections, QueryElement query)
        {
            var objectModeRelation = datasource.Connection?.ObjectModeRelation;

            if (objectModeRelation != null)
            {
                var namedConnection = namedConnections?.FirstOrDefault();
                // Without a named connection, a server on the data source itself allows the
                // object-model name to be registered as a table; without a server the method ends
                // here.
                if (namedConnection == null)
                {
                    if (!string.IsNullOrEmpty(datasource.Connection?.Server))
                    {
                        var schema = new SchemaElement()
                        {
                            Database = new DatabaseElement()
                            {
                                Name = datasource.Connection?.DbName,
                                DbServer = new DBServerElement()
                                {
                                    Name = datasource.Connection?.Server
                                }
                            }
                        };

                        var name = objectModeRelation.Name;

                        if (!string.IsNullOrEmpty(name))
                        {
                            var match = Regex.Match(name, @"\[(?<schema>.*)\]\.\[(?<table>.*)\]");
                            if (match.Success)
                            {
                                name = match.Groups["table"].Value;
                                schema.Name = match.Groups["schema"].Value;
                            }

                            var source = new TableElementBase() { Name = name, Schema = schema };

                            // The key is the table part of the name, e.g. "[dbo].[Orders]"
                            // registers under "Orders".
                            if (!_sources.ContainsKey(source.Name))
                            {
                                _sources.Add(source.Name, source);

                            }
                        }
                    }
                    else
                    {
                        return;
                    }
                }

                // Custom SQL takes precedence: it is copied to the query when one is given and
                // registered under the object-model name.
                if (!string.IsNullOrEmpty(objectModeRelation?.Query))
                {
                    if (query != null)
                    {
                        query.Sql = objectModeRelation.Query;
                    }
                    AddSqlalacarteElementSource(objectModeRelation.Name, objectModeRelation.Query, namedConnection);
                }
                else if (namedConnection != null)
                {
                    // The technology "hyper" gives a data-prep file, a Dbname gives a table keyed
                    // by the relation's Table, and anything else gives a file.
                    if (namedConnection.Connection.Technology == "hyper")
                    {
                        AddDataPrepElementSource(objectModeRelation.Name, namedConnection);
                    }
                    else if (!string.IsNullOrEmpty(namedConnection.Connection?.Dbname))
                    {
                        AddTableElementSource(datasource.Connection?.ObjectModeRelation?.Table, datasource.Connection?.ObjectModeRelation?.Table, namedConnection);
                    }
                    else
                    {
                        AddFileElementSource(objectModeRelation.Name, namedConnection);
                    }
                }


            }
        }

        /// <summary>
        /// Depth-first flattening that collects every relation without children into the shared
        /// list. For example, children A and join(B, C) yield A, B and C.
        /// </summary>
        private List<XmlEntity.Workbook.DataSources.ConnectionRelationRelation> SearchAllChildRelation(List<ConnectionRelationRelation> relations, IEnumerable<ConnectionRelationRelation> relationComplexeOtherLevel)
        {
            foreach (var relation in relationComplexeOtherLevel)
            {
                if (relation.Relations.Any())
                {
                    SearchAllChildRelation(relations, relation.Relations);
                }
                else
                {
                    relations.Add(relation);
                }
            }
            return relations;
        }

        private void GenerateRelation(IEnumerable<XmlEntity.Workbook.DataSources.ConnectionRelationRelation> relationsComplexe, List<NamedConnection> namedConnectionsInfile)
        {
            // Gathers the leaf relations under each top-level relation, then adds the top-level
            // relations that are leaves themselves.
            var relationsComplete = relationsComplexe.SelectMany(x => SearchAllChildRelation(new List<ConnectionRelationRelation>(), x.Relations)).ToList();
            relationsComplete.AddRange(relationsComplexe.Select(r => r).Where(r => !r.Relations.Any()));
            // Join nodes and relations named "sqlproxy" are not sources and are skipped.
            foreach (var relation in relationsComplete.Where(r => r.Type != "join"))
            {
                if (relation.Name != "sqlproxy")
                {
                    // The connection is matched by name. When none matches, only a text relation
                    // is still registered, with a null schema.
                    var namedConnections = namedConnectionsInfile.FirstOrDefault(n => n.Name == relation.Connection);
                    // The branch order decides the kind: SQL text, then hyper extracts, then
                    // databases, then files. A relation that fits none of them is ignored.
                    if (relation.Type == "text")
                    {

                        AddSqlalacarteElementSource(relation.Name, relation.Text, namedConnections);
                    }
                    else if (namedConnections?.Connection?.Technology == "hyper")
                    {
                        AddDataPrepElementSource(relation.Name, namedConnections);
                    }
                    else if (!string.IsNullOrEmpty(namedConnections?.Connection?.Dbname))
                    {
                        AddTableElementSource(relation.Name, relation.Table, namedConnections);
                    }
                    else if (!string.IsNullOrEmpty(namedConnections?.Connection?.FileName))
                    {
                        AddFileElementSource(relation.Name, namedConnections);
                    }
                }
            }
        }

        /// <summary>
        /// Builds one worksheet per sheet and attaches the semantic-layer objects its data source
        /// dependencies reference. Failures are wrapped in SheetsRecoveryErrorException.
        /// </summary>
        private void GenerateWorksheets(WorkBookFile workbookObject, List<XmlEntity.Workbook.DataSources.View> views, string documentInternalIdentifiant)
        {
            try
            {
                foreach (var sheet in workbookObject.Worksheets.WorkSheet)
                {
                    WorksheetElement newSheet = new WorksheetElement();
                    newSheet.Name = sheet.Name;
                    newSheet.Technology = "Tableau";
                    newSheet.Uid = sheet.SimpleId?.Uid;
                    newSheet.Published = CheckPublishment(sheet.Name, views);
                    newSheet.InternalIdentifiant = documentInternalIdentifiant + "." + newSheet.Name;
                    var workSheets = sheet.WorkSheetTable;
                    var resultCallObjects = new List<string>();
                    foreach (var workSheet in workSheets)
                    {
                        foreach (var workSheetDataSourceDependency in workSheet.WorkSheetView.DataSourceDependencies)
                        {
                            // The candidates are the objects of the query whose Uid equals the
                            // dependency's data source reference; Parameters and unknown
                            // references give none.
                            var dataSourceObjects = GetDataSourceObjects(workSheetDataSourceDependency);
                            foreach (var wsColumn in workSheetDataSourceDependency.Column)
                            {
                                string searchName = wsColumn.Name.Trim(']').Trim('[');
                                string searchCaption = wsColumn.Caption?.Trim(']').Trim('[');
                                // Compares the column's name or caption, with brackets stripped,
                                // against the object Name, e.g. "[Sales]" matches an object named
                                // "Sales". A missing caption matches nothing on its side.
                                var dataSourceObject = dataSourceObjects.FirstOrDefault(s => s.Name.Equals(searchName) || s
                                .Name.Equals(searchCaption));
                                // Deduplicated by Uid across all tables of the sheet, so an object
                                // used in several places is attached once.
                                if (dataSourceObject != null && !resultCallObjects.Contains(dataSourceObject.Uid))
                                {
                                    resultCallObjects.Add(dataSourceObject.Uid);
                                    newSheet.AddElement(dataSourceObject);
                                }
                            }
                        }
                    }
                    _worksheets.Add(newSheet);
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
                throw new SheetsRecoveryErrorException("Tableau", ex.Message);
            }
        }

        private bool CheckPublishment(string name, List<XmlEntity.Workbook.DataSources.View> views)
        {
            // Exact, case-sensitive name comparison against the published views.
            return views.Any(v => v.Name == name);
        }

        /// <summary>
        /// Builds one element per dashboard that is not a storyboard, then links worksheets to
        /// them. When the workbook has no dashboards section, linking is skipped too, so no
        /// worksheet gets UsedInDashboard or its Visible value set. Failures, including those from
        /// linking, are logged as warnings and rethrown as DashboardsRecoveryErrorException.
        /// </summary>
        private void GenerateDashboards(WorkBookFile workbookObject, List<XmlEntity.Workbook.DataSources.View> views, string documentInternalIdentifiant)
        {
            try
            {
                if (workbookObject.Dashboards == null)
                {
                    return;
                }
                foreach (var dashbord in workbookObject.Dashboards.Dashboard)
                {
                    if (dashbord.Type != "storyboard")
                    {
                        DashboardElement dashboardElement = new DashboardElement();
                        dashboardElement.Name = dashbord.Name;
                        dashboardElement.Technology = "Tableau";
                        dashboardElement.Uid = dashbord.SimpleId?.Uid;
                        dashboardElement.Published = CheckPublishment(dashbord.Name, views);
                        dashboardElement.InternalIdentifiant = documentInternalIdentifiant + "." + dashbord.Name;
                        _dashbaords.Add(dashboardElement);
                    }

                }
                LinkWorksheetsToDashboards(workbookObject);
            }
            catch (Exception ex)
            {
                _logger.Warn(ex);
                throw new DashboardsRecoveryErrorException("Tableau", ex.Message);
            }
        }

        /// <summary>
        /// Walks the windows. A dashboard window's viewpoints name the worksheets it shows, and
        /// each of those is marked UsedInDashboard and attached. A worksheet window sets Visible
        /// from its Hidden flag. Names are matched exactly, and a name that matches no built
        /// element is ignored.
        /// </summary>
        private void LinkWorksheetsToDashboards(WorkBookFile workbookObject)
        {
            try
            {
                foreach (var window in workbookObject.Windows.Window)
                {
                    if (window.Class == "dashboard")
                    {
                        var dashboard = _dashbaords.FirstOrDefault(db => db.Name == window.Name);
                        if (dashboard != null)
                        {
                            foreach (var viewpoint in window.ViewPoints.ViewPoint) ////workbook/windows/window[@class='dashboard'][@name='']/viewpoints/viewpoint
                            {
                                var worksheet = _worksheets.FirstOrDefault(db => db.Name == viewpoint.Name);
                                if (worksheet != null)
                                {
                                    worksheet.UsedInDashboard = true;
                                    dashboard.AddElement(worksheet);

                                }
                            }
                        }
                    }
                    else if (window.Class == "worksheet")
                    {
                        var worksheet = _worksheets.FirstOrDefault(db => db.Name == window.Name);
                        if (worksheet != null)
                        {
                            worksheet.Visible = !(window.Hidden);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string error = "Error For get worksheet for dashboard elements";
                _logger.Error(ex, error);
                throw new Exception(error);
            }
        }

        /// <summary>
        /// Returns the objects of the query referenced by the dependency. "Parameters" and
        /// references with no matching query give an empty list, so callers can iterate without
        /// checking for null.
        /// </summary>
        private List<SemanticLayerObjectElement> GetDataSourceObjects(WorkSheetDataSourceDependencies dataSourceDependency)
        {
            List<SemanticLayerObjectElement> result = new List<SemanticLayerObjectElement>();

            if (dataSourceDependency.DataSourceReference != "Parameters")
            {
                result = _queries.FirstOrDefault(q => q.Uid == dataSourceDependency.DataSourceReference)?.SemanticLayerObjects ?? result;
            }
            return result;
        }
        #endregion
    }
}
