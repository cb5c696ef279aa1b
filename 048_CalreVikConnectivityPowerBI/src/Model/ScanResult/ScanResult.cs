namespace CalreVik.Connectivity.PowerBI.Model.ScanResultModel
{
    /// <summary>
    /// Answer of the admin scanner API (workspaces/scanResult): the datasets of each workspace
    /// with their tables, columns, measures and Power Query sources. Property names follow the
    /// JSON.
    /// </summary>
    public class ScanResult
    {
        public List<ScanResultWorkSpace> workspaces { get; set; } = new List<ScanResultWorkSpace>();
    }

    public class ScanResultWorkSpace
    {
        public string id { get; set; }
        public string name { get; set; }
        public List<ScanResultWorkSpaceDataSet> datasets { get; set; } = new List<ScanResultWorkSpaceDataSet>();
    }

    public class ScanResultWorkSpaceDataSet
    {
        public string id { get; set; }
        public string name { get; set; }
        public List<ScanResultDataSetTables> tables { get; set; } = new List<ScanResultDataSetTables>();
        public List<ScanResultDataSourceExpressions> expressions { get; set; } = new List<ScanResultDataSourceExpressions>();
    }

    /// <summary>
    /// A table of a dataset. The database fields are not in the JSON: the analysis fills them
    /// from the Power Query source of the table.
    /// </summary>
    public class ScanResultDataSetTables
    {
        public string name { get; set; }
        public List<ScanResultTableColumns> columns { get; set; } = new List<ScanResultTableColumns>();
        public List<ScanResultTableMeasures> measures { get; set; } = new List<ScanResultTableMeasures>();
        public List<ScanResultTableSource> source { get; set; }

        public string databaseTechnology { get; set; }
        public string databaseName { get; set; }
        public string schemaName { get; set; }
        public string physicalName { get; set; }
        public string sqlValue { get; set; }
    }

    public class ScanResultTableColumns
    {
        public string name { get; set; }
        public string dataType { get; set; }
        public string columnType { get; set; }
        public string expression { get; set; }
    }

    public class ScanResultTableMeasures
    {
        public string name { get; set; }
        public string expression { get; set; }
    }

    public class ScanResultTableSource
    {
        public string expression { get; set; }
    }

    /// <summary>
    /// A shared expression (parameter or query) of a dataset, referenced by name from the table
    /// sources.
    /// </summary>
    public class ScanResultDataSourceExpressions
    {
        public string name { get; set; }
        public string expression { get; set; }
    }
}

namespace CalreVik.Connectivity.PowerBI.Model.PowerQueryMAnalyzerModel
{
    /// <summary>
    /// One step of a Power Query M script: target = Table.Function(source, expression).
    /// </summary>
    public class PowerQueryExtractedTransformations
    {
        public string TableTarget { get; set; }
        public string Function { get; set; }
        public string TableSource { get; set; }
        public string Expression { get; set; }
    }
}

namespace CalreVik.Connectivity.PowerBI.Model.DataModel
{
    /// <summary>
    /// A column made by a Power Query step (rename or added column) from its source columns.
    /// </summary>
    public class TransformationColumn
    {
        public string TargetColumn { get; set; }
        public List<string> SourceColumn { get; set; } = new List<string>();
    }
}
