/*
 * Wraps one node of the Stambia metadata tree as a schema and resolves the names of the tables and
 * files under it. Analyse classifies the node by DefType (database schema, variable set, XSD or
 * file directory), fills in name, technology and path, and registers the instance in the shared
 * DicOfSchema keyed by node id. GetRealName maps a child uid to its physical name and caches it
 * per instance. AddFileInMeta turns file and record nodes into FileElement and ColumnElement
 * objects, which are kept in the shared _dicOfFic and _ColumnsInFile collections. The lookup
 * helpers search the node tree depth-first and report the matching node together with its parent.
 */
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using CalreVik.Connectivity.Models.Cartography.Elements.ETL;
using CalreVik.Connectivity.Stambia.Elements.SchemaSubElements;
using System;
using Attribute = CalreVik.Connectivity.Stambia.Elements.SchemaSubElements.Attribute;

namespace CalreVik.Connectivity.Stambia.Elements
{
    public class Schema : StambiaBase
    {
        /// <summary>
        /// Per-instance cache from table uid to resolved real name, filled by GetRealName once a
        /// matching node is found.
        /// </summary>
        private Dictionary<string, string> _dicOfRealTable { get; set; } = new Dictionary<string, string>();
        /// <summary>
        /// Set for XSD schemas; it makes IsFile return true for any uid.
        /// </summary>
        private bool _isXsdFile;

        public Schema(Node node)
        {
            Node = node;
        }

        public Node Node { get; private set; }

        public string Name { get; set; }
        public string Path { get; set; }
        public string Technology { get; set; }
        public string ServerName { get; set; }
        public bool ModeVariable { get; set; }

        public void Analyse(Server server)
        {
            if (Node.DefType == "com.stambia.rdbms.schema")
            {
                Technology = server.Technology;
                ServerName = server.Name;
                var nameParts = Node.Name.Split(".");
                if (nameParts.Length > 0)
                {
                    // For a node named 'X.SALES' whose server reports catalog 'DW', the name
                    // becomes 'DW.SALES'. Only the last dot-separated part of the node name is
                    // kept, and an empty catalog gives '.SALES'.
                    var dbName = server.GetRealDataBaseName(Node.Id, CONFIG);
                    Name = $"{dbName}.{nameParts[nameParts.Length - 1]}";
                }
            }
            else if (Node.DefType == "com.stambia.variable.set")//mode variable
            {
                ModeVariable = true;
            }
            else if (Node.DefType == "com.stambia.xml.xsd")
            {
                _isXsdFile = true;
            }
            else if (Node.DefType == "com.stambia.file.directory")
            {
                // The directory path comes from the node's own attribute or, when the node
                // references another connection, from the first child of that server's node. The
                // referenced server must already be in DicOfServer, otherwise Path stays unset, so
                // servers need analysing before directory schemas.
                if (string.IsNullOrWhiteSpace(Node.Ref))
                {
                    Path = StambiaXmlHelper.GetAttributeValue(Node.Attributes, "com.stambia.file.directory.path");
                }
                else//On cherche s'il par une connexion externe
                {
                    var refId = StambiaXmlHelper.GetIdFile(Node.Ref);
                    if (DicOfServer.ContainsKey(refId))
                    {
                        var refServer = DicOfServer[refId];
                        Path = StambiaXmlHelper.GetAttributeValue(refServer.Node.Nodes[0].Attributes, "com.stambia.file.directory.path");
                    }
                }
                Name = Node.Name;
            }

            // Registration happens for every DefType, including unrecognised ones; if an id is
            // already present, the earlier instance is kept.
            if (!DicOfSchema.ContainsKey(Node.Id))
            {
                DicOfSchema.Add(Node.Id, this);
                Logger.Trace($"schema added: {Name}");
            }
        }
        /// <summary>
        /// Resolves a table or file uid to its physical name. The first child of the schema node
        /// whose subtree contains the uid decides the result, which is then cached. Without a match
        /// the empty string is returned and nothing is cached, so later calls search again. An
        /// exception is logged and whatever was built so far is returned.
        /// </summary>
        public string GetRealName(string uidOfTable, List<string> config)
        {
            string resultFolderFileName = string.Empty;
            try
            {
                if (!_dicOfRealTable.ContainsKey(uidOfTable))
                {


                    foreach (var refelementOfSchema in Node.Nodes)
                    {
                        var itemNode = GetNodeInNodeByUidInFile(uidOfTable, refelementOfSchema);
                        if (itemNode.selectedNode == null)
                        {
                            continue;
                        }

                        var tableConfiguration = StambiaXmlHelper.GetConfiguration(itemNode.selectedNode, config);
                        if (ModeVariable)
                        {
                            // In variable mode the name is the value of the query attribute from
                            // the table configuration; with no configuration it is null.
                            resultFolderFileName = tableConfiguration?.Attributes.FirstOrDefault(a => a.DefType == "com.stambia.variable.variable.query").Value;
                        }
                        else
                        {
                            // Otherwise the prefix is the child node name plus a dot, replaced by
                            // the configured schema name when a configuration exists; with no
                            // configurations, child 'dbo' and table 'ORDERS' give 'dbo.ORDERS'.
                            resultFolderFileName = refelementOfSchema.Name + ".";
                            var schemaConfiguration = StambiaXmlHelper.GetConfiguration(refelementOfSchema, config);
                            if (schemaConfiguration != null)
                            {
                                resultFolderFileName = $"{StambiaXmlHelper.GetAttributeValue(schemaConfiguration.Attributes, "com.stambia.rdbms.schema.name")}.";
                            }

                            //on considére que c'est un fichier
                            if (itemNode.selectedNode.DefType == "com.stambia.file.file")
                            {
                                // File and record nodes drop the schema prefix and use their own
                                // node name.
                                resultFolderFileName = itemNode.selectedNode.Name;
                            }
                            else if (itemNode.selectedNode.DefType == "com.stambia.file.record")
                            {
                                resultFolderFileName = itemNode.selectedNode.Name;
                            }
                            else if (tableConfiguration != null)
                            {
                                var attributes = tableConfiguration.Attributes;
                                // For tables, a configured datastore name takes precedence over
                                // the node name.
                                resultFolderFileName += attributes.FirstOrDefault(a => a.DefType == "com.stambia.rdbms.datastore.name").Value;
                            }
                            else
                            {
                                resultFolderFileName += itemNode.selectedNode.Name;
                            }

                        }

                        _dicOfRealTable.Add(uidOfTable, resultFolderFileName);
                        break;
                    }
                }
                else
                {
                    resultFolderFileName = _dicOfRealTable[uidOfTable];
                }

            }
            catch (Exception ex)
            {
                Logger.Warn($"{ex.Message} {ex.StackTrace}");
            }
            return resultFolderFileName;
        }

        public bool IsFile(string uidOfFile)
        {
            var nodes = GetNodeByUidInfFile(uidOfFile);
            return (nodes.selectedNode != null && (nodes.selectedNode.DefType == "com.stambia.file.file" || nodes.selectedNode.DefType == "com.stambia.file.record")) || _isXsdFile;
        }

        public bool IsDirectory()
        {
            return Node.DefType == "com.stambia.file.directory";
        }

        /// <summary>
        /// The real name is computed, and cached by GetRealName, before the duplicate and not-found
        /// checks, so those early returns still leave the cache filled. For schema Path '/data',
        /// Name 'in', node 'orders' and real name 'orders.csv', the file path is
        /// '/data/in/orders/orders.csv' and its identifier appends '.orders.csv'.
        /// </summary>
        public void AddFileInMeta(string uidOfFile)
        {
            var nodeOfFile = GetNodeByUidInfFile(uidOfFile);
            var realName = ReplaceParam(GetRealName(uidOfFile, CONFIG));
            if (_dicOfFic.ContainsKey(uidOfFile))
            {
                return;
            }
            if (nodeOfFile.selectedNode == null)
            {
                return;
            }
            var path = $"{Path}/{Name}/{nodeOfFile.selectedNode.Name}/{realName}";
            if (nodeOfFile.selectedNode.DefType == "com.stambia.file.file")
            {
                var file = new FileElement
                {
                    Name = realName,
                    Uid = uidOfFile,
                    Path = path,
                    InternalIdentifiant = path + "." + realName,
                };
                // Both the type and physical name attributes are expected on the file node; if
                // either is absent, the .Value access throws.
                file.Type = nodeOfFile.selectedNode.Attributes.FirstOrDefault(a => a.DefType == "com.stambia.file.file.type").Value;
                file.PhysicalName = nodeOfFile.selectedNode.Attributes.FirstOrDefault(a => a.DefType == "com.stambia.file.file.physicalName").Value;
                _dicOfFic.Add(uidOfFile, file);
                AddColumnFilesOrColumn(file, nodeOfFile.selectedNode);
            }
            else if (nodeOfFile.selectedNode.DefType == "com.stambia.file.record")//ce sont surement des fichiers xml structure
            {
                // A record belongs to a file. Its parent file is registered first, which also
                // stores the record itself as a column under the key 'Schema.File.Record'. The
                // record's own children are then attached beneath that column.
                AddFileInMeta(nodeOfFile.parentNode.Id);
                var fullName = $"{Name}.{nodeOfFile.parentNode.Name}.{nodeOfFile.selectedNode.Name}";
                var ColumnsInFilefic = _ColumnsInFile.FirstOrDefault(c => c.Id == fullName);
                if (ColumnsInFilefic != null)
                {
                    AddColumnFilesOrColumn(ColumnsInFilefic.Column, nodeOfFile.selectedNode);
                }
            }


        }

        public Node GetNodeByUidInSchema(string uid)
        {
            return Node.GetChildNodeByUid(uid);
        }
        /// <summary>
        /// Searches only two levels down, the children of each direct child, and returns the first
        /// match or null.
        /// </summary>
        public Node GetColumnsNodeByUidInSchema(string uid)
        {
            Node foundNode = null;
            foreach (var node in Node.Nodes)
            {
                foundNode = node.Nodes.Find(n => n.Id == uid);
                if (foundNode != null)
                {
                    break;
                }
            }
            return foundNode;
        }

        /// <summary>
        /// Creates one column per child node and links it to the given file or parent column. Only
        /// 'com.stambia.file.field' children read type, size and position; other children get an
        /// empty type, size 0 and position 0. A failed type lookup leaves the type empty and a
        /// failed size lookup uses '0', while Position must parse as an integer.
        /// </summary>
        private void AddColumnFilesOrColumn(CartographyElementBase element, Node fileNode)
        {
            foreach (var refelementOfFile in fileNode.Nodes)
            {
                var name = refelementOfFile.Name;
                var size = "0";
                var pos = 0;
                var type = string.Empty;

                if (refelementOfFile.DefType == "com.stambia.file.field")//on ne s'intéresse pas au sous nodes
                {
                    try
                    {
                        type = StambiaXmlHelper.GetAttributeValue(refelementOfFile.Attributes, "com.stambia.file.field.type");
                    }
                    catch (Exception)
                    {
                    }

                    try
                    {
                        size = StambiaXmlHelper.GetAttributeValue(refelementOfFile.Attributes, "com.stambia.file.field.size");
                    }
                    catch (Exception)
                    {
                        size = "0";
                    }
                    
                    pos = int.Parse(refelementOfFile.Position);
                    
                }

                var column = new ColumnElement
                {
                    Uid = refelementOfFile.Id,
                    Name = name,
                    PositionNumber = pos,
                    DataType = new SqlDataType { TypeName = type, Size = int.Parse(size) },
                    InternalIdentifiant = element.InternalIdentifiant + "." + name
                };
                // Columns are indexed as 'schema.file.column'; the first column stored under a
                // name stays, and later ones with the same name are linked but not indexed.
                var fullName = $"{Name}.{fileNode.Name}.{name}";
                if (_ColumnsInFile.FirstOrDefault(c => c.Id == fullName) == null)
                {
                    _ColumnsInFile.Add(new ColumnsInFile(fullName, column));
                }
                // cas fichiers xml    

                if (element is FileElement file)
                {
                    column.File = file;
                }
                else if (element is ColumnElement columnElement)
                {
                    column.ColumnParent = columnElement;//Compnent Type in xml

                }
                    
                
            }
        }

        /// <summary>
        /// A direct child match is returned with a null parent; deeper matches come with their
        /// immediate parent. The first match in depth-first order wins, and (null, null) means not
        /// found.
        /// </summary>
        public (Node selectedNode, Node parentNode) GetNodeByUidInfFile(string uid)
        {
            foreach (var refelementOfSchema in Node.Nodes)
            {
                if (refelementOfSchema.Id == uid)
                {
                    return (refelementOfSchema, null);
                }
                if (refelementOfSchema.Nodes.Count != 0)
                {
                    var result = GetNodeInNodeByUidInFile(uid, refelementOfSchema);
                    if (result.selectedNode != null)
                    {
                        return result;
                    }
                }

            }
            return (null, null);
        }
        /// <summary>
        /// Returns (parent, parent) when parent itself has the uid and (null, parent) when nothing
        /// in its subtree matches, so callers test selectedNode rather than the whole tuple.
        /// </summary>
        private (Node selectedNode, Node parentNode) GetNodeInNodeByUidInFile(string uid, Node parent)
        {
            if (parent.Id == uid)
            {
                return (parent, parent);
            }
            foreach (var element in parent.Nodes)
            {
                if (element.Id == uid)
                {
                    return (element, parent);
                }
                if (element.Nodes.Count != 0)
                {
                    var result = GetNodeInNodeByUidInFile(uid, element);
                    if (result.selectedNode != null)
                    {
                        return result;
                    }
                }
            }
            return (null, parent);
        }
    }
}
