/*
 * Maps the XML of a paginated report definition onto classes for XmlSerializer, so that a report
 * can be read into ReportRdl and walked from its data sources and datasets down to each chart's
 * series and data points. Most elements are read in the report-definition namespace. ReportID,
 * ReportServerUrl, a field's TypeName and DesignerState come from the designer namespace, and the
 * designer's query description comes from the relational namespace. SharedDataSetFile reads a
 * shared dataset with the same DataSet class; the serializer ignores its Name and DataSource, so
 * the code that loads it must set them. DataSource is the JSON shape of a server shared data
 * source.
 */
using System.Xml.Serialization;
using CalreVik.Connectivity.PowerBI.Model.ReportRdlModel;

namespace CalreVik.Connectivity.PowerBI.Model.ReportRdl
{
    /// <summary>
    /// A paginated report definition (.rdl, 2016/01 schema) of a Power BI Report Server.
    /// </summary>
    [XmlRoot("Report", Namespace = ReportRdl.RdlNamespace)]
    public class ReportRdl
    {
        /// <summary>
        /// Both constants are used as attribute arguments in this file, so they must stay
        /// compile-time constants. XmlSerializer skips an element whose namespace does not match,
        /// and the property it would fill then stays null instead of raising an error.
        /// </summary>
        public const string RdlNamespace = "http://schemas.microsoft.com/sqlserver/reporting/2016/01/reportdefinition";
        public const string DesignerNamespace = "http://schemas.microsoft.com/SQLServer/reporting/reportdesigner";

        [XmlElement("DataSources")]
        public ReportDataSources DataSources { get; set; }

        [XmlElement("DataSets")]
        public RdlDataSets DataSets { get; set; }

        [XmlElement("ReportSections")]
        public ReportSections ReportSections { get; set; }

        [XmlElement("ReportID", Namespace = DesignerNamespace)]
        public string ReportID { get; set; }

        [XmlElement("ReportServerUrl", Namespace = DesignerNamespace)]
        public string ReportServerUrl { get; set; }
    }

    /// <summary>
    /// Each DataSource child becomes one list entry, with no extra wrapper element. The list starts
    /// empty, so a DataSources element with no children gives an empty list, while a report without
    /// the element leaves ReportRdl.DataSources null.
    /// </summary>
    public class ReportDataSources
    {
        [XmlElement("DataSource")]
        public List<ReportDataSource> DataSource { get; set; } = new List<ReportDataSource>();
    }

    /// <summary>
    /// A data source is either embedded, through ConnectionProperties, or points at a shared data
    /// source through DataSourceReference. Whichever of the two is absent from the XML stays null.
    /// </summary>
    public class ReportDataSource
    {
        [XmlAttribute("Name")]
        public string Name { get; set; }

        [XmlElement("ConnectionProperties")]
        public ConnectionProperties ConnectionProperties { get; set; }

        [XmlElement("DataSourceReference")]
        public string DataSourceReference { get; set; }
    }

    public class ConnectionProperties
    {
        [XmlElement("DataProvider")]
        public string DataProvider { get; set; }

        [XmlElement("ConnectString")]
        public string ConnectString { get; set; }
    }

    public class RdlDataSets
    {
        [XmlElement("DataSet")]
        public List<DataSet> DataSet { get; set; } = new List<DataSet>();
    }

    /// <summary>
    /// A dataset carries either its own Query or a SharedDataSet reference, and the other stays
    /// null. Inside this namespace the simple name DataSet resolves to this class, not to the JSON
    /// DataSet of the enclosing Model namespace.
    /// </summary>
    public class DataSet
    {
        [XmlAttribute("Name")]
        public string Name { get; set; }

        [XmlElement("Query")]
        public Query Query { get; set; }

        [XmlElement("SharedDataSet")]
        public SharedDataSet SharedDataSet { get; set; }

        [XmlElement("Fields")]
        public Fields Fields { get; set; }
    }

    public class SharedDataSet
    {
        [XmlElement("SharedDataSetReference")]
        public string SharedDataSetReference { get; set; }
    }

    public class Query
    {
        [XmlElement("DataSourceName")]
        public string DataSourceName { get; set; }

        [XmlElement("CommandText")]
        public string CommandText { get; set; }

        /// <summary>
        /// Read from the designer namespace. It stays null when the query has no such element, so
        /// readers must check it before reaching QueryDefinition.
        /// </summary>
        [XmlElement("DesignerState", Namespace = ReportRdl.DesignerNamespace)]
        public DesignerState DesignerState { get; set; }
    }

    public class DesignerState
    {
        [XmlElement("QueryDefinition", Namespace = QueryDefinition.RelationalNamespace)]
        public QueryDefinition QueryDefinition { get; set; }
    }

    /// <summary>
    /// The query designer's description of a relational query: the columns it selects.
    /// </summary>
    public class QueryDefinition
    {
        public const string RelationalNamespace = "http://schemas.microsoft.com/ReportingServices/QueryDefinition/Relational";

        [XmlElement("SelectedColumns")]
        public SelectedColumns SelectedColumns { get; set; }
    }

    public class SelectedColumns
    {
        /// <summary>
        /// This list has no initializer, so it stays null when no ColumnExpression element is
        /// present. Code that iterates it must check for null first.
        /// </summary>
        [XmlElement("ColumnExpression")]
        public List<ColumnExpression> Columns { get; set; }
    }

    public class ColumnExpression
    {
        /// <summary>
        /// Table of the column, "schema.table" when the schema is given.
        /// </summary>
        [XmlAttribute("ColumnOwner")]
        public string ColumnOwner { get; set; }

        [XmlAttribute("ColumnName")]
        public string ColumnName { get; set; }

        [XmlIgnore]
        public string Schema => ColumnOwner != null && ColumnOwner.Contains('.') ? ColumnOwner.Substring(0, ColumnOwner.LastIndexOf('.')) : null;
    }

    public class Fields
    {
        [XmlElement("Field")]
        public List<Field> Field { get; set; } = new List<Field>();
    }

    public class Field
    {
        [XmlAttribute("Name")]
        public string Name { get; set; }

        [XmlElement("DataField")]
        public string DataField { get; set; }

        [XmlElement("TypeName", Namespace = ReportRdl.DesignerNamespace)]
        public string TypeName { get; set; }
    }

    public class ReportSections
    {
        /// <summary>
        /// Holds a single section object, not a list.
        /// </summary>
        [XmlElement("ReportSection")]
        public ReportSection ReportSection { get; set; }
    }

    public class ReportSection
    {
        [XmlElement("Body")]
        public Body Body { get; set; }
    }

    public class Body
    {
        [XmlElement("ReportItems")]
        public ReportItems ReportItems { get; set; }
    }

    public class ReportItems
    {
        /// <summary>
        /// This list has no initializer, so a body without Chart elements leaves it null. Report
        /// items of any other kind are not mapped and are skipped.
        /// </summary>
        [XmlElement("Chart")]
        public List<Chart> Chart { get; set; }
    }

    public class Chart
    {
        [XmlAttribute("Name")]
        public string Name { get; set; }

        [XmlElement("DataSetName")]
        public string DataSetName { get; set; }

        [XmlElement("ChartTitles")]
        public ChartTitles ChartTitles { get; set; }

        [XmlElement("ChartCategoryHierarchy")]
        public ChartHierarchy ChartCategoryHierarchy { get; set; }

        [XmlElement("ChartSeriesHierarchy")]
        public ChartHierarchy ChartSeriesHierarchy { get; set; }

        [XmlElement("ChartData")]
        public ChartData ChartData { get; set; }
    }

    public class ChartTitles
    {
        /// <summary>
        /// Like the chart-member list below, this list stays null when no matching child element
        /// exists.
        /// </summary>
        [XmlElement("ChartTitle")]
        public List<ChartTitle> ChartTitle { get; set; }
    }

    public class ChartTitle
    {
        [XmlElement("Caption")]
        public string Caption { get; set; }
    }

    public class ChartHierarchy
    {
        [XmlElement("ChartMembers")]
        public ChartMembers ChartMembers { get; set; }
    }

    public class ChartMembers
    {
        [XmlElement("ChartMember")]
        public List<ChartMember> ChartMember { get; set; }
    }

    public class ChartMember
    {
        [XmlElement("Label")]
        public string Label { get; set; }
    }

    public class ChartData
    {
        /// <summary>
        /// XmlArray together with XmlArrayItem expects the series inside a ChartSeriesCollection
        /// wrapper element. The other lists in this file expect their elements repeated directly,
        /// without a wrapper.
        /// </summary>
        [XmlArray("ChartSeriesCollection")]
        [XmlArrayItem("ChartSeries")]
        public List<ChartSeries> ChartSeriesCollection { get; set; }
    }

    public class ChartSeries
    {
        [XmlAttribute("Name")]
        public string Name { get; set; }

        /// <summary>
        /// Each ChartDataPoints element becomes one entry, and each entry holds its own
        /// ChartDataPoint list. The list starts empty when no such element exists.
        /// </summary>
        [XmlElement("ChartDataPoints")]
        public List<ChartDataPoints> ChartDataPoints { get; set; } = new List<ChartDataPoints>();
    }

    public class ChartDataPoints
    {
        [XmlElement("ChartDataPoint")]
        public List<ChartDataPoint> ChartDataPoint { get; set; } = new List<ChartDataPoint>();
    }

    public class ChartDataPoint
    {
        [XmlElement("ChartDataPointValues")]
        public ChartDataPointValues ChartDataPointValues { get; set; }
    }

    public class ChartDataPointValues
    {
        [XmlElement("Y")]
        public string Y { get; set; }
    }

    /// <summary>
    /// A shared dataset (.rsd) of the report server, with the shared data source it reads.
    /// </summary>
    [XmlRoot("SharedDataSet", Namespace = "http://schemas.microsoft.com/sqlserver/reporting/2010/01/shareddatasetdefinition")]
    public class SharedDataSetFile
    {
        /// <summary>
        /// Name and DataSource are XmlIgnore. They stay null after deserializing until the loading
        /// code assigns them.
        /// </summary>
        [XmlIgnore]
        public string Name { get; set; }

        [XmlElement("DataSet")]
        public DataSet DataSet { get; set; }

        [XmlIgnore]
        public DataSource DataSource { get; set; }
    }
}

namespace CalreVik.Connectivity.PowerBI.Model.ReportRdlModel
{
    /// <summary>
    /// A shared data source of the report server REST API (api/v2.0/DataSources).
    /// </summary>
    public class DataSource
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Path { get; set; }
        public string DataSourceType { get; set; }
        public string ConnectionString { get; set; }
    }
}
