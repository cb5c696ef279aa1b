/*
 * Gathers what the repository holds about one datastore: its connection settings and its tables.
 * Id and Name must be set before AnalyseDataStore runs, because the configuration query filters on
 * Id and the table query filters on Name. The configuration step rejoins the datastore's text
 * rows, cuts out the XML block and reads it into properties. The table step fills a private
 * dictionary that GetTable reads.
 */
using System.Data.Common;
using System.Text.RegularExpressions;
using System.Xml;
using CalreVik.connectivity.SAPBODS.Elements;
using NLog;

namespace CalreVik.connectivity.SAPBODS.Elements;

public class DatastoreSapBods : SapBodsElement
{
    /// <summary>
    /// Tables keyed by their repository object key, filled by AnalyseTable.
    /// </summary>
    private Dictionary<string, TableSapBods> _dicTable = new Dictionary<string, TableSapBods>();
    public DatastoreSapBods(DbConnection dbConnection, string connectionDatabaseType, ILogger logger) : base(
        dbConnection, connectionDatabaseType, logger)
    {
        Configurations = new List<string>();
    }

    public List<string> Configurations { get; set; }
    public string Technology { get; set; }
    public string User { get; set; }
    public string Instance { get; set; }
    public string Base { get; set; }

    public void AnalyseDataStore()
    {
        AnalyseConfiguration();
        AnalyseTable();
    }

    private void AnalyseConfiguration()
    {
        // Quotes in Id are doubled so it stays one SQL literal. Rows come back in SEQNUM order
        // because the XML is split across rows and only rejoins correctly in that order.
        Configurations = GetListField(
            "SELECT Text_value from Al_LANGText where parent_objid = '" + Id?.Replace("'", "''") + "' order by SEQNUM");

        // With no list returned, Technology, User, Instance and Base keep whatever values they
        // had.
        if (Configurations == null)
        {
            return;
        }

        // To store all the string
        string concatXMLString = string.Empty;

        // Concatenation of all the string
        foreach (string conf in Configurations)
        {
            concatXMLString += conf;
        }

        
        // To find all the tag DSConfiguration
        var statementRegex = new Regex(@"<\?xml[\w\W]*\</DSConfigurations\>");
        // The pattern is greedy, so it spans from the first XML declaration to the last closing
        // DSConfigurations tag. For joined rows "<?xml...><DSConfigurations>" +
        // "...</DSConfigurations>" it gives one match holding the whole block.
        var matches = statementRegex.Matches(concatXMLString);

        var doc = new XmlDocument();

        // If there is And I load the XML 
        if (matches.Count >= 1)
        {
            doc.LoadXml(matches[0].ToString());

            // database_type
            string typeBD = string.Empty;

            // Paths are relative to the root, so only the first DSConfiguration child supplies
            // values.
            if (doc.DocumentElement.SelectSingleNode("DSConfiguration/database_type") != null)
            {
                typeBD = doc.DocumentElement.SelectSingleNode("DSConfiguration/database_type").InnerText.ToString().ToUpper();
            }
            

            // Any type other than the two listed leaves Technology unchanged.
            switch (typeBD)
            {
                case "ORACLE":
                    Technology = "Oracle";
                    break;

                case "MICROSOFT_SQL_SERVER":
                    Technology = "Sql Server";
                    break;
            }

            // user 
            if (doc.DocumentElement.SelectSingleNode("DSConfiguration/user") != null)
            {
                User = doc.DocumentElement.SelectSingleNode("DSConfiguration/user").InnerText.ToString();
            }

            // host_string 
            if (doc.DocumentElement.SelectSingleNode("DSConfiguration/oracle_host_string") != null)
            {
                Instance = doc.DocumentElement.SelectSingleNode("DSConfiguration/oracle_host_string").InnerText.ToString();
            }

            // Base takes User even when no user node was found, and in that case it copies the
            // earlier User value.
            Base = User;
        }
    }

    private void AnalyseTable()
    {
        // The left join keeps tables without a Table_Type attribute. Their TYPE is a database
        // null, which ToString turns into an empty string.
        var query = "SELECT AL_SCHEMA.OBJECT_KEY AS IDSAPDS, AL_SCHEMA.NAME AS NAME, ALVW_TABLEATTR.TABLE_ATTR_VALUE AS TYPE FROM AL_SCHEMA LEFT OUTER JOIN ALVW_TABLEATTR ON AL_SCHEMA.NAME = ALVW_TABLEATTR.TABLE_NAME AND AL_SCHEMA.DATASTORE = ALVW_TABLEATTR.DATASTORE AND ALVW_TABLEATTR.TABLE_ATTR= 'Table_Type' WHERE AL_SCHEMA.DATASTORE = '" + Name?.Replace("'", "''") + "'";

        var reader = ExecuteSqlCommand(query);

        if (reader != null)
        {
            while (reader.Read())
            {
                var tableSapBods = new TableSapBods(DbConnection, ConnectionDatabaseType, Logger)
                {
                    Name = reader["NAME"].ToString(),
                    Id = reader["IDSAPDS"].ToString(),
                    Type = reader["TYPE"].ToString(),
                    IdDatabase = Id,
                };
                // Only the first row for a given key is kept.
                if (!_dicTable.ContainsKey(tableSapBods.Id))
                {
                    _dicTable.Add(tableSapBods.Id, tableSapBods);
                }

            }
            reader.Close();
        }
    }

    public TableSapBods GetTable(string tableId)
    {
        // For an unknown id the default pair is returned, and its Value is null.
        return _dicTable.FirstOrDefault(t => t.Key == tableId).Value;
    }
}
