/*
 * Turns module JSON, model XML, report specifications and exploration JSON into cartography
 * elements: databases, schemas, tables and columns on one side, and semantic layers with datasets
 * and objects on the other. It also builds the queries and worksheets that link to those objects.
 * GetSemanticLayerWithBmtXml and GetSemanticLayerWithModule both reshape their input into a
 * CognosModuleJson and pass it to GetSemanticLayer, which builds the layer and ties each object to
 * table or file columns. AnalyzeReport and AnalyzeExploration then resolve data item references
 * against a layer built earlier, so that layer must exist before documents are analysed. File
 * elements found along the way collect in an instance list that GetAdditionnalCartographyElement
 * returns afterwards.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using CalreVik.Connectivity.Cognos.Model;
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using CalreVik.Connectivity.Models.Cartography.Elements.ETL;
using CalreVik.Connectivity.Models.Cartography.Elements.Reporting;
using NLog;

namespace CalreVik.Connectivity.Cognos;

/// <summary>
/// Holds two pieces of state for its whole lifetime: the server base URL used to build links, and
/// the file elements collected while semantic layers are built.
/// </summary>
public class CognosAnalyzer
{
    /// <summary>
    /// Base address that GenerateUrl prefixes to every link; it is set only by the constructor.
    /// </summary>
    string _url = null;

    protected readonly ILogger Logger;
    /// <summary>
    /// Grows each time GetSemanticLayer meets a module whose first use spec has type "file".
    /// Nothing in this class clears it, so it holds the files from every layer built by this
    /// instance.
    /// </summary>
    List<FileElement> _fileElements = new List<FileElement>();


    #region accesseurs
    /// <summary>
    /// Neither argument is checked. A null url makes GenerateUrl throw on its EndsWith call, and a
    /// null logger makes every method throw at its first log line.
    /// </summary>
    public CognosAnalyzer(string url, ILogger logger)
    {
        _url = url;
        this.Logger = logger;
    }
    #endregion


    #region Public methods

    internal List<CartographyElementBase> GetAdditionnalCartographyElement()
    {
        Logger.Trace($"GetAdditionnalCartographyElement: building list from {_fileElements.Count} file element(s)");
        // Returns a new list holding the same file elements. Callers can add to or remove from the
        // result without changing the internal list, but edits to the elements themselves are
        // shared.
        return new List<CartographyElementBase>(_fileElements);
    }

    /// <summary>
    /// Builds a run link for a stored object. Example: with url "base", docId "d1" and objectType
    /// "Report", the result is
    /// "base/bi/?perspective=authoring&amp;id=d1&amp;objRef=d1&amp;action=run".
    /// </summary>
    internal string GenerateUrl(string docId, string objectType)
    {
        Logger.Trace("GenerateUrl: docId=" + docId + ", objectType=" + objectType);
        // Adds a trailing slash only when it is missing, so "base" and "base/" both give
        // "base/bi/?...".
        var baseUrl = _url.EndsWith("/") ? _url : _url + "/";
        // Any other object type leaves the perspective empty, and the query string then starts
        // with "?&id=".
        var perspective = string.Empty;
        if (objectType == "Report") perspective = "perspective=authoring";
        else if (objectType == "Exploration") perspective = "perspective=dashboard";
        else if (objectType == "Module") perspective = "perspective=ca-modeller";

        return $"{baseUrl}bi/?{perspective}&id={docId}&objRef={docId}&action=run";
    }

    /// <summary>
    /// Fills the given database with one schema, built from a module JSON in which each query
    /// subject becomes a table and each query item becomes a column. Empty input or a null
    /// deserialization result leaves the database unchanged.
    /// </summary>
    internal void AnalyzeBaseModule(string jsonModule, DatabaseElement database)
    {
        Logger.Debug("AnalyzeBaseModule: start, database=" +  ((CartographyElementBase)database)?.Name);
        if (string.IsNullOrWhiteSpace(jsonModule))
        {
            Logger.Trace("AnalyzeBaseModule: jsonModule is empty, skipping");
            return;
        }

        // Property names are matched case-insensitively, so "querySubjects" and "QuerySubjects" in
        // the JSON fill the same property.
        var module = JsonSerializer.Deserialize<CognosBaseModuleJson>(jsonModule, new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = true
        });
        if (module == null)
        {
            Logger.Trace("AnalyzeBaseModule: deserialization returned null, skipping");
            return;
        }

        // The container is a dot-separated path. Example: "a.b.c.d" gives databaseName "c" and
        // schemaName "d". With three or fewer parts the module label is used as the schema name,
        // and a null container yields an empty array.
        var containerParts = module.Container?.Split('.') ?? Array.Empty<string>();
        // The database name is only written to the trace log; the schema is always attached to the
        // database passed in.
        var databaseName = containerParts.Length > 2 ? containerParts[2] : null;
        var schemaName = containerParts.Length > 3 ? containerParts[3] : module.Label;
        Logger.Trace($"AnalyzeBaseModule: container={module.Container}, databaseName={databaseName}, schemaName={schemaName}");

        // One schema instance is shared by every table built below.
        var schema = new SchemaElement { Name = schemaName, Database = database };

        foreach (var qs in module.QuerySubjects)
        {
            Logger.Trace("AnalyzeBaseModule: processing querySubject identifier=" + qs.Identifier +", label="+qs.Label);
            // The identifier is kept as the alias. The label becomes the name, or the identifier
            // when there is no label.
            var table = new TableElement
            {
                Alias = qs.Identifier,
                Name = qs.Label ?? qs.Identifier,
                Schema = schema
            };

            // Column positions start at 1 for each table. They advance only for items that carry a
            // QueryItem, so skipped items leave no gaps in the numbering.
            int position = 1;
            foreach (var item in qs.Items)
            {
                var qi = item.QueryItem;
                // Items without a QueryItem do not become columns.
                if (qi == null)
                    continue;

                Logger.Trace($"AnalyzeBaseModule: adding column identifier={qi.Identifier}, datatype={qi.Datatype}, position={position}");
                // Both the table name and the table reference are set, so the column can be found
                // either by name or through its table.
                var column = new ColumnElement
                {
                    Alias = qi.Identifier,
                    Name = qi.Label ?? qi.Identifier,
                    TableName = table.Name,
                    TableOrView = table,
                    PositionNumber = position++,
                    #region DataType
                    DataType = new SqlDataType
                    {
                        FullTypeName = qi.Datatype,
                        AllowsNull = qi.Nullable
                    }
                    #endregion
                };

                table.AddElement(column);
            }

            Logger.Trace($"AnalyzeBaseModule: table {table.Name} added with {table.Columns?.Count ?? 0} column(s)");
            schema.AddElement(table);
        }

        // The schema is added only after all its tables are filled. The database is cast to
        // CartographyElementBase to reach AddElement.
        Logger.Trace("AnalyzeBaseModule: schema " + schema.Name + " added to database " + ((CartographyElementBase)database)?.Name);
        ((CartographyElementBase)database).AddElement(schema);
    }

    /// <summary>
    /// Converts a model XML into a module object and builds the semantic layer from it, with
    /// isModuleSource false. When the XML declares its own data sources, they take the place of the
    /// dictionary passed in.
    /// </summary>
    public SemanticLayerElement GetSemanticLayerWithBmtXml(string xmlContent, string uid
        , Dictionary<string, DatabaseElement> dataSources
        )
    {
        Logger.Debug("GetSemanticLayerWithBmtXml: start, uid=" + uid);
        Logger.Trace(xmlContent);
        // Every element lookup below uses this namespace, so elements in any other namespace are
        // not seen and read as missing.
        XNamespace ns = "http://www.developer.cognos.com/schemas/bmt/60/12";
        // Malformed XML makes XDocument.Parse throw; nothing here catches it.
        var doc = XDocument.Parse(xmlContent);
        var project = doc.Root;

        var projectName = project?.Element(ns + "name")?.Value ?? string.Empty;
        // Only the first namespace directly under the root is searched for query subjects.
        var rootNamespace = project?.Element(ns + "namespace");
        Logger.Trace("GetSemanticLayerWithBmtXml: projectName=" + projectName);

        var module = new CognosModuleJson
        {
            Label = projectName,
            QuerySubjects = new List<CognosQuerySubjectJson>()
        };

        if (rootNamespace != null)
        {
            // Descendants walks the whole subtree, so query subjects inside nested namespaces and
            // folders are included.
            foreach (var qs in rootNamespace.Descendants(ns + "querySubject"))
            {
                var name = qs.Elements(ns + "name").FirstOrDefault()?.Value ?? string.Empty;
                var sql = qs.Descendants(ns + "sql").FirstOrDefault()?.Value;
                var dataSourceRef = qs.Descendants(ns + "dataSourceRef").FirstOrDefault()?.Value;
                // The nearest enclosing namespace gives the prefix. Example: a query subject
                // "Orders" inside namespace "Sales" gets the identifier "Sales.Orders". With no
                // enclosing name the identifier starts with a bare ".".
                var identifier = qs.Ancestors(ns + "namespace").FirstOrDefault()?.Element(ns + "name")?.Value;


                Logger.Trace("GetSemanticLayerWithBmtXml: processing querySubject=" + name + ", dataSourceRef=" + dataSourceRef);
                var qsJson = new CognosQuerySubjectJson
                {
                    Label = name,
                    Identifier = identifier + "." + name,
                    Path = BuildNamespacePath(qs, ns), // chemin de dossiers
                    Sql = sql,
                    DataSourceRef = dataSourceRef?.Replace("[","").Replace("]",""),
                    Items = new List<CognosItemJson>()
                };

                // Only direct queryItem children are read; items nested deeper under the query
                // subject are ignored.
                foreach (var qi in qs.Elements(ns + "queryItem"))
                {
                    var itemName = qi.Elements(ns + "name").FirstOrDefault()?.Value ?? string.Empty;
                    Logger.Trace("GetSemanticLayerWithBmtXml: adding queryItem="+itemName);
                    // A trimmed externalName takes priority. The raw expression is used only when
                    // there is no externalName element.
                    var external = qi.Element(ns + "externalName")?.Value?.Trim()
                                   ?? qi.Element(ns + "expression")?.Value;

                    var item = new CognosQueryItemJson
                    {
                        Label = itemName,
                        Identifier = itemName,
                        Usage = qi.Element(ns + "usage")?.Value,
                        Datatype = qi.Element(ns + "datatype")?.Value,
                        RegularAggregate = qi.Element(ns + "regularAggregate")?.Value,
                        Expression = external
                    };

                    qsJson.Items.Add(new CognosItemJson { QueryItem = item });
                }

                module.QuerySubjects.Add(qsJson);
            }
        }

        Logger.Trace($"GetSemanticLayerWithBmtXml: parsed {module.QuerySubjects.Count} querySubject(s), delegating to GetSemanticLayer");

        //you have to get dataSources in bmt
        var dataSourcesXml = project?.Element(ns + "dataSources");
        // Collects databases keyed by their name in the XML, which is the key GetSemanticLayer
        // matches against the third part of a dataSourceRef.
        var dataSourceInclude = new Dictionary<string, DatabaseElement>();
        if (dataSourcesXml != null)
        {
            foreach (var ds in dataSourcesXml.Descendants(ns + "dataSource"))
            {
                var name = ds.Element(ns + "name")?.Value;
                // Each data source becomes a database with exactly one schema, named from its
                // schema element. GetSemanticLayer later takes that first schema.
                var db = new DatabaseElement
                {
                     Name = ds.Element(ns + "cmDataSource")?.Value, Technology = "Sql Server"
                    ,
                    Schemata = new List<SchemaElement>()
                    {
                        new SchemaElement()
                        {
                            Name = ds.Element(ns + "schema")?.Value
                        }
                    }
                };

                // A later data source with the same name replaces the earlier one. A data source
                // without a name element makes the dictionary indexer throw.
                dataSourceInclude[name] = db; // on garde la clé Cognos
                Logger.Trace("GetSemanticLayerWithBmtXml: added dataSource=" + name + " to dataSourceInclude");
            }
        }
        // The caller's dictionary is used only when the XML declares no data sources.
        return GetSemanticLayer(module, uid, dataSourceInclude.Count > 0 ? dataSourceInclude : dataSources, false);
    }

    /// <summary>
    /// Builds a dot-joined path of the namespace and folder names above a query subject, ordered
    /// from outermost to innermost.
    /// </summary>
    private string BuildNamespacePath(XElement querySubject, XNamespace ns)
    {
        var parts = new List<string>();

        // Ancestors runs from the nearest parent outward, so inserting each name at position 0
        // puts the outermost name first.
        foreach (var ancestor in querySubject.Ancestors())
        {
            if (ancestor.Name == ns + "namespace" || ancestor.Name == ns + "folder")
            {
                var name = ancestor.Element(ns + "name")?.Value;
                // Ancestors without a name, or with a blank name, add no part to the path.
                if (!string.IsNullOrWhiteSpace(name))
                    parts.Insert(0, name);
            }
        }

        return string.Join(".", parts.Where(n => !string.IsNullOrWhiteSpace(n)));
    }

    /// <summary>
    /// Builds a semantic layer from module JSON, with isModuleSource true. Empty input, or JSON
    /// that deserializes to null, returns a layer that has only its Uid and internal identifier,
    /// with no name and no datasets.
    /// </summary>
    internal SemanticLayerElement GetSemanticLayerWithModule(string jsonModule, string uid
        , Dictionary<string, DatabaseElement> dataSources
        )
    {
        Logger.Debug("GetSemanticLayerWithModule: start, uid=" + uid);
        Logger.Trace(jsonModule);
        var semantic = new SemanticLayerElement
        {
            Uid = uid,
            InternalIdentifiant = "Cognos" + uid
        };

        if (string.IsNullOrWhiteSpace(jsonModule))
            return semantic;

        var module = JsonSerializer.Deserialize<CognosModuleJson>(jsonModule, new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = true
        });
        if (module == null)
        {
            Logger.Trace("GetSemanticLayerWithModule: deserialization returned null, returning empty semantic layer");
            return semantic;
        }
        Logger.Trace("GetSemanticLayerWithModule: module deserialized, label=" + module.Label + ", delegating to GetSemanticLayer");

        return GetSemanticLayer(module, uid, dataSources, true);
    }


    /// <param name="module">la description de l'objet Module</param>
    internal SemanticLayerElement GetSemanticLayer(CognosModuleJson module, string uid
        , Dictionary<string, DatabaseElement> dataSources
        , bool isModuleSource)
    {
        Logger.Debug($"GetSemanticLayer: start, uid={uid}, isModuleSource={isModuleSource}, name : {module.Label ?? module.Identifier }");
        var semantic = new SemanticLayerElement
        {
            Uid = uid,
            InternalIdentifiant = "Cognos" + uid,
            Name = module.Label ?? module.Identifier
        };
        // Only the first use spec is considered; any others are ignored.
        var useSpec = module.UseSpecs.FirstOrDefault();
        // Placeholders that the branches below replace. In the model XML path the schema is
        // replaced only by query subjects that have a dataSourceRef, and it is then kept for the
        // following query subjects.
        var schema = new SchemaElement();
        var file = new FileElement();
        var isFileBased = false;
        #region Déclaration pour les modules

        if (isModuleSource)
        {
            #region source dans le module
            /* ce serait le fonctionnement normal mais on ne dispose pas des modules sources déposés dans Cognos avec notre API
             * et CMM -> on applique uniquement le cas BMT ou on cherche à partir du searchPath la definition de la datasources
             */
            isFileBased = (useSpec != null && useSpec.Type == "file");
            // A file source registers the file in the shared list once per call, before any
            // columns are attached to it.
            if(isFileBased)
            {
                file = GetFile(useSpec?.SearchPath);
                _fileElements.Add(file);
                Logger.Trace($"GetSemanticLayer: isFileBased={isFileBased}, useSpec.Type={useSpec?.Type}");
            }
            else
            {
                // For non-file modules, one schema from the search path serves every query subject
                // of the module.
                schema = GetSchemaInSearchPath(useSpec?.SearchPath, dataSources);
                Logger.Trace("GetSemanticLayer: schema source detected, schema=" + schema.Name);
            }

            #endregion
        }
        #endregion

        #region Traitement pour chaque querySubject du Module
        foreach (var qs in module.QuerySubjects)
        {
            Logger.Trace("GetSemanticLayer: processing querySubject="+qs.Identifier +",label : "+ qs.Label);
            // The dataset Uid is the raw identifier, or "" when it is null. AnalyzeReport and
            // AnalyzeExploration match against this Uid.
            var semanticQuerySubject = new DatasetElement()
            {
                Name = qs.Label ?? qs.Identifier,
                Directory = qs.Path,
                Uid = qs.Identifier ?? "",
                InternalIdentifiant = semantic.InternalIdentifiant + "." + qs.Identifier
            };
            #region BMT source queryitem
            // Only the model XML path uses dataSourceRef to choose a schema; module sources keep
            // the schema chosen above.
            if (!isModuleSource && !string.IsNullOrEmpty(qs.DataSourceRef))
            {
                var sources = qs.DataSourceRef.Split('.') ?? Array.Empty<string>();
                // Example: "Model.dataSources.Db" has "dataSources" as its second part, so the
                // database is looked up by key "Db", ignoring case.
                if (sources.Length > 1 && sources[1].Contains("dataSources"))
                {
                    #region dataSource
                    var udsource = dataSources
                       .FirstOrDefault(ds =>
                           ds.Key.Equals(sources[2], StringComparison.OrdinalIgnoreCase)
                       ).Value;

                    if (udsource != null)
                    {
                        // The database's first schema is used, and its Database property is
                        // pointed back at that database.
                        schema = udsource.Schemata.First();
                        schema.Database = udsource;
                    }
                    #endregion
                }
                else
                {
                    #region Package/folder source
                    // Any other reference is split into up to three parts, with null for the
                    // missing ones, and resolved by GetSchema.
                    var result = new CognosSourceResult(
                        sources.Length > 0 ? sources[0] : null,
                        sources.Length > 1 ? sources[1] : null,
                        sources.Length > 2 ? sources[2] : null);

                    //INFO: on cherche le schéma dans les sources de données déjà construites
                    // UNIQUEMENT dans le cas de la source est un BMT pour se fixer sur la bonne base de donnée
                    schema = GetSchema(result, dataSources);
                    #endregion
                }
                #region Requête
                {
                    #region req
                    // The query subject's SQL text is copied onto the dataset only for the model
                    // XML path.
                    semanticQuerySubject.FormuleSelect = qs.Sql;
                    #region Log schema
                    Logger.Trace($"GetSemanticLayer: BMT source, dataSourceRef={qs.DataSourceRef}, schema={schema.Name}");
                    #endregion
                    #endregion
                }

                #endregion
            }
            #endregion

            #region traitement des QueryItem
            foreach (var item in qs.Items)
            {
                var qi = item.QueryItem;
                if (qi != null)
                {
                    #region traitement du queryItem
                    Logger.Trace($"GetSemanticLayer: processing queryItem={qi.Identifier},label : {qi.Label} expression : {qi.Expression}");
                    // The object Uid joins the query subject and item identifiers. Example:
                    // "Sales.Orders" and "Amount" give "Sales.Orders.Amount".
                    var so = new SemanticLayerObjectElement
                    {
                        Name = qi.Label ?? qi.Identifier,
                        FormuleSelect = qi.Expression,
                        Uid = qs.Identifier + "." + qi.Identifier,
                        InternalIdentifiant = $"{semantic.InternalIdentifiant}.{qs.Identifier}.{qi.Identifier}"
                    };
                    var columnRefs = CognosExpressionParser.ExtractColumns(qi.Expression);
                    Logger.Trace($"GetSemanticLayer: queryItem={qi.Identifier} has {columnRefs?.Count() ?? 0} column ref(s)");
                    // A dataSourceRef means the item maps to physical or file columns. Without
                    // one, references point to other objects in this layer.
                    if (!String.IsNullOrEmpty(qs.DataSourceRef))
                    {
                        foreach (var colRef in columnRefs)
                        {
                            ColumnElement column;
                            // In file mode a new column is created for every reference. Repeated
                            // references to the same column are caught only by the duplicate check
                            // below.
                            if (isFileBased)
                            {
                                //Pour les modules construit avec un fichier la reference ressemble à ca :
                                //[dataFiles]."fichier.csv".[COLONNE]
                                column = new ColumnElement
                                {
                                    Name = colRef.Column,
                                    File = file,
                                    DataType = new SqlDataType()
                                };
                                file.AddElement(column);
                                Logger.Trace("GetSemanticLayer: file-based column added: " + colRef.Column);
                            }
                            else
                            {

                                //INFO: on recherche si la table existe déjà
                                var tableName = string.IsNullOrWhiteSpace(colRef.Table) ? qs.Identifier.Contains('.') ? qs.Identifier.Split('.')[1] : qs.Identifier : colRef.Table;

                                // The current schema is searched by alias or name, so tables
                                // created by earlier items and query subjects are reused.
                                var existingTable = schema.Tables
                                    .FirstOrDefault(t =>
                                        t.Alias == tableName ||
                                        t.Name == tableName
                                    );

                                var existingColumn = existingTable?.Columns.FirstOrDefault(c =>
                                    c.Alias == colRef.Column ||
                                    c.Name == colRef.Column
                                );
                                if (existingColumn != null)
                                {
                                    Logger.Trace("GetSemanticLayer: reusing existing column " + tableName + "." + colRef.Column);
                                    column = existingColumn;
                                }
                                else
                                {
                                    // An explicit schema in the reference renames the current
                                    // schema object itself, which also affects the tables already
                                    // attached to it.
                                    if (!string.IsNullOrEmpty(colRef.Schema))
                                        schema.Name = colRef.Schema;
                                    Logger.Debug("GetSemanticLayer: creating new column " + tableName + "." + colRef.Column);
                                    column = new ColumnElement
                                    {
                                        Name = colRef.Column
                                        ,
                                        TableName = tableName,
                                        TableOrView = existingTable ?? new TableElement
                                        {
                                            Name = tableName,
                                            Schema = schema
                                            ,
                                            //Info: le schema reçu et le schema de la table sont les memes sauf si un schéma explicite existe
                                        }
                                    };
                                    // A new table is added to the schema only once. Later
                                    // references then find it through the lookup above.
                                    if (existingTable == null)
                                        schema.AddElement((TableElement)column.TableOrView);
                                    ((TableElement)column.TableOrView).AddElement(column);
                                }

                            }
                            //si la column n'est pas déjà existance dans la semanticQuerySubject on l'ajoute
                            if (!so.Columns.Any(c =>
                                    c.Name == column.Name
                                    && c.TableName == column.TableName
                                    && c.TableOrView?.Schema?.Name == column.TableOrView?.Schema?.Name
                                ))
                            {
                                so.AddElement(column);
                            }
                        }
                    }
                    else
                    {
                        Logger.Trace("GetSemanticLayer: no dataSourceRef for querySubject=" + qs.Identifier + ", skipping column extraction");
                        foreach (var colRef in columnRefs)
                        {
                            //INFO: si on a pas de DataSourceRef (cas des modules de Base) on remplace les references aux CM en fonction des querySubject
                            var querySubjectIdentifier = $"{colRef.Schema}.{colRef.Table}";
                            // The referenced dataset must already be in the layer, so it has to
                            // appear earlier in the module's query subjects. Example: reference
                            // "Sales.Orders.Amount" matches dataset Uid "Sales.Orders" and object
                            // Uid "Sales.Orders.Amount", ignoring case.
                            var referencedQuerySubject = semantic.Dataset.FirstOrDefault(d => string.Equals(d.Uid, querySubjectIdentifier, StringComparison.OrdinalIgnoreCase));
                            var semanticObject = referencedQuerySubject?.SemanticLayerObjects.FirstOrDefault(i => string.Equals(i.Uid, colRef.FullName, StringComparison.OrdinalIgnoreCase));
                            if (semanticObject != null)
                                so.AddElement(semanticObject);
                        }
                    }
                    #endregion

                    #region ajout dans querySubject ou ajout d'un nouveau querySubject
                    // Each item with a QueryItem produces exactly one object, even when no column
                    // or object was linked to it.
                    semanticQuerySubject.AddElement(so);

                    #endregion
                }

            }
            #endregion
            semantic.AddElement(semanticQuerySubject);
        }
        Logger.Trace($"GetSemanticLayer: done, semantic={semantic.Name}, querySubjects={semantic.Dataset?.Count ?? 0}");
        #endregion
        return semantic;
    }


    /// <summary>
    /// Adds one query element to the document for each query in a report specification. Each data
    /// item expression is resolved to an object of the given semantic layer, and a null
    /// specification leaves the document unchanged.
    /// </summary>
    public void AnalyzeReport(string xmlReport, ReportingElementBase document, SemanticLayerElement semanticLayer)
    {
        Logger.Debug("AnalyzeReport: start, document=" + ((CartographyElementBase)document)?.Name);
        Logger.Trace(xmlReport);
        if (xmlReport == null)
        {
            Logger.Debug("AnalyzeReport: xmlReport is null, skipping");
            return;
        }

        var doc = new XmlDocument();
        doc.LoadXml(xmlReport);

        var nsmgr = new XmlNamespaceManager(doc.NameTable);
        var nsManagerUri = doc.DocumentElement?.NamespaceURI ?? string.Empty;
        // Binds the prefix "cr" to whatever namespace the root element uses, so the XPath queries
        // below work for any specification namespace.
        nsmgr.AddNamespace("cr", nsManagerUri);

        var queryNodes = doc.SelectNodes("//cr:queries/cr:query", nsmgr);
        if (queryNodes == null || queryNodes.Count == 0)
        {
            Logger.Debug("AnalyzeReport: no query nodes found, skipping");
            return;
        }

        Logger.Debug($"AnalyzeReport: found {queryNodes.Count} query node(s)");

        foreach (XmlNode queryNode in queryNodes)
        {
            var dataItemNodes = queryNode.SelectNodes("cr:selection/cr:dataItem", nsmgr);
            if (dataItemNodes == null)
                continue;
            var queryName = queryNode.Attributes?["name"]?.Value;
            Logger.Debug("AnalyzeReport: found " + queryNodes.Count + " query node(s)");
            // A query is added to the document even when none of its data items resolve.
            var uquery = new QueryElement
            {
                 Uid = queryName
                ,
                Name = queryName,
                InternalIdentifiant  = document.InternalIdentifiant +"."+ queryName
            };

            foreach (XmlNode dataItem in dataItemNodes)
            {
                var dataItemName = dataItem.Attributes?["name"]?.Value;
                var aggregate = dataItem.Attributes?["aggregate"]?.Value;
                var expression = dataItem.SelectSingleNode("cr:expression", nsmgr)?.InnerText?.Trim();

                Logger.Debug("AnalyzeReport: dataItem=" + dataItemName + ", expression=" + expression);
                // Brackets are removed before splitting on dots. Example:
                // "[Pkg].[Folder].[Orders].[Amount]" gives four parts, with query subject "Orders"
                // and column "Amount".
                var expressionParts = expression?.Replace("[","").Replace("]","").Split('.');
                if (expressionParts != null)
                {

                    string? columnName = string.Empty;
                    string? querySubjectName = string.Empty;
                    //info: Expression doit avoir une forme [Package].[Requête 2].[Ville] ou plus grande
                    if (expressionParts.Length >= 4)
                    {
                        
                        columnName = expressionParts[3];
                        querySubjectName = expressionParts[2];
                    }
                    //info: Expression doit avoir une forme [Package].[Requête 2].[Ville]
                    else if (expressionParts.Length == 3)
                    {
                        //scénario 1 : utilisation d'un module pour le reporting
                        columnName = expressionParts[2];
                        querySubjectName = expressionParts[1];

                    }
                    else
                    {
                        Logger.Debug($"AnalyzeReport: expression too short ({expressionParts.Length} part(s)), skipping dataItem={dataItemName}");
                        continue;
                    }
                    SemanticLayerObjectElement semanticObject = null;
                    //force sur un nom d'objet de reporting (CM ou NCM)
                    if(String.IsNullOrEmpty(querySubjectName))
                    {
                        semanticObject = semanticLayer.SemanticLayerObjects.FirstOrDefault(so => so.Uid == (columnName??"") );
                    }
                    else
                    {
                        // This is a suffix match, so "Orders" matches a dataset Uid of
                        // "Sales.Orders". The first dataset whose Uid ends with that text is used.
                        var semanticQuerySubject = semanticLayer.Dataset.FirstOrDefault(qs => qs.Uid.EndsWith(querySubjectName));
                        if (semanticQuerySubject != null)
                        {
                            semanticObject = semanticQuerySubject.SemanticLayerObjects.FirstOrDefault(so => so.Uid == semanticQuerySubject.Uid + "." + columnName);
                        }
                    }
                    
                    // The Contains check keeps a query from linking the same object twice.
                    if (semanticObject != null && !uquery.SemanticLayerObjects.Contains(semanticObject))
                    {
                        Logger.Debug("AnalyzeReport: linking semanticObject=" + semanticObject.Uid + " to query=" + queryName);
                        uquery.AddElement(semanticObject);
                    }
                }
            }

            document.AddElement(uquery);
        }
        Logger.Debug("AnalyzeReport: done, document=" + ((CartographyElementBase)document)?.Name);
    }

    /// <summary>
    /// Adds one worksheet to the document for each top-level layout item in an exploration JSON.
    /// Every widget's data items are linked to objects of the given semantic layer.
    /// </summary>
    internal void AnalyzeExploration(string jsonExploration, ReportingElementBase document, SemanticLayerElement semanticLayer)
    {
        Logger.Debug("AnalyzeExploration: start, document={0}",((CartographyElementBase)document)?.Name);
        Logger.Trace(jsonExploration);
        if (string.IsNullOrWhiteSpace(jsonExploration))
        {
            Logger.Debug("AnalyzeExploration: jsonExploration is empty, skipping");
            return;
        }

        var exploration = JsonSerializer.Deserialize<CognosExplorationJson>(
            jsonExploration,
            new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = true
            });

        if (exploration?.Layout == null)
        {
            Logger.Debug("AnalyzeExploration: exploration or layout is null, skipping");
            return;
        }

        // The exploration name is used only when the document has no name yet.
        document.Name ??= exploration.Name;

        Logger.Debug($"AnalyzeExploration: exploration={exploration.Name}, sheet count={exploration.Layout.Items?.Count ?? 0}");

        foreach (var item in exploration.Layout.Items)
        {
            // Every layout item needs a title with a translation table. A missing one makes this
            // line throw.
            var sheetName = item.Title.TranslationTable.Name;
            Logger.Debug("AnalyzeExploration: processing sheet=" + sheetName);
            var usheet = new WorksheetElement
            {
                 Name = sheetName
                ,InternalIdentifiant = document.InternalIdentifiant +"."+ sheetName
            };

            // Widgets nested at any depth inside containers belong to this sheet.
            foreach (var widget in GetWidgets(item.Items))
            {
                var internalModel = widget.Features?.ModelsInternal;
                if (internalModel?.Data == null)
                {
                    Logger.Debug("AnalyzeExploration: widget has no model data, skipping");
                    continue;
                }

                foreach (var view in internalModel.Data.DataViews)
                {
                    foreach (var dataItem in view.DataItems)
                    {
                        if (!string.IsNullOrWhiteSpace(dataItem.ItemId))
                        {
                            Logger.Debug("AnalyzeExploration: processing dataItem.ItemId=" + dataItem.ItemId);
                            
                            string? objectName;
                            string? querySubjectName;
                            
                            // Example: ItemId "Orders.Amount" gives query subject "Orders" and
                            // object "Amount". With more dots, only the first two parts are used.
                            var dataItemParts = dataItem.ItemId.Split('.');
                            if (dataItemParts.Length > 1)
                            {
                                querySubjectName = dataItemParts[0];
                                objectName = dataItemParts[1];
                            }
                            else
                            {
                                querySubjectName = string.Empty;
                                objectName = dataItemParts[0];
                            }
                            SemanticLayerObjectElement semanticObject = null;
                            if(String.IsNullOrEmpty(querySubjectName))
                            {
                                semanticObject = semanticLayer.SemanticLayerObjects.FirstOrDefault(so => so.Uid == (objectName??""));
                            }
                            else
                            {
                                // Unlike AnalyzeReport, this matches the dataset Uid exactly, and
                                // the object Uid must be "<query subject>.<object>".
                                var semanticQuerySubject = semanticLayer.Dataset.FirstOrDefault(qs => qs.Uid == querySubjectName);
                                semanticObject = semanticQuerySubject?.SemanticLayerObjects.FirstOrDefault(so => so.Uid == querySubjectName + "." + objectName);
                            }
                            
                            // A sheet links each object only once, however many widgets use it.
                            if (semanticObject != null && !usheet.SemanticLayerObjects.Contains(semanticObject))
                            {
                                Logger.Debug("AnalyzeExploration: linking semanticObject=" + semanticObject.Uid + " to sheet=" + sheetName);
                                usheet.AddElement(semanticObject);
                            }
                        }
                    }
                }
            }

            document.AddElement(usheet);
        }
        Logger.Debug("AnalyzeExploration: done, document=" + ((CartographyElementBase)document)?.Name);
    }

    /// <summary>
    /// Lazily flattens a layout tree. It yields items of type "widget" and descends only into
    /// non-widget items that have children, so it never looks at a widget's own children.
    /// </summary>
    private static IEnumerable<CognosLayoutItemJson> GetWidgets(IEnumerable<CognosLayoutItemJson> items)
    {
        foreach (var item in items)
        {
            if (item.Type == "widget")
                yield return item;

            else if (item.Items?.Count > 0)
            {
                foreach (var w in GetWidgets(item.Items))
                    yield return w;
            }
        }
    }

    /// <summary>
    /// Parses a search path into its data source, database and schema parts, then resolves those
    /// parts through GetSchema.
    /// </summary>
    private SchemaElement GetSchemaInSearchPath(string? searchPath, Dictionary<string, DatabaseElement> dataSources)
    {
        var result = CognosExpressionParser.SearchPathParse(searchPath);
        return GetSchema(result, dataSources);
    }
    /// <summary>
    /// Returns the data source's schema with a matching name. Otherwise it returns a new schema
    /// that is not added to any database's schema list, so each such call yields a separate schema
    /// object.
    /// </summary>
    private SchemaElement GetSchema(CognosSourceResult cognosSearchPathResult, Dictionary<string, DatabaseElement> dataSources)
    {
        Logger.Debug($"GetSchema: dataSourceName={cognosSearchPathResult.DataSourceName}, databaseName={cognosSearchPathResult.DatabaseName}, schemaName={cognosSearchPathResult.Name}");
        //INFO: cast on la datasource exist, sinon, on créé la datasource sans les informations mais avec les spec
        if (string.IsNullOrWhiteSpace(cognosSearchPathResult.DataSourceName)
            || !dataSources.TryGetValue(cognosSearchPathResult.DataSourceName, out var unDs)
        )
        {
            // The fallback database is not stored in the dictionary, so each unresolved lookup
            // creates another one.
            Logger.Debug("GetSchema: dataSource not found in dictionary, creating new DatabaseElement name=" + cognosSearchPathResult.DatabaseName);
            unDs = new DatabaseElement { Name = cognosSearchPathResult.DatabaseName, Technology = "Sql Server" };
        }

        // Schema names are compared exactly, so case must match. A database with a null schema
        // list always falls through to a new schema.
        var solutionSchema = unDs.Schemata?.FirstOrDefault(n => n.Name == cognosSearchPathResult.Name);

        //La solution schema n'existe pas on la créé
        if(solutionSchema == null)
        {
            return new SchemaElement
            {
                Name = cognosSearchPathResult.Name,
                Database = unDs
            };
        }
        else
        {
            Logger.Debug("GetSchema: existing schema found=" + solutionSchema.Name);
            return solutionSchema;
        }
    }

    /// <summary>
    /// Builds a file element from a search path. The parsed data source name becomes the path, and
    /// the internal identifier joins path and name with a dot.
    /// </summary>
    private FileElement GetFile(string? searchPath)
    {
        Logger.Debug("GetFile: searchPath=" + searchPath);
        var result = CognosExpressionParser.SearchPathParse(searchPath);

        Logger.Debug($"GetFile: resolved file name={result.Name}, path={result.DataSourceName}");
        return new FileElement
        {
            Name = result.Name,
            Path = result.DataSourceName,
            Uid = result.Name,
            InternalIdentifiant = result.DataSourceName + "." + result.Name
        };
    }
    #endregion
}
