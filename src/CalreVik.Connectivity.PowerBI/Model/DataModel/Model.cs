using Newtonsoft.Json;

namespace CalreVik.Connectivity.PowerBI.Model.DataModel
{
    /// <summary>
    /// The tabular model of a report: its tables and shared expressions (the data sources).
    /// </summary>
    public class Model
    {
        [JsonProperty("tables")]
        public List<Table> Tables { get; set; } = new List<Table>();

        [JsonProperty("expressions")]
        public List<Expression> Expressions { get; set; }
    }

    public class Table
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("columns")]
        public List<Column> Columns { get; set; } = new List<Column>();

        [JsonProperty("partitions")]
        public List<Partition> Partitions { get; set; } = new List<Partition>();

        [JsonProperty("measures")]
        public List<Measure> Measures { get; set; }
    }

    public class Column
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("dataType")]
        public string DataType { get; set; }

        [JsonProperty("sourceColumn")]
        public string SourceColumn { get; set; }

        /// <summary>
        /// DAX of a calculated column, given as one string or as lines.
        /// </summary>
        [JsonProperty("expression")]
        [JsonConverter(typeof(StringOrStringArrayConverter))]
        public List<string> Expression { get; set; }
    }

    public class Measure
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("expression")]
        [JsonConverter(typeof(StringOrStringArrayConverter))]
        public List<string> Expression { get; set; }
    }

    public class Partition
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("source")]
        public PartitionSource Source { get; set; }
    }

    /// <summary>
    /// The Power Query (M) script that loads a table.
    /// </summary>
    public class PartitionSource
    {
        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("expression")]
        [JsonConverter(typeof(StringOrStringArrayConverter))]
        public List<string> Expression { get; set; }
    }
}
