/*
 * Maps Tableau workbook (.twb) and data source XML, plus the data source and view items of the
 * REST API, onto classes read by XmlSerializer. WorkBookFile leads to data sources, worksheets,
 * dashboards and windows. A Datasource leads to its connection, which holds named connections,
 * relations that nest into joins, and metadata records, and also to its columns with their
 * optional calculations. Worksheets reach data sources only through the text of their
 * datasource-dependencies references. Attributes and element texts stay strings as written, except
 * the booleans, so no date or number is parsed here.
 */
using System.Xml.Serialization;
using CalreVik.Connectivity.Tableau.XmlEntity.Workbook.Dashboards;
using CalreVik.Connectivity.Tableau.XmlEntity.Workbook.Windows;
using CalreVik.Connectivity.Tableau.XmlEntity.Workbook.Worksheets;
using Tableau.XmlEntity.Api;

namespace CalreVik.Connectivity.Tableau.XmlEntity.Workbook.DataSources
{
    /// <summary>
    /// Root of a workbook file (.twb).
    /// </summary>
    [XmlRoot("workbook")]
    public class WorkBookFile
    {
        /// <summary>
        /// With no wrapper element, each datasources element of the workbook becomes one item of
        /// this list, so a workbook with two such elements yields two items.
        /// </summary>
        [XmlElement("datasources")]
        public List<XmlEntity.DataSources.DataSources> Datasources { get; set; } = new List<XmlEntity.DataSources.DataSources>();

        [XmlElement("worksheets")]
        public Worksheets.Worksheets Worksheets { get; set; }

        [XmlElement("dashboards")]
        public Dashboards.Dashboards Dashboards { get; set; }

        [XmlElement("windows")]
        public Windows.Windows Windows { get; set; }
    }

    /// <summary>
    /// A data source: an item of the REST API list (id, dates, project) or the "datasource"
    /// element of a workbook or of a data source file (.tds).
    /// </summary>
    [XmlRoot("datasource")]
    public class Datasource
    {
        [XmlAttribute("id")]
        public string Id { get; set; }

        [XmlAttribute("name")]
        public string Name { get; set; }

        [XmlAttribute("caption")]
        public string Caption { get; set; }

        [XmlAttribute("createdAt")]
        public string CreatedAt { get; set; }

        [XmlAttribute("updatedAt")]
        public string UpdatedAt { get; set; }

        /// <summary>
        /// XmlSerializer reads true, false, 1 or 0 here; an absent attribute leaves false, and any
        /// other text makes deserialization throw.
        /// </summary>
        [XmlAttribute("hasExtracts")]
        public bool HasExtracts { get; set; }

        [XmlAttribute("description")]
        public string Description { get; set; }

        /// <summary>
        /// Null whenever the element has no project child.
        /// </summary>
        [XmlElement("project")]
        public WorkBookProject Project { get; set; }

        [XmlElement("repository-location")]
        public RepositoryLocation Location { get; set; }

        [XmlElement("connection")]
        public DatasourceConnection Connection { get; set; }

        /// <summary>
        /// Collects the column elements that sit directly under the datasource element, in document
        /// order.
        /// </summary>
        [XmlElement("column")]
        public List<DataSourceColumn> DataSourceColumn { get; set; } = new List<DataSourceColumn>();
    }

    public class RepositoryLocation
    {
        [XmlAttribute("id")]
        public string Id { get; set; }
    }

    /// <summary>
    /// The federated connection of a data source.
    /// </summary>
    public class DatasourceConnection
    {
        [XmlAttribute("server")]
        public string Server { get; set; }

        [XmlAttribute("dbname")]
        public string DbName { get; set; }

        /// <summary>
        /// Each named-connections element is one item, and its named-connection children sit in
        /// that item's own list, so reaching every named connection takes two loops.
        /// </summary>
        [XmlElement("named-connections")]
        public List<NamedConnections> NamedConnections { get; set; } = new List<NamedConnections>();

        /// <summary>
        /// Only relation elements directly under the connection land here; deeper ones hang off
        /// each relation's own Relations.
        /// </summary>
        [XmlElement("relation")]
        public List<ConnectionRelationRelation> Relations { get; set; } = new List<ConnectionRelationRelation>();

        /// <summary>
        /// The element name is matched as the literal text given, dots included; if a file spells
        /// the name any other way, this stays null.
        /// </summary>
        [XmlElement("_.fcp.ObjectModelEncapsulateLegacy.true...relation")]
        public ObjectModeRelation ObjectModeRelation { get; set; }

        [XmlElement("metadata-records")]
        public MetadataRecords MetadataRecords { get; set; }
    }

    public class NamedConnections
    {
        [XmlElement("named-connection")]
        public List<NamedConnection> NamedConnection { get; set; } = new List<NamedConnection>();
    }

    public class NamedConnection
    {
        [XmlAttribute("name")]
        public string Name { get; set; }

        [XmlAttribute("caption")]
        public string Caption { get; set; }

        [XmlElement("connection")]
        public NamedConnectionConnection Connection { get; set; }
    }

    /// <summary>
    /// The database or file behind a named connection; the class attribute names the technology.
    /// </summary>
    public class NamedConnectionConnection
    {
        [XmlAttribute("class")]
        public string Technology { get; set; }

        [XmlAttribute("dbname")]
        public string Dbname { get; set; }

        [XmlAttribute("schema")]
        public string Schema { get; set; }

        [XmlAttribute("server")]
        public string Server { get; set; }

        [XmlAttribute("filename")]
        public string FileName { get; set; }
    }

    /// <summary>
    /// A relation: a table, a custom SQL text (type "text") or a join of child relations.
    /// </summary>
    public class ConnectionRelationRelation
    {
        [XmlAttribute("name")]
        public string Name { get; set; }

        [XmlAttribute("type")]
        public string Type { get; set; }

        [XmlAttribute("connection")]
        public string Connection { get; set; }

        [XmlAttribute("table")]
        public string Table { get; set; }

        /// <summary>
        /// The character content of the element, such as the SQL of a text relation, is read here,
        /// while child relation elements still fill Relations.
        /// </summary>
        [XmlText]
        public string Text { get; set; }

        /// <summary>
        /// This is recursive: a join holds its sides here, and each side may itself be a join, so
        /// finding every table of a relation needs a recursive or stack-based walk.
        /// </summary>
        [XmlElement("relation")]
        public List<ConnectionRelationRelation> Relations { get; set; } = new List<ConnectionRelationRelation>();
    }

    /// <summary>
    /// The relation of the object model (Tableau 2020.2 and later); custom SQL is its text.
    /// </summary>
    public class ObjectModeRelation
    {
        [XmlAttribute("name")]
        public string Name { get; set; }

        [XmlAttribute("table")]
        public string Table { get; set; }

        [XmlText]
        public string Query { get; set; }

        /// <summary>
        /// Unlike the other lists in these classes, this one has no initializer, so it stays null
        /// when the element has no relation child.
        /// </summary>
        [XmlElement("relation")]
        public List<ConnectionRelationRelation> ConnectionRelation { get; set; }
    }

    public class MetadataRecords
    {
        [XmlElement("metadata-record")]
        public List<MetadataRecord> MetadataRecord { get; set; } = new List<MetadataRecord>();
    }

    public class MetadataRecord
    {
        /// <summary>
        /// Records of every class share this one shape, so callers tell them apart by the value
        /// read into Qualification.
        /// </summary>
        [XmlAttribute("class")]
        public string Qualification { get; set; }

        /// <summary>
        /// These names are child elements whose text is the value, not attributes, so an absent
        /// child leaves its property null.
        /// </summary>
        [XmlElement("remote-name")]
        public string RemoteName { get; set; }

        [XmlElement("local-name")]
        public string LocalName { get; set; }

        [XmlElement("parent-name")]
        public string ParentName { get; set; }

        [XmlElement("remote-alias")]
        public string RemoteAlias { get; set; }

        [XmlElement("local-type")]
        public string LocalType { get; set; }
    }

    public class DataSourceColumn
    {
        [XmlAttribute("name")]
        public string Name { get; set; }

        [XmlAttribute("caption")]
        public string Caption { get; set; }

        [XmlAttribute("role")]
        public string Role { get; set; }

        [XmlAttribute("type")]
        public string Type { get; set; }

        [XmlAttribute("datatype")]
        public string Datatype { get; set; }

        [XmlAttribute("param-domain-type")]
        public string ParamDomainType { get; set; }

        /// <summary>
        /// Field a list parameter takes its values from, e.g. "[q1].[Field]".
        /// </summary>
        [XmlAttribute("source-field")]
        public string SourceObjectUid { get; set; }

        /// <summary>
        /// Null when the column has no calculation element.
        /// </summary>
        [XmlElement("calculation")]
        public DataSourceColumnCalculation DataSourceColumnCalculation { get; set; }
    }

    public class DataSourceColumnCalculation
    {
        /// <summary>
        /// The formula is kept as raw text; nothing here parses it or resolves the field names
        /// inside it.
        /// </summary>
        [XmlAttribute("formula")]
        public string Formule { get; set; }

        [XmlAttribute("column")]
        public string Column { get; set; }
    }

    /// <summary>
    /// A published view of the REST API list.
    /// </summary>
    [XmlType("workbookView")]
    public class View : global::Tableau.XmlEntity.Api.View
    {
    }
}

namespace CalreVik.Connectivity.Tableau.XmlEntity.Workbook.Worksheets
{
    public class Worksheets
    {
        [XmlElement("worksheet")]
        public List<WorkSheet> WorkSheet { get; set; } = new List<WorkSheet>();
    }

    public class WorkSheet
    {
        [XmlAttribute("name")]
        public string Name { get; set; }

        [XmlElement("table")]
        public List<WorkSheetTable> WorkSheetTable { get; set; } = new List<WorkSheetTable>();

        /// <summary>
        /// Null when the worksheet has no simple-id element, so reading Uid needs a null check.
        /// </summary>
        [XmlElement("simple-id")]
        public SimpleId SimpleId { get; set; }
    }

    public class SimpleId
    {
        [XmlAttribute("uuid")]
        public string Uid { get; set; }
    }

    public class WorkSheetTable
    {
        [XmlElement("view")]
        public WorkSheetView WorkSheetView { get; set; } = new WorkSheetView();
    }

    public class WorkSheetView
    {
        [XmlElement("datasource-dependencies")]
        public List<WorkSheetDataSourceDependencies> DataSourceDependencies { get; set; } = new List<WorkSheetDataSourceDependencies>();
    }

    public class WorkSheetDataSourceDependencies
    {
        /// <summary>
        /// Nothing in these classes links this text to a Datasource; it is kept exactly as written.
        /// </summary>
        [XmlAttribute("datasource")]
        public string DataSourceReference { get; set; }

        [XmlElement("column")]
        public List<WorkSheetColumn> Column { get; set; } = new List<WorkSheetColumn>();
    }

    public class WorkSheetColumn
    {
        [XmlAttribute("name")]
        public string Name { get; set; }

        [XmlAttribute("caption")]
        public string Caption { get; set; }
    }
}

namespace CalreVik.Connectivity.Tableau.XmlEntity.Workbook.Dashboards
{
    public class Dashboards
    {
        [XmlElement("dashboard")]
        public List<Dashboard> Dashboard { get; set; } = new List<Dashboard>();
    }

    public class Dashboard
    {
        [XmlAttribute("name")]
        public string Name { get; set; }

        [XmlAttribute("type")]
        public string Type { get; set; }

        [XmlElement("simple-id")]
        public SimpleId SimpleId { get; set; }
    }
}

namespace CalreVik.Connectivity.Tableau.XmlEntity.Workbook.Windows
{
    public class Windows
    {
        [XmlElement("window")]
        public List<Window> Window { get; set; } = new List<Window>();
    }

    public class Window
    {
        [XmlAttribute("class")]
        public string Class { get; set; }

        [XmlAttribute("name")]
        public string Name { get; set; }

        /// <summary>
        /// An absent attribute reads as false, so only windows marked hidden report true.
        /// </summary>
        [XmlAttribute("hidden")]
        public bool Hidden { get; set; }

        [XmlElement("viewpoints")]
        public ViewPoints ViewPoints { get; set; }
    }

    public class ViewPoints
    {
        [XmlElement("viewpoint")]
        public List<ViewPoint> ViewPoint { get; set; } = new List<ViewPoint>();
    }

    public class ViewPoint
    {
        [XmlAttribute("name")]
        public string Name { get; set; }
    }
}
