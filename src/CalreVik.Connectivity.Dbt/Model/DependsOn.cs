/*
 * Holds the macro and node identifiers a node depends on, bound by name from the "macros" and
 * "nodes" keys.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace CalreVik.Connectivity.Dbt.Model
{
    public class DependsOn
    {
        public List<string> Macros { get; set; }
        public List<string> Nodes { get; set; }
    }
}
