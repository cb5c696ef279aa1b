/*
 * Holds the column grid of an import flow (header names, row values and column names) together
 * with the source and target technology, database, schema and table, a source query and a prefix.
 * Only ColumnsValues is given a value by the constructor; every other member starts null.
 */
namespace CalreVik.Front.UI.Areas.Import.Models.Schedule;

public class ImportFlowColumnsViewModel
{
    public ImportFlowColumnsViewModel()
    {
        ColumnsValues = new List<string[]>();
    }

    public string[] HeaderNames { get; set; }

    public List<string[]> ColumnsValues { get; set; }

    public string[] ColumnsName { get; set; }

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
