/*
 * Walks the Stambia workspace directory recursively. It turns .proc files into project elements
 * and parses .map files into StambiaBase.DicOfMapping. It also deserializes .md files into Node
 * trees and attaches schema nodes to their servers. Server nodes are ordered first so that a
 * schema's server is already registered when the schema is reached. A file that fails is logged as
 * a warning and skipped, and a missing root directory makes every scan produce nothing.
 */
using CalreVik.Connectivity.Stambia.Elements;
using CalreVik.Connectivity.Stambia.Elements.SchemaSubElements;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.Connectivity.Stambia
{
    public class StambiaPathProvider
    {
        private readonly ILogger _logger;
        public readonly string PathDirectory;

        public StambiaPathProvider(string pathDirectory, ILogger logger = null)
        {
            PathDirectory = pathDirectory;
            // Without a supplied logger the class logger is used, so _logger is never null.
            logger ??= NLog.LogManager.GetCurrentClassLogger();
            _logger = logger;
        }

        #region map

        public void SaveMapFile()
        {
            _logger.Debug("Save map file");
            MapAbstract map = null;

            System.IO.DirectoryInfo myDirStamb = new System.IO.DirectoryInfo(PathDirectory);

            if (myDirStamb.Exists)
            {
                // The try sits inside the loop, so one unreadable .map file does not stop the
                // others.
                foreach (System.IO.FileInfo myfile in myDirStamb.GetFiles("*.map", System.IO.SearchOption.AllDirectories))
                {
                    try
                    {
                        map = Map.GetMap(myfile.FullName);
                        map.Path = myfile.FullName;

                        // The first map loaded with a given Id is kept; later files with the same
                        // Id are ignored without a warning.
                        if (!StambiaBase.DicOfMapping.ContainsKey(map.Id))
                        {
                            StambiaBase.DicOfMapping.Add(map.Id, map);
                        }
                    }
                    catch (Exception ex)
                    {
                        _logger.Warn("Problem while analyzing the .map file " + myfile.FullName);
                        _logger.Warn(ex.ToString() + " " + ex.Message + " " + ex.StackTrace);
                    }
                }
            }
        }

        #endregion map

        #region SchemaFile

        public void SaveSchemaFile()
        {
            _logger.Debug("Save schema file");
            var myDirStamb = new System.IO.DirectoryInfo(PathDirectory);

            var dicOfNodeFiles = new List<Node>();
            if (myDirStamb.Exists)
            {
                foreach (System.IO.FileInfo myfile in myDirStamb.GetFiles("*.md", System.IO.SearchOption.AllDirectories))
                {
                    try
                    {
                        var serializer =
                            new System.Xml.Serialization.XmlSerializer(typeof(Node));
                        var fileSchemaExist = new System.IO.FileInfo(myfile.FullName);
                        if (fileSchemaExist.Exists)
                        {
                            Node file = null;
                            // Read with the platform default encoding and deserialized as a Node
                            // tree.
                            using (var myReader = new System.IO.StreamReader(myfile.FullName, System.Text.Encoding.Default))
                            {
                                file = (Node)serializer.Deserialize(myReader);//Chargement du fichier.xml
                            }

                            dicOfNodeFiles.Add(file);
                        }
                    }
                    catch (Exception ex)
                    {
                        _logger.Warn("Problem during deserialization of the .md file " + myfile.FullName);
                        _logger.Warn(ex.ToString() + " " + ex.Message + " " + ex.StackTrace);
                    }
                }

                // OrderBy on a bool puts false before true, so server and file-server nodes (key
                // false) come first. Being stable, it keeps the original file order within each
                // group.
                dicOfNodeFiles = dicOfNodeFiles.OrderBy(n => n.DefType != "com.stambia.rdbms.server" && n.DefType != DefTypeConsts.FileServer).ToList();
                AnalyzeFile(dicOfNodeFiles);
            }
        }

        /// <summary>
        /// dicOfServer is keyed by the server node's Id. Schema or directory files find their
        /// server through the fileId in their Ref, so a server must be registered before its
        /// schemas.
        /// </summary>
        private void AnalyzeFile(List<Node> dicOfNodeFiles)
        {
            // add server
            var dicOfServer = new Dictionary<string, Server>();

            foreach (var node in dicOfNodeFiles)
            {
                try
                {
                    // Nodes with no Ref or DefType, servers included, are skipped silently.
                    if (!string.IsNullOrEmpty(node.Ref) && !string.IsNullOrEmpty(node.DefType))
                    {
                        if (node.DefType == DefTypeConsts.RdbmsSchema || node.DefType == DefTypeConsts.RdbmsFileDirectory)
                        {
                            var schema = new Schema(node);
                            // GetIdFile returns an empty string when Ref has no "fileId=", so the
                            // lookup fails and a warning is logged.
                            string idFile = StambiaXmlHelper.GetIdFile(node.Ref);

                            if (dicOfServer.ContainsKey(idFile))
                            {
                                Server server = dicOfServer[idFile];
                                SetSchema(server, node);
                                continue;
                            }

                            _logger.Warn($"The server with id {idFile} for schema {node.Name} was not found");
                            continue;
                        }

                        if (node.DefType == DefTypeConsts.RdbmsServer || node.DefType == DefTypeConsts.FileServer)
                        {
                            var server = new Server(node);
                            server.Analyse();

                            // Schema and directory nodes nested directly inside a server file are
                            // attached to that server at once, without a fileId lookup.
                            foreach (var variableSchema in node.Nodes.Where(s =>
                                s.DefType == DefTypeConsts.RdbmsSchema || s.DefType == DefTypeConsts.RdbmsFileDirectory))
                            {
                                SetSchema(server, variableSchema);
                            }

                            // When two server files share an Id, the first one stays registered.
                            if (!dicOfServer.ContainsKey(node.Id))
                            {
                                dicOfServer.Add(node.Id, server);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    _logger.Warn("Problem during analysis of the .md file " + node.Name);
                    _logger.Warn(ex.ToString() + " " + ex.Message + " " + ex.StackTrace);
                }
            }
        }

        /// <summary>
        /// Each schema is rebuilt from its node and analysed in the context of its server.
        /// </summary>
        private void SetSchema(Server server, Node schemaNode)
        {
            var schema = new Schema(schemaNode);
            schema.Analyse(server);
        }

        #endregion SchemaFile
        #region Projet

        /// <summary>
        /// The directory is read lazily, only when the sequence is enumerated; the connector forces
        /// this with ToList.
        /// </summary>
        public IEnumerable<Models.Cartography.Elements.ETL.ProjectElement> GetProject()
        {
            _logger.Debug("Get Project form Path : " + PathDirectory);
            var myDirStamb = new System.IO.DirectoryInfo(PathDirectory);

            if (myDirStamb.Exists)
            {
                foreach (var myfile in myDirStamb.GetFiles("*.proc", System.IO.SearchOption.AllDirectories))
                {
                    // Paths containing "\indy.build\" are skipped; the match uses backslashes, so
                    // only Windows-style paths are filtered.
                    if (!myfile.FullName.Contains(@"\indy.build\"))
                    {
                        // DirectoryName is absolute, and Path.Combine drops earlier segments when
                        // a later one is rooted. So Uid is the file's full path, and Folder is its
                        // directory.
                        yield return new Models.Cartography.Elements.ETL.ProjectElement()
                        {
                            Uid = System.IO.Path.Combine(PathDirectory, myfile.DirectoryName, myfile.Name),
                            Name = myfile.Name,
                            Folder = System.IO.Path.Combine(PathDirectory, myfile.DirectoryName),
                            InternalIdentifiant = myfile.FullName
                        };
                    }
                }
            }
        }

        public CalreVik.Connectivity.Models.Cartography.Elements.ETL.ProjectElement GetProject(string path)
        {
            // With "p\a.proc", Name is "a" and Uid, Folder and InternalIdentifiant are all
            // "<root>\p\a.proc". Here Folder holds the file path, not a directory.
            var name = System.IO.Path.GetFileNameWithoutExtension(path);
            path = GetFullPath(path);
            return new CalreVik.Connectivity.Models.Cartography.Elements.ETL.ProjectElement()
            {
                Uid = path,
                Name = name,
                Folder = path,
                InternalIdentifiant = path
            };
        }

        public string GetFullPath(string path)
        {
            // If path is already rooted, Path.Combine returns it unchanged and PathDirectory is
            // ignored.
            return System.IO.Path.Combine(PathDirectory, path);
        }

        #endregion Projet
    }
}
