/*
 * Pairs a source name with a table name. These plain properties bind only to JSON keys matching
 * their names.
 */
using Newtonsoft.Json;

namespace CalreVik.Connectivity.Dbt.Model
{
    public class Source
    {
        public string SourceName { get; set; }
        public string TableName { get; set; }
    }
}
