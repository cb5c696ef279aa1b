/*
 * Wraps a string-keyed dictionary of Node values.
 */
using System.Collections.Generic;

namespace CalreVik.Connectivity.Dbt.Model
{
    public class Nodes
    {
        public Dictionary<string, Node> NodeDictionary { get; set; }
    }
}
