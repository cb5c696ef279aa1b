/*
 * Binds one source entry of a dbt manifest. JsonProperty ties each property to its snake_case key,
 * and a key absent from the JSON leaves its property null.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace CalreVik.Connectivity.Dbt.Model
{
    public class SourceDefinition
    {
        /// <summary>
        /// Column entries stay as untyped JSON values, keyed by column name.
        /// </summary>
        [JsonProperty("columns")]
        public Dictionary<string, object> Columns { get; set; }

        [JsonProperty("database")]
        public string Database { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("identifier")]
        public string Identifier { get; set; }

        /// <summary>
        /// Typed object, so a null, a string or an object binds without a conversion error.
        /// </summary>
        [JsonProperty("loaded_at_field")]
        public object LoadedAtField { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("original_file_path")]
        public string OriginalFilePath { get; set; }

        [JsonProperty("package_name")]
        public string PackageName { get; set; }

        [JsonProperty("path")]
        public string Path { get; set; }

        /// <summary>
        /// Bound from the manifest as written.
        /// </summary>
        [JsonProperty("relation_name")]
        public string RelationName { get; set; }

        [JsonProperty("resource_type")]
        public string ResourceType { get; set; }

        [JsonProperty("schema")]
        public string Schema { get; set; }

        /// <summary>
        /// This sits beside Description as a separate key. Both are bound independently.
        /// </summary>
        [JsonProperty("source_description")]
        public string SourceDescription { get; set; }

        [JsonProperty("source_name")]
        public string SourceName { get; set; }

        /// <summary>
        /// The source's identifier, which also serves as its key in the manifest's source map.
        /// </summary>
        [JsonProperty("unique_id")]
        public string UniqueId { get; set; }
    }
}
