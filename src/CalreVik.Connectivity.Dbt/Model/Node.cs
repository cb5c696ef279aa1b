/*
 * Binds one entry of a manifest's node map. JsonProperty ties each property to its snake_case key,
 * and a key absent from the JSON leaves the property at its default.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace CalreVik.Connectivity.Dbt.Model
{
    public class Node
    {
        [JsonProperty("access")]
        public string Access { get; set; }

        [JsonProperty("alias")]
        public string Alias { get; set; }

        /// <summary>
        /// Column entries stay as untyped JSON values, keyed by column name.
        /// </summary>
        [JsonProperty("columns")]
        public Dictionary<string, object> Columns { get; set; }

        [JsonProperty("config")]
        public Config Config { get; set; }

        [JsonProperty("database")]
        public string Database { get; set; }

        /// <summary>
        /// When the key is absent, this stays false.
        /// </summary>
        [JsonProperty("deferred")]
        public bool Deferred { get; set; }

        /// <summary>
        /// This holds the macro and node identifiers the node references.
        /// </summary>
        [JsonProperty("depends_on")]
        public DependsOn DependsOn { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("language")]
        public string Language { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("original_file_path")]
        public string OriginalFilePath { get; set; }

        [JsonProperty("package_name")]
        public string PackageName { get; set; }

        /// <summary>
        /// Typed object, so a null or a string here both bind.
        /// </summary>
        [JsonProperty("patch_path")]
        public object PatchPath { get; set; }

        [JsonProperty("path")]
        public string Path { get; set; }

        [JsonProperty("raw_code")]
        public string RawCode { get; set; }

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
        /// The node's identifier, which also serves as its key in the manifest's node map.
        /// </summary>
        [JsonProperty("unique_id")]
        public string UniqueId { get; set; }
    }
}
