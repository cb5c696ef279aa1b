/*
 * Holds zero-based positions of the flow table's columns, found by name in its header row; a
 * position is -1 when that name is absent.
 */
namespace CalreVik.Connecticity.FlowTable
{
    internal class FlowColumnsIndex
    {
        public int SourceTechnology { get; set; }

        public int SourceDatabase { get; set; }

        public int SourceSchema { get; set; }

        public int SourceTable { get; set; }

        public int SourceQuery { get; set; }

        public int TargetTechnology { get; set; }

        public int TargetDatabase { get; set; }

        public int TargetSchema { get; set; }

        public int TargetTable { get; set; }
    }
}
