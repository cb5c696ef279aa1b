/*
 * Binds a dbt node's config object. Properties without JsonProperty match keys by name, which
 * Newtonsoft does case-insensitively. Properties typed object accept any JSON value without a
 * conversion error.
 */
using Newtonsoft.Json;

namespace CalreVik.Connectivity.Dbt.Model
{
    public class Config
    {
        public object Alias { get; set; }
        public object Database { get; set; }
        [JsonProperty("incremental_strategy")]
        public string IncrementalStrategy { get; set; }
        public string Materialized { get; set; }
        public string Schema { get; set; }
        [JsonProperty("unique_key")]
        public object UniqueKey { get; set; }
    }
}
