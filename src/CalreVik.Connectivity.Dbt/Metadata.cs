/*
 * Receives a metadata block of JSON, where Newtonsoft.Json fills each string property from the
 * snake_case key named in its JsonProperty attribute; keys without a matching attribute are
 * ignored.
 */
using CalreVik.Connectivity.Dbt.Model;
using Newtonsoft.Json;

namespace CalreVik.Connectivity.Dbt;

public class Metadata
{
    [JsonProperty("adapter_type")]
    public string AdapterType { get; set; }

    [JsonProperty("dbt_schema_version")]
    public string DbtSchemaVersion { get; set; }

    [JsonProperty("dbt_version")]
    public string DbtVersion { get; set; }

    [JsonProperty("project_name")]
    public string ProjectName { get; set; }

    [JsonProperty("project_id")]
    public string ProjectId { get; set; }

    [JsonProperty("user_id")]
    public string UserId { get; set; }
}
