using Newtonsoft.Json;

namespace CalreVik.Connectivity.PowerBI.Model.DataModel
{
    /// <summary>
    /// Decode the Json in C# object which represent the power bi data model schema
    /// </summary>
    public class DataModelSchema
    {
        /// <summary>
        /// Name of the Data Model
        /// </summary>
        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// Content of the power bi data model schema
        /// </summary>
        [JsonProperty("model")]
        public Model Model { get; set; }
    }
}
