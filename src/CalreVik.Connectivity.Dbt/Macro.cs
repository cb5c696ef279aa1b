/*
 * Shape of one macro entry, with Newtonsoft.Json mapping snake_case keys such as macro_sql onto
 * these properties.
 */
using CalreVik.Connectivity.Dbt.Model;
using Newtonsoft.Json;

namespace CalreVik.Connectivity.Dbt;

public class Macro
{
    [JsonProperty("name")]
    public string Name { get; set; }

    [JsonProperty("macro_sql")]
    public string MacroSql { get; set; }

    [JsonProperty("description")]
    public string Description { get; set; }

    [JsonProperty("depends_on")]
    public DependsOn DependsOn { get; set; }
}
