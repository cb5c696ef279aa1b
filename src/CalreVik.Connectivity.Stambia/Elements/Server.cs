/*
 * Wraps a server node from the Stambia metadata tree and derives its technology, physical server
 * name and the catalog names of its schemas. Analyse reads the module attribute, formats it
 * through DataFormatter, computes the name and registers the instance in the shared DicOfServer by
 * node id, where Schema.Analyse later looks it up. Names come from the configuration matching the
 * given config list when one exists, otherwise from the node's own attributes. The lookup methods
 * find schema or directory children either by their own uid or by a uid anywhere beneath them.
 */
using CalreVik.Connectivity.Core.Service;
using CalreVik.Connectivity.Models.Cartography.Elements.ETL;
using CalreVik.Connectivity.Stambia.Elements.SchemaSubElements;
using NLog;
using System.Text.RegularExpressions;

namespace CalreVik.Connectivity.Stambia.Elements
{
    public class Server : StambiaBase
    {
        public Server(Node node)
        {
            Node = node;
        }

        public Node Node { get; private set; }

        public string Name { get; set; }
        public string Technology { get; set; }

        /// <summary>
        /// Technology is set before GetRealServeName runs because the Snowflake branch depends on
        /// it; a blank module attribute leaves Technology unchanged.
        /// </summary>
        public void Analyse()
        {
            var technology = StambiaXmlHelper.GetAttributeValue(Node.Attributes, "com.stambia.rdbms.server.module");
            if (!string.IsNullOrWhiteSpace(technology))
            {
                Technology = DataFormatter.GetFormattedTechnologyName(technology);
            }
            Name = GetRealServeName(CONFIG);
            if (!DicOfServer.ContainsKey(Node.Id))
            {
                DicOfServer.Add(Node.Id, this);
                Logger.Trace($"Server added: {Name}");
            }
        }
        /// <summary>
        /// Scans the server's children for the one whose Id equals uidSchema. The configuration's
        /// attributes are used only when they contain a catalog name; otherwise the node's own
        /// attributes are read. Returns empty when no child matches or when an exception is logged.
        /// </summary>
        public string GetRealDataBaseName(string uidSchema, List<string> config)
        {
            var name = string.Empty;
            try
            {
                foreach (var refelementOfSchema in Node.Nodes)
                {
                    if (refelementOfSchema.Id != uidSchema)
                    {
                        continue;
                    }
                    var schemaConfiguration = StambiaXmlHelper.GetConfiguration(refelementOfSchema, config);
                    var attributesTable = refelementOfSchema.Attributes;
                    if (schemaConfiguration != null)
                    {
                        Logger.Trace($"tableConfiguration :  {schemaConfiguration?.Name}");
                        name = StambiaXmlHelper.GetAttributeValue(schemaConfiguration.Attributes, "com.stambia.rdbms.schema.catalog.name");
                        if (schemaConfiguration.Attributes.Any(a => a.DefType == "com.stambia.rdbms.schema.catalog.name"))
                        {
                            attributesTable = schemaConfiguration.Attributes;
                        }
                    }
                    else
                    {
                        // The message records the config values, schema name and server name; with
                        // config 'dev' and 'prod', schema 'S' and server 'SRV' it reads 'dev,
                        // prod;S;SRV'.
                        var paramConfig = $"{string.Join(", ", config.ToArray())};{refelementOfSchema.Name};{Node.Name}";
                        ProjectElement.MessageElements.InformationMessages.Add(new KeyValuePair<string, string>("ConfigurationSchemaNotFound", paramConfig));
                    }
                    

                    name = StambiaXmlHelper.GetAttributeValue(attributesTable, "com.stambia.rdbms.schema.catalog.name");
                    // Oracle schemas without a catalog name fall back to the schema node name.
                    if (string.IsNullOrEmpty(name) && Technology == "Oracle")
                    {
                        name = refelementOfSchema.Name;
                    }
                }


            }
            catch (Exception ex)
            {
                Logger.Warn($"{ex.Message} {ex.StackTrace}");
            }
            return name;
        }

        private string GetRealServeName(List<string> config)
        {
            if (Technology == "Snowflake")
            {
                var urlAttribute = StambiaXmlHelper.GetAttributeValue(Node.Attributes, "com.stambia.rdbms.server.url");
                Regex regex = new Regex(@"jdbc:snowflake:\/\/(?<serverName>[^\?\$]*).snowflakecomputing.com");
                var match = regex.Match(urlAttribute);
                if (match.Success)
                {
                    return match.Groups["serverName"].Value;
                }
            }
            
            var attributes = Node.Attributes;
            var serverConfiguration = StambiaXmlHelper.GetConfiguration(Node, config);
            if (serverConfiguration != null)
            {
                Logger.Trace($"tableConfiguration :  {serverConfiguration?.Name}");
                attributes = serverConfiguration.Attributes;
            }

            return StambiaXmlHelper.GetAttributeValue(attributes, "com.stambia.rdbms.server.physicalName");
        }


        /// <summary>
        /// Get schema from item uid 
        /// </summary>
        /// <param name="uid">Not the schema uid but the item uid</param>
        /// <returns></returns>
        public Node GetSchemaByTableUidInServer(string uid)
        {
            // Only schema and directory children are examined; the first whose subtree holds the
            // uid is returned, or null if none does.
            foreach (var schema in Node.Nodes.Where(s => s.DefType == "com.stambia.rdbms.schema" || s.DefType == "com.stambia.file.directory"))
            {
                if (schema.GetChildNodeByUid(uid) != null)
                {
                    return schema;
                }
            }
            return null;
        }

        public Node GetSchemaBySchemaUidInServer(string uid)
        {
            // Matches a direct schema or directory child by its own id and returns null otherwise.
            return Node.Nodes.FirstOrDefault(s => (s.DefType == "com.stambia.rdbms.schema" || s.DefType == "com.stambia.file.directory") && s.Id == uid);
        }
    }
}
