/*
 * Plain data holder with no behaviour, grouping string fields that describe a flow: its names and
 * prefix, a source given by technology, database, schema, table or query, and a target given by
 * technology, database, schema and table.
 */
namespace CalreVik.BLL.Services.Connectivity.FlowTable
{
    public class FlowColumnsModel
    {
        public string DatabaseFlow { get; set; }
        public string SourceFlow { get; set; }
        public string Prefix { get; set; }
        public string SourceTechnology { get; set; }
        public string SourceDatabase { get; set; }
        public string SourceSchema { get; set; }
        public string SourceTable { get; set; }
        public string SourceQuery { get; set; }

        public string TargetTechnology { get; set; }
        public string TargetDatabase { get; set; }
        public string TargetSchema { get; set; }
        public string TargetTable { get; set; }
    }
}
