using Newtonsoft.Json;
using CalreVik.Contracts.FileSystem.Local;

namespace CalreVik.Connectivity.PowerBI.Model.DataModel
{
    /// <summary>
    /// Datasource of the PBIX file
    /// </summary>
    public class DataSource
    {
        private string _name;
        private string _server;
        private string _database;

        /// <summary>
        /// Name of the data source
        /// </summary>
        [JsonProperty("name")]
        public string Name
        {
            get => _name;
            // Every assigned name passes through normalisation, including names set from JSON and
            // from the parsed expression.
            set => _name = FileNameNormalizer.NormalizeName(value);
        }

        /// <summary>
        /// Server name of the data source
        /// </summary>
        /// <value></value>
        public string Server { get => _server; set => _server = FileNameNormalizer.NormalizeName(value); }

        /// <summary>
        /// Database of the data source
        /// </summary>
        /// <value></value>
        public string Database { get => _database; set => _database = FileNameNormalizer.NormalizeName(value); }

        /// <summary>
        /// Technology of the data source
        /// </summary>
        /// <value></value>
        public string? Technology { get; set; }
    }
}
