/*
 * Resolves the source-to-target lineage of a single mapped field in a Stambia mapping and records
 * it as transformation elements. One of the two Init overloads must run first. It resolves the
 * target into either a database column or a file column, and gathers source columns, tables and
 * files into lists held on the instance. ImportInMeta then turns that state into a
 * TransformationElement and links it to sources and targets. Elements are shared by id through
 * _dicTransfoOfIde, so fields fed by the same id reuse one element. Expression sources go through
 * FindRealColumn, which walks query aliases recursively and builds intermediate query and field
 * transformations. The second namespace holds two XML-serialization classes for schema attributes
 * and configurations.
 */
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Connectivity.Models.Cartography.Elements.ETL;
using CalreVik.Connectivity.Stambia.Elements.MapSubElements;
using CalreVik.Connectivity.Stambia.Elements.SchemaSubElements;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;



namespace CalreVik.Connectivity.Stambia.Elements
{

    /// <summary>
    /// Holds the resolved endpoints of one field-level transformation between Init and
    /// ImportInMeta. A target is either a table column (_columnTarget, _tableTarget) or a file
    /// column (_columnFicheTarget, _ficheTarget), and sources are split the same way into database
    /// lists and file lists.
    /// </summary>
    public class Transformation : StambiaBase
    {


        /// <summary>
        /// Both targets start as empty strings so the IsNullOrEmpty checks in ImportInMeta skip
        /// whichever target kind Init did not set.
        /// </summary>
        string _tableTarget = "";
        string _ficheTarget = "";
        /// <summary>
        /// Set at the very start of either Init overload. _id is the key used in _dicTransfoOfIde
        /// when ImportInMeta creates or reuses the element.
        /// </summary>
        string _name;
        string _id;
        /// <summary>
        /// Table names are derived by cutting the last dot segment from a source column key, for
        /// example "SALES.ORDERS.ID" becomes "SALES.ORDERS". Duplicates are not removed.
        /// </summary>
        List<string> _tableSource = new List<string>();
        List<string> _ficheSource = new List<string>();

        /// <summary>
        /// Filled by FindRealColumn when a query field's Ref has no real name in the schema. The
        /// entries are only reported as warnings in ImportInMeta.
        /// </summary>
        List<AliasNotFound> _listOfAliasInError = new List<AliasNotFound>();

        public List<string> TransformationInRefMaToDelete { get; set; }

        string _columnFicheTarget = "";       
        ColumnsInBase _columnTarget;
        /// <summary>
        /// Database source columns. ImportInMeta links these first, and when this list has entries
        /// _tableSource is not linked at all.
        /// </summary>
        List<ColumnsInBase> _columnSource = new List<ColumnsInBase>();
        List<string> _columnFicheSource = new List<string>();
        /// <summary>
        /// Field-level transformations of queries, built by FindRealColumn. ImportInMeta attaches
        /// each of them as a source element of the resulting transformation.
        /// </summary>
        List<TransformationElement> _transformationSource = new List<TransformationElement>();



        /// <summary>
        /// Holds the mapping text or the field expression. It is copied into ExpressionColumn only
        /// when ImportInMeta creates a new element, not when it reuses one.
        /// </summary>
        string _formuleValue;


        /// <summary>
        /// Handles the target-node overload. The name is the map name plus the node name, and the
        /// target schema comes from the file id and uid in targetNode.Ref. If no schema is found,
        /// only _name and _id are set and the method returns. Each SrcRef is matched to a SrcField
        /// of map.Source by Id. Refs that match no field, or whose schema cannot be found, are
        /// skipped silently.
        /// </summary>
        public void Init(MapAbstract map, TargetMap target, MapSubElements.TrgField targetNode, string pathMappingFile)
        {
            try
            {
                _name = map.Name + " " + targetNode.Name;
                _id = targetNode.Id;
                string idParent = StambiaXmlHelper.GetIdFile(targetNode.Ref);
                Schema schemaTarget = GetSchema(idParent, StambiaXmlHelper.GetUid(targetNode.Ref));

                if (schemaTarget == null)
                {
                    // Returns early, so no target or source state is set and ImportInMeta would
                    // link nothing for this instance.
                    Logger.Info("Unable to find schema file or server " + idParent + " ");
                    return;
                }
                //En vérfier si c'est un fichier ou une table                    
                string uidTableTarget = StambiaXmlHelper.GetNameFile(target.Ref);
                string realNameSchema;

                // The real name from the schema and CONFIG serves as the file key in the file
                // branch and as the table prefix in the table branch.
                string tmpTableTarget = schemaTarget?.GetRealName(uidTableTarget, CONFIG);
                realNameSchema = tmpTableTarget;
                if (schemaTarget != null && schemaTarget.IsFile(uidTableTarget))
                {
                    // AddFileInMeta is called only when the target uid is not yet a key of
                    // _dicOfFic.
                    if (!_dicOfFic.ContainsKey(uidTableTarget))
                    {
                        schemaTarget.AddFileInMeta(uidTableTarget);
                    }
                    // Item1 of the tuple is the record node inside the file. Its name becomes the
                    // middle segment, for example "CUST_FILE" + "Record" + "Id" gives
                    // "CUST_FILE.Record.Id" before ReplaceParam.
                    Node nodeTable = schemaTarget.GetNodeByUidInfFile(uidTableTarget).Item1;
                    _ficheTarget = ReplaceParam(realNameSchema);
                    _columnFicheTarget = realNameSchema + "." + nodeTable.Name + "." + targetNode.Name;
                    _columnFicheTarget = ReplaceParam(_columnFicheTarget);
                }
                else
                {
                    // Table branch: the column key is the real table name plus the node name, for
                    // example "DB.ORDERS" and "AMOUNT" give "DB.ORDERS.AMOUNT".
                    _tableTarget = ReplaceParam(tmpTableTarget);
                    string columnTarget = tmpTableTarget + "." + targetNode.Name;
                    columnTarget = ReplaceParam(columnTarget);
                    _columnTarget = new ColumnsInBase(columnTarget, schemaTarget.Technology, schemaTarget.ServerName);
                }

                // An empty Mapping leaves _formuleValue null, so the element gets no expression.
                if (!string.IsNullOrEmpty(targetNode.Mapping))
                {
                    _formuleValue = targetNode.Mapping;
                }

                foreach (MapSubElements.SrcRef srcRef in targetNode.SrcRefs)
                {
                    // Returns null when no source field has this Id, and such refs are ignored.
                    SrcField srcNode = map.Source.SrcField.Where(sf => sf.Id == srcRef.Value).FirstOrDefault();
                    if (srcNode != null)
                    {
                        // Provisional key only. It is overwritten from the real schema name once
                        // the source schema is found, and is unused otherwise.
                        string key = map.Source.Name + "." + srcNode.Name;
                        string idFile = StambiaXmlHelper.GetIdFile(srcNode.Ref);
                        string idColumn = StambiaXmlHelper.GetUid(srcNode.Ref);
                        // The schemaTarget variable is reused for each source field's schema. The
                        // target has already been resolved above, so overwriting it does not
                        // affect the target fields.
                        schemaTarget = GetSchema(idFile, idColumn);

                        if (schemaTarget != null)
                        {
                            // The table uid comes from map.Source.Ref, so every source field of
                            // this map resolves to the same table or file.
                            uidTableTarget = StambiaXmlHelper.GetNameFile(map.Source.Ref);

                            tmpTableTarget = schemaTarget.GetRealName(uidTableTarget, CONFIG);
                            realNameSchema = tmpTableTarget;

                            key = realNameSchema + "." + srcNode.Name;
                            key = ReplaceParam(key);
                            if (schemaTarget.IsFile(uidTableTarget))
                            {
                                if (!_dicOfFic.ContainsKey(uidTableTarget))
                                {
                                    schemaTarget.AddFileInMeta(uidTableTarget);

                                }

                                // One file name is added per source field, so a file feeding
                                // several fields appears several times.
                                _ficheSource.Add(
                                    ReplaceParam(realNameSchema)
                                    );
                                
                                _columnFicheSource.Add(key);
                            }
                            else
                            {

                                _columnSource.Add(new ColumnsInBase(key, schemaTarget.Technology, schemaTarget.ServerName));

                                // Strips the column part, for example "SCH.T.COL" becomes "SCH.T".
                                _tableSource.Add(key.Substring(0, key.LastIndexOf(".")));
                            }

                        }
                    }
                }

              

            }
            catch (System.Exception e)
            {
                // Errors are logged with the mapping path and not rethrown. Any fields already
                // assigned stay set and are used by ImportInMeta.
                Logger.Warn(" initWithMapNode " + pathMappingFile + " " + e.Message);
            }
        }

        /// <summary>
        /// Handles the datastore-field overload. The schema is found from the file id in field.Ref
        /// and the table uid in datastore.Ref. The code then branches into InitForFile or
        /// InitForTable depending on whether the schema treats that uid as a file. The field
        /// expression is processed only after a schema has been found, because a missing schema
        /// returns first.
        /// </summary>
        public void Init(MapAbstract map, Datastore datastore, Field field, string pathMappingFile)
        {
            try
            {
                Logger.Trace($"Init Transformation {pathMappingFile} {datastore.Alias}.{field.Name}");
                _name = datastore.Alias + " " + field.Name;
                Logger.Trace($"_name set to: {_name}");
                _id = field.Id;
                Logger.Trace($"_id set to: {_id}");

                string idFileParent = StambiaXmlHelper.GetIdFile(field.Ref);
                Logger.Trace($"idFileParent from field.Ref: {idFileParent}");

                string idColomn = StambiaXmlHelper.GetUid(field.Ref);
                Logger.Trace($"idColomn from field.Ref: {idColomn}");

                string uidTableTarget = StambiaXmlHelper.GetUid(datastore.Ref);
                Logger.Trace($"uidTableTarget from datastore.Ref: {uidTableTarget}");

                Schema schema = GetSchema(idFileParent, uidTableTarget);
                if (schema != null)
                {
                    // Unlike the other overload, this path uses schema.Name directly instead of
                    // GetRealName with CONFIG.
                    string realNameSchema = schema.Name;
                    Logger.Trace($"Found schema {idFileParent} {realNameSchema} ");

                    if (schema != null && schema.IsFile(uidTableTarget))
                    {
                        Logger.Trace($"Schema is a file {uidTableTarget} ");
                        InitForFile(field, schema, realNameSchema, uidTableTarget);
                    }
                    else
                    {
                        Logger.Trace($"Schema is a table {uidTableTarget} ");
                        InitForTable(field, idColomn, schema, realNameSchema, uidTableTarget);
                    }
                }
                else
                {
                    Logger.Info("Unable to find schema file or server " + idFileParent + " ");
                    return;
                }

                // The null-conditional chain means a field without an Expression or SubExpression
                // simply gets no source lineage.
                if (!string.IsNullOrEmpty(field.Expression?.SubExpression?.Value))
                {
                    Logger.Trace($"Initialization for expression {field.Expression.SubExpression.Value} ");
                    InitForExpression(map, field, pathMappingFile);
                }
            }
            catch (Exception e)
            {
                Logger.Warn(e, " Init " + pathMappingFile + " " + e.Message);
            }
        }

        /// <summary>
        /// Stores the expression, extracts its "alias.column" references, and resolves each one
        /// through FindRealColumn into file or database sources. It then resolves the alias part
        /// through FindRealTable so that whole source files are recorded as well.
        /// </summary>
        private void InitForExpression(MapAbstract map, Field field, string pathMappingFile)
        {
            _formuleValue = field.Expression?.SubExpression?.Value;
            Logger.Trace($"_formuleValue set to: {_formuleValue}");

            List<string> allColumns = StambiaXmlHelper.ExtractColumnsFromExpression(_formuleValue);
            Logger.Trace($"Extracted columns from expression: {string.Join(", ", allColumns)}");

            foreach (string column in allColumns)
            {
                // Reset for each column because FindRealColumn assigns fromFile only on paths
                // where it finds a schema. Without the reset, a previous column's value would
                // carry over.
                bool fromFile = false;
                Logger.Trace($"Processing column: {column}");
                List<ColumnsInBase> tmpLstCol = FindRealColumn(column, map, pathMappingFile, ref fromFile);
                Logger.Trace($"fromFile: {fromFile}, tmpLstCol: {string.Join(", ", tmpLstCol.Select(c => c.FullName))}");

                if (fromFile)
                {
                    // File columns keep only their FullName strings. Technology and server are not
                    // needed for the file links.
                    _columnFicheSource.AddRange(tmpLstCol.Select(col => col.FullName));
                    Logger.Trace($"_columnFicheSource updated: {string.Join(", ", _columnFicheSource)}");
                }
                else
                {
                    foreach (ColumnsInBase c in tmpLstCol)
                    {
                        _columnSource.Add(c);
                        Logger.Trace($"Added to _columnSource: {c.FullName}");

                        // Every database column also records its table, the FullName without the
                        // last segment.
                        _tableSource.Add(c.FullName.Substring(0, c.FullName.LastIndexOf(".")));
                        Logger.Trace($"Added to _tableSource: {c.FullName.Substring(0, c.FullName.LastIndexOf("."))}");
                    }
                }



                //Mise en place du lien avec les tables
                //Ajout des tables source

                //on recupère le nom la table
                string tblName = string.Empty;
                // A reference without a dot leaves tblName empty, and FindRealTable is then asked
                // about an empty alias.
                if (column.Contains("."))
                {
                    tblName = column.Split('.')[0];
                }
                Logger.Trace($"tblName: {tblName}");

                // Reset again so the file or table decision comes only from FindRealTable.
                fromFile = false;
                List<string> tmpLstTble = FindRealTable(tblName, map, pathMappingFile, ref fromFile);
                Logger.Trace($"fromFile after FindRealTable: {fromFile}, tmpLstTble: {string.Join(", ", tmpLstTble)}");

                // Only file results are kept here. Database tables are already recorded from the
                // columns in the loop above.
                if (fromFile)
                {
                    _ficheSource.AddRange(tmpLstTble);
                    Logger.Trace($"_ficheSource updated: {string.Join(", ", _ficheSource)}");
                }
            }
        }

        /// <summary>
        /// Looks up the table node by uid and builds the target column "schema.table.field". If the
        /// column carries the SCD attribute, it adds an SCD provider. A missing table node logs and
        /// returns, leaving _columnTarget null so ImportInMeta falls back to _tableTarget, which is
        /// also unset on that path. Exceptions are logged and not rethrown.
        /// </summary>
        private void InitForTable(Field field, string idColomn, Schema schema, string realNameSchema, string uidTableTarget)
        {
            try
            {
                if (schema.GetNodeByUidInSchema(uidTableTarget) == null)
                {
                    Logger.Trace($"Table {uidTableTarget} not found in schema {schema.Name} ");
                    return;
                }
                _tableTarget = schema.GetNodeByUidInSchema(uidTableTarget).Name;
                Logger.Trace($"Actual table name is {_tableTarget} ");

                string columnTarget = $"{realNameSchema}.{_tableTarget}.{field.Name}";
                Logger.Trace($"Actual column name is {columnTarget} ");
                columnTarget = ReplaceParam(columnTarget);
                Logger.Trace($"columnTarget after ReplaceParam: {columnTarget}");

                // The provider comes from the "com.stambia.rdbms.column.scd" attribute of the
                // column node found by idColomn.
                var columnProvider = StambiaXmlHelper.GetAttributeValue(schema.GetColumnsNodeByUidInSchema(idColomn)?.Attributes, "com.stambia.rdbms.column.scd");
                Logger.Trace($"columnProvider: {columnProvider}");

                if (!string.IsNullOrEmpty(columnProvider))
                {
                    Logger.Trace($"Column is a SCD {columnProvider} ");
                    // An attribute value X becomes "scd:X". When the attribute is absent, the
                    // provider stays null or empty.
                    columnProvider = "scd:" + columnProvider;
                }
                Logger.Trace($"Creating column in base {columnTarget} ");
                // Uses the four-argument ColumnsInBase constructor because only table targets
                // carry a provider.
                _columnTarget = new ColumnsInBase(columnTarget, schema.Technology, columnProvider, schema.ServerName);
                Logger.Trace($"_columnTarget.FullName: {_columnTarget?.FullName}, _columnTarget.ServerName: {_columnTarget?.ServerName}");
            }
            catch (Exception e)
            {
                Logger.Warn(e, " InitForTable ");
            }
        }

        /// <summary>
        /// Sets the file target and the file column target "schema.record.field". There is no local
        /// try/catch, so failures here are caught and logged by the calling Init.
        /// </summary>
        private void InitForFile(Field field, Schema schema, string realNameSchema, string uidTableTarget)
        {
            Logger.Trace("Initialization for files");
            // Same guard as in the other overload: AddFileInMeta runs only when the uid is not a
            // key of _dicOfFic.
            if (!_dicOfFic.ContainsKey(uidTableTarget))
            {
                schema.AddFileInMeta(uidTableTarget);
                Logger.Trace($"Added file in meta {uidTableTarget} ");
            }

            Node nodeTable = schema.GetNodeByUidInfFile(uidTableTarget).Item1;
            Logger.Trace($"nodeTable.Name: {nodeTable.Name}");

            _ficheTarget = ReplaceParam(realNameSchema);
            Logger.Trace($"_ficheTarget set to: {_ficheTarget}");

            // For example, "CUST_FILE", "Record" and "Id" give "CUST_FILE.Record.Id", which
            // ReplaceParam then rewrites.
            _columnFicheTarget = $"{realNameSchema}.{nodeTable.Name}.{field.Name}";
            Logger.Trace($"_columnFicheTarget before ReplaceParam: {_columnFicheTarget}");

            _columnFicheTarget = ReplaceParam(_columnFicheTarget);
            Logger.Trace($"_columnFicheTarget after ReplaceParam: {_columnFicheTarget}");
        }


        //importIn meta
        public TransformationElement ImportInMeta(EtlElementBase etlElement, Field field = null)
        {
            // If _dicTransfoOfIde already holds an element for _id, that shared element is reused.
            // Name, Uid, expression and InternalIdentifiant are then left as the first caller set
            // them. A new element gets an InternalIdentifiant of the parent identifier plus "."
            // plus _name.
            TransformationElement transformationElement = new TransformationElement();


            if (_dicTransfoOfIde.ContainsKey(_id))
            {
                transformationElement = _dicTransfoOfIde[_id];
            }
            else
            {
                transformationElement.Name = _name;
                transformationElement.Uid = _id;
                transformationElement.ExpressionColumn = _formuleValue;
                transformationElement.InternalIdentifiant = etlElement.InternalIdentifiant + "." + _name;
                _dicTransfoOfIde.Add(_id, transformationElement);
            }

            // Set before any LinkWith* call. FindRealColumn saves and restores this same field
            // around its own links.
            _currentEtlElementBase = transformationElement;
            // Source columns take precedence: tables are linked only when no column was collected.
            // A flag of true marks sources and false marks targets.
            if (_columnSource.Any())
            {
                foreach (ColumnsInBase etl in _columnSource)
                {
                    LinkWithCol(etl, true);
                }
            }
            else if (_tableSource.Any())
            {
                foreach (string etl in _tableSource)
                {
                    LinkWithTbl(etl, true);
                }
            }

            // A column target wins over a table target, and at most one of them is linked.
            if (_columnTarget != null)
            {
                LinkWithCol(_columnTarget, false);
            }
            else if (!string.IsNullOrEmpty(_tableTarget))
            {
                LinkWithTbl(_tableTarget, false);
            }

            // File columns take precedence over whole files. When neither list has entries, the
            // else loop simply runs zero times.
            if (_columnFicheSource.Any())
            {
                foreach (string etl in _columnFicheSource)
                {
                    LinkWithColFic(etl, true);
                }
            }
            else
            {
                foreach (string etl in _ficheSource)
                {
                    LinkWithFic(etl, true);
                }
            }

            if (!string.IsNullOrEmpty(_columnFicheTarget))
            {
                LinkWithColFic(_columnFicheTarget, false);
            }
            else if (!string.IsNullOrEmpty(_ficheTarget))
            {
                LinkWithFic(_ficheTarget, false);
            }

            // Adds the query-field transformations gathered by FindRealColumn as upstream sources
            // of this element.
            if (_transformationSource.Any())
            {
                foreach (TransformationElement t in _transformationSource)
                {
                    transformationElement.AddSourceElement(t);
                }
            }

            // _listOfAliasInError is never cleared here, so calling ImportInMeta again repeats the
            // same warnings.
            foreach (AliasNotFound alias in _listOfAliasInError)
            {
                string erreur = "L'alias " + alias.AliasName + " pour le mapping " + alias.PathName + " n'a pas été trouvé";
                Logger.Warn(erreur);
            }

            // The element is attached as a target of etlElement even when it was reused from the
            // dictionary.
            etlElement.AddTargetElement(transformationElement);

            Logger.Trace("Fin ImportIn meta " + etlElement.Name);
            return transformationElement;
        }

        /// <summary>
        /// Resolves a table alias to names in a one-element list. An alias that matches a query
        /// (case-insensitive), the map target, or a datastore returns the input name unchanged. The
        /// datastoreRef block instead derives a real name through GetRealName and ReplaceParam, and
        /// sets fromFile from IsDirectory. When nothing matches, the list is empty and fromFile is
        /// left unchanged.
        /// </summary>
        private List<string> FindRealTable(string table, MapAbstract map, string pathMappingFile, ref bool fromFile)
        {
            string tblOrAlias = table;
            List<string> lstTbl = new List<string>();
            Schema schemaForColumn = null;
            bool tblInMapFound = false;
            string datastoreRef = string.Empty;
            //Une query peut avoir pour alias le meme nom que la table
            //dans ce cas la fichier est suffixé par _1 a 5 alors il faut recupérer la query qui fournit les données telles quelles
            //on retourne la table de stagging référencé par la première query
            List<Query> queriesWithSameAlias = map.Query?.Where(q => q.Alias.Equals(tblOrAlias, StringComparison.OrdinalIgnoreCase)).ToList() ?? new List<Query>();
            // The first matching query's staging area supplies the schema, as the comments above
            // describe.
            if (map.Query != null && queriesWithSameAlias != null && queriesWithSameAlias.Any())
            {

                string idForSchemaForColumn = StambiaXmlHelper.GetIdFile(queriesWithSameAlias[0].StagingArea);
                string uidForTableSource = StambiaXmlHelper.GetUid(queriesWithSameAlias[0].StagingArea);
                schemaForColumn = GetSchema(idForSchemaForColumn, uidForTableSource);
                tblInMapFound = true;
            }
            else//pas entité de sortie susceptible
            {

                if (map.Target != null)
                {
                    // Matches the alias exactly or against the upper-cased input, so "tgt" matches
                    // a target alias "TGT" but not "Tgt".
                    if (map.Target.Alias.Equals(tblOrAlias) || map.Target.Alias.Equals(tblOrAlias.ToUpper()))
                    {
                        datastoreRef = map.Target.Ref;
                        string idForSchemaForColumn = StambiaXmlHelper.GetIdFile(map.Target.Ref);
                        string uidForTableSource = StambiaXmlHelper.GetUid(map.Target.Ref);
                        schemaForColumn = GetSchema(idForSchemaForColumn, uidForTableSource);
                        tblInMapFound = true;
                    }
                }
                // Datastore aliases are compared with plain ordinal equality, which is
                // case-sensitive.
                if (map.Datastores != null && map.Datastores.Any(d => d.Alias == tblOrAlias))
                {
                    //Trouvé ce n'est pas une entité de sortie
                    tblInMapFound = true;
                }
            }

            // Any alias found inside the map returns the input name as is and skips the real-name
            // resolution below.
            if (tblInMapFound)
            {
                lstTbl.Add(table);
                return lstTbl;
            }

            if (!string.IsNullOrEmpty(datastoreRef))
            {
                string keyFile = string.Empty;
                string realNameForFile = StambiaXmlHelper.GetNameFile(datastoreRef);
                // GetRealName may return empty, in which case the alias itself is used as the key.
                keyFile = schemaForColumn.GetRealName(realNameForFile, CONFIG);
                if (string.IsNullOrEmpty(keyFile))
                {
                    keyFile = table;
                }
                //Pas la table mais seulement le schema car on est dans le cas d'un alias en entree
                if (schemaForColumn.IsDirectory())
                {
                    // Keyed by the file name here, while FindRealColumn checks by the staging-area
                    // uid.
                    if (!_dicOfFic.ContainsKey(realNameForFile))
                    {
                        schemaForColumn.AddFileInMeta(realNameForFile);
                    }
                    keyFile = ReplaceParam(keyFile);
                    fromFile = true;
                }
                else
                {
                    keyFile = ReplaceParam(keyFile);
                    fromFile = false;
                }
                lstTbl.Add(keyFile);
            }

            return lstTbl;
        }


        /// <summary>
        /// Splits "alias.column" and resolves the alias in this order: query alias
        /// (case-insensitive), map target, then datastore. Target and datastore hits return one
        /// ColumnsInBase named "schema.realName.column". Query hits instead recurse through the
        /// query field's expression, link the found columns to a field transformation, and return
        /// an empty list, so their lineage travels through _transformationSource. Unknown aliases
        /// return an empty list.
        /// </summary>
        private List<ColumnsInBase> FindRealColumn(string column, MapAbstract map, string pathMappingFile, ref bool fromFile)
        {
            // For example, "O.AMOUNT" gives col "AMOUNT" and tblOrAlias "O". With three segments,
            // only the first two are read.
            string col = column.Split('.')[1];
            //on recupère le nom le nom de la colonne
            string tblOrAlias = column.Split('.')[0];
            List<ColumnsInBase> lstCol = new List<ColumnsInBase>();
            string datastoreRef = string.Empty;
            Schema schemaForColumn = null;
            bool datastoreFind = false;
            string uidForDataStore = string.Empty;
            Datastore dataStore = null;
            // A map without queries gives an empty list here.
            List<Query> queriesWithSameAlias = map.Query?.Where(q => q.Alias.Equals(tblOrAlias, StringComparison.OrdinalIgnoreCase)).ToList() ?? new List<Query>();
            // Query aliases are checked first, so a query that shares a table's alias hides that
            // table.
            if (map.Query != null && queriesWithSameAlias != null && queriesWithSameAlias.Any())
            {
                //Une query peut avoir pour alias le meme nom que la table
                //dans ce cas la fichier est suffixé par _1 a 5 alors il faut recupérer la query qui fournit les données telles quelles
                //on retourne la table de stagging référencé par la première query                
                uidForDataStore = queriesWithSameAlias[0].StagingArea;
            }
            else if (map.Target != null && map.Target.Alias.Equals(tblOrAlias, StringComparison.OrdinalIgnoreCase))
            {
                // This comparison is case-insensitive, unlike the target check in FindRealTable.
                uidForDataStore = map.Target.Ref;
                datastoreFind = true;
            }
            else if (map.Datastores != null)
            {
                // Takes the first datastore whose alias is exactly equal.
                dataStore = map.Datastores.FirstOrDefault(d => d.Alias == tblOrAlias);
                if (dataStore != null)
                {
                    //Trouvé ce n'est pas une entité de sortie
                    uidForDataStore = dataStore.Ref;
                    datastoreFind = true;
                }
            }

            //recherche le schéma correspondant et le vrai nom de la fiche ou table auquel il fait référence
            if (!string.IsNullOrEmpty(uidForDataStore))
            {
                // The ref supplies three parts: the file or table name, the schema file id, and
                // the uid used for the schema lookup.
                string realNameForFile = StambiaXmlHelper.GetNameFile(uidForDataStore);
                string idForSchemaForColumn = StambiaXmlHelper.GetIdFile(uidForDataStore);
                string uidOfStagingArea = StambiaXmlHelper.GetUid(uidForDataStore);
                schemaForColumn = GetSchema(idForSchemaForColumn, uidOfStagingArea);
                //Des fois un schéma est manquant dans le répertoire                    
                if (schemaForColumn == null)
                {
                    // Returns an empty list with fromFile unchanged, so the caller's reset value
                    // decides.
                    return lstCol;
                }
                // Only the alias prefix of the column string is replaced.
                column = realNameForFile + column.Substring(tblOrAlias.Length);
                // For example, "O.AMOUNT" with real name "ORDERS" becomes "ORDERS.AMOUNT", then
                // "SALES.ORDERS.AMOUNT" with schema "SALES".
                column = schemaForColumn.Name + "." + column; //On remet le nom du veritable schéma
                if (schemaForColumn.IsDirectory())
                {
                    // AddFileInMeta runs only when the staging-area uid is not yet a key of
                    // _dicOfFic.
                    if (!_dicOfFic.ContainsKey(uidOfStagingArea))
                    {
                        schemaForColumn.AddFileInMeta(uidOfStagingArea);
                    }
                    fromFile = true;
                }
                else
                {
                    fromFile = false;
                }
            }

            // Set only by the target and datastore branches. Query-alias hits fall through to the
            // query handling below.
            if (datastoreFind)
            {
                lstCol.Add(new ColumnsInBase(column,
                    schemaForColumn.Technology,
                    column = schemaForColumn.ServerName
                    ));
                return lstCol;
            }

            //Recherche du champ dans les queries
            List<Query> lstQuery = queriesWithSameAlias.Where(q => q.Fields.Any(f => f.Name.Equals(col, StringComparison.OrdinalIgnoreCase))).ToList();
            // Only queries that share the alias and declare a field named col (case-insensitive)
            // are considered.
            if (map.Query != null && lstQuery != null && lstQuery.Any())
            {
                Field field = null;
                Query query = null;
                // The loop overwrites field and query each time, so the last matching query is the
                // one used.
                foreach (Query q in lstQuery)
                {
                    field = q.Fields.Where(f => f.Name.Equals(col, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
                    query = q;
                }

                if (field == null || query == null)
                {
                    return lstCol;
                }

                //4 - On recherche la recherche de l'expression
                List<ColumnsInBase> lstColInExp = new List<ColumnsInBase>();
                // References to the same alias.column are skipped to avoid recursing into the
                // field itself. Each other reference recurses, and the shared fromFile ends up
                // reflecting the last recursive call.
                foreach (string c in StambiaXmlHelper.ExtractColumnsFromExpression(field.Expression.SubExpression.Value))
                {
                    if (c.Equals(tblOrAlias + "." + col, StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }
                    foreach (ColumnsInBase col2 in FindRealColumn(c, map, pathMappingFile, ref fromFile))
                    {
                        // Deduplicates by FullName so a column used twice in the expression is
                        // linked only once.
                        if (!lstColInExp.Any(c => c.FullName == col2.FullName))
                        {
                            ///uniquement si pas déjà trouvé
                            lstColInExp.Add(col2);
                        }
                    }
                }


                string key;
                // field.Ref names a real column. Its real name comes from the schema, and an empty
                // result is recorded as an alias in error and reported later by ImportInMeta.
                if (!string.IsNullOrEmpty(field.Ref))
                {
                    string columnName = StambiaXmlHelper.GetNameFile(field.Ref);
                    key = schemaForColumn.GetRealName(columnName, CONFIG);
                    if (string.IsNullOrEmpty(key))
                    {
                        _listOfAliasInError.Add(new AliasNotFound(tblOrAlias, datastoreRef));
                    }
                    else
                    {
                        if (schemaForColumn.IsFile(columnName))
                        {
                            if (!_dicOfFic.ContainsKey(columnName))
                            {
                                schemaForColumn.AddFileInMeta(columnName);
                            }
                            // File columns are keyed as "realName.fieldName" after ReplaceParam,
                            // and the file is registered once through the _dicOfFic guard.
                            key = key + "." + field.Name;
                            key = ReplaceParam(key);
                            fromFile = true;
                        }
                        else
                        {
                            // Database columns use the same "realName.fieldName" key. Only
                            // fromFile differs from the file branch.
                            key = key + "." + field.Name;
                            key = ReplaceParam(key);
                            fromFile = false;
                        }
                        lstColInExp.Add(new ColumnsInBase(key,
                        schemaForColumn.Technology,
                        schemaForColumn.ServerName));
                    }
                }


                // One element per query id is shared across all instances through
                // _dicTransfoOfIde. New ones are also appended to _transformationParentElement.
                TransformationElement transfoQuery = new TransformationElement();
                //la transformation de la query
                if (_dicTransfoOfIde.ContainsKey(query.Id))
                {
                    transfoQuery = _dicTransfoOfIde[query.Id];
                }
                else
                {
                    transfoQuery.Name = query.Alias ?? "";
                    transfoQuery.Uid = query.Id;
                    transfoQuery.InternalIdentifiant = (query.Id) ?? "";

                    _dicTransfoOfIde.Add(query.Id, transfoQuery);
                    _transformationParentElement.Add(transfoQuery);
                }

                //La transformation du champ de la query
                TransformationElement transfo = new TransformationElement();
                // One element per query field id, with InternalIdentifiant "queryId.fieldId" and
                // the field's expression as ExpressionColumn.
                if (_dicTransfoOfIde.ContainsKey(field.Id))
                {
                    transfo = _dicTransfoOfIde[field.Id];
                }
                else
                {
                    transfo.Name = query.Alias + "." + field.Name;
                    transfo.Uid = field.Id;
                    transfo.ExpressionColumn = field.Expression.SubExpression.Value;
                    transfo.InternalIdentifiant = query.Id + "." + field.Id;

                    _dicTransfoOfIde.Add(field.Id, transfo);
                }

                //Sauvegarde du current pour la suite
                EtlElementBase precedent = _currentEtlElementBase;

                //La transfo devient le parent des elemnts en questions
                _currentEtlElementBase = transfo;
                // These links attach to the field transformation because _currentEtlElementBase
                // was swapped just above. It is restored right after the loop.
                foreach (ColumnsInBase etl in lstColInExp)
                {
                    LinkWithCol(etl, true);
                }
                //reprise du current pour la suite
                _currentEtlElementBase = precedent;

                //Ajout de la transformation à la transformation de la query
                transfoQuery.AddElement(transfo);
                // Each call appends, so a field reached more than once is added to the query
                // element and to _transformationSource more than once.
                _transformationSource.Add(transfo);
            }

            // On the query path this list stays empty, so InitForExpression adds no direct column
            // for query aliases.
            return lstCol;
        }



    }

}

namespace CalreVik.Connectivity.Stambia.Elements.SchemaSubElements
{

    /// <summary>
    /// XmlSerializer maps the four XML attributes of an &lt;attribute&gt; element onto these public
    /// fields. InitForTable reads such attributes by name through
    /// StambiaXmlHelper.GetAttributeValue.
    /// </summary>
    [XmlRoot("attribute")]
    public class Attribute
    {
        [XmlAttribute("defType")]
        public string DefType;

        [XmlAttribute("id")]
        public string Id;

        [XmlAttribute("name")]
        public string Name;

        [XmlAttribute("value")]
        public string Value;
    }


    /// <summary>
    /// A named &lt;configuration&gt; element whose &lt;attribute&gt; children are collected into
    /// Attributes.
    /// </summary>
    [XmlRoot("configuration")]
    public class Configuration
    {
        /// <summary>
        /// XmlElement on a list means the &lt;attribute&gt; elements sit directly under
        /// &lt;configuration&gt;, with no wrapper element.
        /// </summary>
        [XmlElement("attribute")]
        public List<Attribute> Attributes { get; set; }

        [XmlAttribute("id")]
        public string Id;

        [XmlAttribute("name")]
        public string Name;
    }

}
