using Newtonsoft.Json;

namespace CalreVik.Connectivity.PowerBI.Model.DataModel
{
    /// <summary>
    /// Datasource in the expression part of data model schema
    /// </summary>
    public class Expression
    {
        /// <summary>
        /// Name of the expression (== dataSource python analyse)
        /// </summary>
        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// Kind and lineage tag are read from the model JSON but not used when extracting
        /// databases.
        /// </summary>
        [JsonProperty("kind")]
        public string Kind { get; set; }

        /// <summary>
        /// Expression to recognize database
        /// </summary>
        [JsonProperty("expression")]
        public string Expr { get; set; }

        [JsonProperty("lineageTag")]
        public string LineageTag { get; set; }
    }
}
