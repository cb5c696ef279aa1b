/*
 * Holds the DefType strings that identify Stambia metadata nodes and attributes.
 * StambiaPathProvider compares Node.DefType against them to tell server nodes from schema or
 * directory nodes. StambiaXmlHelper.GetAttributeValue uses them as attribute keys.
 */
namespace CalreVik.Connectivity.Stambia.Elements
{
    internal class DefTypeConsts
    {
        public const string RdbmsServerModule = "com.stambia.rdbms.server.module";
        /// <summary>
        /// SaveSchemaFile matches this value as a literal string when it orders server nodes ahead
        /// of the others.
        /// </summary>
        public const string RdbmsServer = "com.stambia.rdbms.server";
        public const string RdbmsServerName = "com.stambia.rdbms.server.physicalName";
        /// <summary>
        /// AnalyzeFile treats nodes of this type, and of RdbmsFileDirectory, as schemas to attach
        /// to a server.
        /// </summary>
        public const string RdbmsSchema = "com.stambia.rdbms.schema";
        public const string RdbmsFileDirectory = "com.stambia.file.directory";
        public const string RdbmsFileFile = "com.stambia.file.file";
        public const string RdbmsFileRecord = "com.stambia.file.record";
        public const string RdbmsSchemaCatalogName = "com.stambia.rdbms.schema.catalog.name";
        public const string VariableSet = "com.stambia.variable.set";
        public const string XmlSchema = "com.stambia.xml.xsd";
        public const string FileDirectoryPath = "com.stambia.file.directory.path";
        public const string VariableQuery = "com.stambia.variable.variable.query";
        public const string RdbmsSchemaName = "com.stambia.rdbms.schema.name";
        public const string RdbmsDataStoreName = "com.stambia.rdbms.datastore.name";
        public const string FileFileType = "com.stambia.file.file.type";
        public const string FileFilePhysicalName = "com.stambia.file.file.physicalName";
        public const string FileFieldType = "com.stambia.file.field.type";
        public const string FileFieldSize = "com.stambia.file.field.size";
        public const string RdbmsServerUrl = "com.stambia.rdbms.server.url";
        /// <summary>
        /// Counts as a server alongside RdbmsServer, so file servers are ordered and registered the
        /// same way as database servers.
        /// </summary>
        public const string FileServer = "com.stambia.file.server";
    }
}
