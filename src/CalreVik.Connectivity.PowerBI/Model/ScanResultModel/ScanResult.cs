using System.Linq;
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
        public string configuredBy { get; set; }
        public string createdDate { get; set; }
        public List<ScanResultDataSetTables> tables { get; set; } = new List<ScanResultDataSetTables>();
        public List<ScanResultDataSourceExpressions> expressions { get; set; } = new List<ScanResultDataSourceExpressions>();
    }

    /// <summary>
    /// A table of a dataset. The database fields are not in the JSON: the analysis fills them
    /// from the Power Query source of the table.
    /// </summary>
    public class ScanResultDataSetTables
    {
        public ScanResultDataSetTables()
        {
        }

        /// <summary>
        /// Copy of a table, its columns included, so that renaming the copy or its columns leaves the table as it was.
        /// </summary>
        public ScanResultDataSetTables(ScanResultDataSetTables table)
        {
            name = table.name;
            columns = table.columns.Select(c => new ScanResultTableColumns { name = c.name, dataType = c.dataType, columnType = c.columnType, expression = c.expression, semanticName = c.semanticName, OrignColumns = new List<string>(c.OrignColumns) }).ToList();
            measures = table.measures;
            source = table.source;
            databaseTechnology = table.databaseTechnology;
            databaseName = table.databaseName;
            schemaName = table.schemaName;
            physicalName = table.physicalName;
            sqlValue = table.sqlValue;
        }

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
        public string semanticName { get; set; }
        public List<string> OrignColumns { get; set; } = new List<string>();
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
