/*
 * Top-level deserialization target, where Newtonsoft.Json maps the child_map, macros, metadata,
 * nodes, parent_map and sources keys onto these properties.
 */
using System.Collections.Generic;
using CalreVik.Connectivity.Dbt.Model;
using Newtonsoft.Json;

namespace CalreVik.Connectivity.Dbt;

public class RootObject
{
    /// <summary>
    /// Each dictionary is keyed by the JSON object's own key strings, and a key absent from the
    /// JSON leaves its property null.
    /// </summary>
    [JsonProperty("child_map")]
    public Dictionary<string, List<string>> ChildMap { get; set; }

    [JsonProperty("macros")]
    public Dictionary<string, Macro> Macros { get; set; }

    [JsonProperty("metadata")]
    public Metadata Metadata { get; set; }

    [JsonProperty("nodes")]
    public Dictionary<string, Node> Nodes { get; set; }

    [JsonProperty("parent_map")]

    public Dictionary<string, List<string>> ParentMap { get; set; }

    [JsonProperty("sources")]
    public Dictionary<string, SourceDefinition> Sources { get; set; }
}
