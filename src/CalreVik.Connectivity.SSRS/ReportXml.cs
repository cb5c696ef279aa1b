/*
 * Turns a report definition XML string into a tree of plain objects. GetReportXml builds an
 * XmlSerializer for the Report type with an overridden root element name and namespace. The
 * serializer then walks the document top-down, filling each nested class from the child elements
 * and attributes named by the attributes on its properties. Report reaches data sources, data
 * sets, parameters, page settings and a body whose items are a tablix and a chart, each of which
 * nests further classes. The classes share no state and hold only what the XML supplies, and
 * XmlSerializer skips elements not declared here instead of rejecting them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace CalreVik.Connectivity.SSRS
{
    /// <summary>
    /// Acts as a container: the static GetReportXml is the entry point and every mapped element
    /// type is nested inside, so outside code refers to them as ReportXml.Report, ReportXml.Tablix
    /// and so on.
    /// </summary>
    public class ReportXml
    {
        /// <summary>
        /// Deserializes the whole string in one pass and returns the Report root, building a fresh
        /// serializer on every call. A null xml makes the StringReader constructor throw
        /// ArgumentNullException. Malformed XML, or a root element whose name or namespace differs
        /// from the one set below, makes Deserialize throw InvalidOperationException.
        /// </summary>
        public static Report GetReportXml(string xml)
        {
            // The override is needed because the XmlRoot on the Report class names only the
            // element, with no namespace. An XmlRootAttribute passed to the serializer constructor
            // replaces the class-level root when matching the outermost element.
            XmlRootAttribute xRoot = new XmlRootAttribute();
            xRoot.ElementName = "Report";
            // Compared exactly against the namespace of the document's root element. A definition
            // written against any other namespace string is rejected at the root instead of being
            // partly read.
            xRoot.Namespace = "http://schemas.microsoft.com/sqlserver/reporting/2008/01/reportdefinition";
            XmlSerializer serializer = new XmlSerializer(typeof(Report), xRoot);
            xRoot.IsNullable = true;
            // Now, call Deserialize method to get the object value

            using (StringReader reader = new StringReader(xml))
            {
                // Deserialize returns object, and the cast matches the type given to the
                // serializer above. The using block disposes the reader whether the call returns
                // or throws.
                return (Report)serializer.Deserialize(reader);
            }
        }

        /// <summary>
        /// The XmlRoot attributes on this and the other nested classes only matter when that class
        /// is the serializer's root type. Here only Report is, so element names are matched through
        /// the XmlElement attributes on the properties that refer to each class.
        /// </summary>
        [XmlRoot(ElementName = "DataSources")]
        public class DataSources
        {

            /// <summary>
            /// XmlElement on a List flattens the collection: each repeated DataSource sibling
            /// becomes one list entry in document order, with no extra wrapper element expected
            /// between DataSources and its items.
            /// </summary>
            [XmlElement(ElementName = "DataSource")]
            public List<DataSource> DataSource { get; set; }
        }

        /// <summary>
        /// Name is read from an XML attribute, while the reference, ID and connection details come
        /// from child elements. Any child the definition leaves out stays null on the object.
        /// </summary>
        [XmlRoot(ElementName = "DataSource")]
        public class DataSource
        {

            [XmlElement(ElementName = "DataSourceReference")]
            public string DataSourceReference { get; set; }

            [XmlElement(ElementName = "DataSourceID")]
            public string DataSourceID { get; set; }

            [XmlElement(ElementName = "ConnectionProperties")]
            public ConnectionProperties ConnectionProperties { get; set; }

            [XmlAttribute(AttributeName = "Name")]
            public string Name { get; set; }
        }

        /// <summary>
        /// Every member is a string, including IntegratedSecurity. Text such as "true" reaches
        /// callers unparsed, and no value here can make deserialization fail.
        /// </summary>
        [XmlRoot(ElementName = "ConnectionProperties")]
        public class ConnectionProperties
        {
            [XmlElement(ElementName = "DataProvider")]
            public string DataProvider { get; set; }

            /// <summary>
            /// Kept as one raw string; nothing in this class splits it into key and value pairs.
            /// </summary>
            [XmlElement(ElementName = "ConnectString")]
            public string ConnectString { get; set; }

            [XmlElement(ElementName = "IntegratedSecurity")]
            public string IntegratedSecurity { get; set; }
        }

        [XmlRoot(ElementName = "Fields")]
        public class Fields
        {

            /// <summary>
            /// Repeated Field siblings fill this list in the order they appear, one entry per field
            /// of the data set.
            /// </summary>
            [XmlElement(ElementName = "Field")]
            public List<Field> Field { get; set; }
        }

        /// <summary>
        /// Name comes from an attribute and the other two members from child elements. TypeName
        /// stays as the written type text and is never resolved to a runtime Type.
        /// </summary>
        [XmlRoot(ElementName = "Field")]
        public class Field
        {

            [XmlElement(ElementName = "DataField")]
            public string DataField { get; set; }

            [XmlElement(ElementName = "TypeName")]
            public string TypeName { get; set; }

            [XmlAttribute(AttributeName = "Name")]
            public string Name { get; set; }
        }

        /// <summary>
        /// The link to a data source is only the DataSourceName string. Tying a query to its
        /// DataSource means comparing that text with DataSource.Name, since no object reference is
        /// built.
        /// </summary>
        [XmlRoot(ElementName = "Query")]
        public class Query
        {

            [XmlElement(ElementName = "DataSourceName")]
            public string DataSourceName { get; set; }

            [XmlElement(ElementName = "CommandType")]
            public string CommandType { get; set; }

            [XmlElement(ElementName = "CommandText")]
            public string CommandText { get; set; }

            /// <summary>
            /// Parameters nest one level deeper: QueryParameters wraps a list, so the path is
            /// Query.QueryParameters.QueryParameter[i].
            /// </summary>
            [XmlElement(ElementName = "QueryParameters")]
            public QueryParameters QueryParameters { get; set; }

            /// <summary>
            /// Parsed as xs:boolean, so true, false, 1 and 0 are accepted. An absent element leaves
            /// false, and any other text fails the whole deserialization.
            /// </summary>
            [XmlElement(ElementName = "UseGenericDesigner")]
            public bool UseGenericDesigner { get; set; }
        }

        [XmlRoot(ElementName = "QueryParameter")]
        public class QueryParameter
        {

            /// <summary>
            /// Value keeps the parameter's text as written, whether a literal or an expression,
            /// because nothing here evaluates it.
            /// </summary>
            [XmlElement(ElementName = "Value")]
            public string Value { get; set; }

            [XmlAttribute(AttributeName = "Name")]
            public string Name { get; set; }
        }

        [XmlRoot(ElementName = "QueryParameters")]
        public class QueryParameters
        {

            [XmlElement(ElementName = "QueryParameter")]
            public List<QueryParameter> QueryParameter { get; set; }
        }

        /// <summary>
        /// Groups the field list and the query for one named data set. Text receives character data
        /// placed directly inside the DataSet element between its children, not the text of those
        /// children.
        /// </summary>
        [XmlRoot(ElementName = "DataSet")]
        public class DataSet
        {

            [XmlElement(ElementName = "Fields")]
            public Fields Fields { get; set; }

            [XmlElement(ElementName = "Query")]
            public Query Query { get; set; }

            [XmlAttribute(AttributeName = "Name")]
            public string Name { get; set; }

            [XmlText]
            public string Text { get; set; }
        }

        [XmlRoot(ElementName = "DataSets")]
        public class DataSets
        {

            /// <summary>
            /// Collects every DataSet sibling, so a report with several data sets yields one entry
            /// per set in document order.
            /// </summary>
            [XmlElement(ElementName = "DataSet")]
            public List<DataSet> DataSet { get; set; }

        }

        /// <summary>
        /// Shared by text runs, paragraphs, textboxes, borders' owners, chart titles, axes and
        /// more. Every value member is a string, so units and colours arrive exactly as written;
        /// for example, a PaddingLeft of 2pt stays the text "2pt" and nothing converts it.
        /// </summary>
        [XmlRoot(ElementName = "Style")]
        public class Style
        {

            [XmlElement(ElementName = "FontWeight")]
            public string FontWeight { get; set; }

            [XmlElement(ElementName = "TextAlign")]
            public string TextAlign { get; set; }

            /// <summary>
            /// The only nested object inside Style. Border's own Style member is a plain string,
            /// not another Style object.
            /// </summary>
            [XmlElement(ElementName = "Border")]
            public Border Border { get; set; }

            [XmlElement(ElementName = "PaddingLeft")]
            public string PaddingLeft { get; set; }

            [XmlElement(ElementName = "PaddingRight")]
            public string PaddingRight { get; set; }

            [XmlElement(ElementName = "PaddingTop")]
            public string PaddingTop { get; set; }

            [XmlElement(ElementName = "PaddingBottom")]
            public string PaddingBottom { get; set; }

            [XmlElement(ElementName = "Format")]
            public string Format { get; set; }

            [XmlElement(ElementName = "Color")]
            public string Color { get; set; }

            [XmlElement(ElementName = "FontSize")]
            public string FontSize { get; set; }

            [XmlElement(ElementName = "BackgroundGradientType")]
            public string BackgroundGradientType { get; set; }

            [XmlElement(ElementName = "BackgroundColor")]
            public string BackgroundColor { get; set; }

            [XmlElement(ElementName = "VerticalAlign")]
            public string VerticalAlign { get; set; }
        }

        [XmlRoot(ElementName = "TextRun")]
        public class TextRun
        {

            /// <summary>
            /// The run's content is kept as text, whether a literal caption or an expression, and
            /// is never evaluated here.
            /// </summary>
            [XmlElement(ElementName = "Value")]
            public string Value { get; set; }

            [XmlElement(ElementName = "Style")]
            public Style Style { get; set; }
        }

        /// <summary>
        /// Holds a single TextRun, unlike Paragraphs, whose Paragraph member is a list. One run
        /// object is stored per TextRuns element.
        /// </summary>
        [XmlRoot(ElementName = "TextRuns")]
        public class TextRuns
        {

            [XmlElement(ElementName = "TextRun")]
            public TextRun TextRun { get; set; }
        }

        /// <summary>
        /// Style can sit at two levels: on the paragraph here and on each TextRun inside it. Each
        /// level is read independently and neither is merged into the other.
        /// </summary>
        [XmlRoot(ElementName = "Paragraph")]
        public class Paragraph
        {

            [XmlElement(ElementName = "TextRuns")]
            public TextRuns TextRuns { get; set; }

            [XmlElement(ElementName = "LeftIndent")]
            public string LeftIndent { get; set; }

            [XmlElement(ElementName = "HangingIndent")]
            public string HangingIndent { get; set; }

            [XmlElement(ElementName = "Style")]
            public Style Style { get; set; }
        }

        [XmlRoot(ElementName = "Paragraphs")]
        public class Paragraphs
        {

            /// <summary>
            /// Multiple Paragraph siblings under one Paragraphs element each become an entry, in
            /// the order they appear.
            /// </summary>
            [XmlElement(ElementName = "Paragraph")]
            public List<Paragraph> Paragraph { get; set; }
        }

        [XmlRoot(ElementName = "Border")]
        public class Border
        {

            [XmlElement(ElementName = "Color")]
            public string Color { get; set; }

            [XmlElement(ElementName = "Style")]
            public string Style { get; set; }
        }

        /// <summary>
        /// CanGrow and KeepTogether follow the xs:boolean rules: an absent element leaves false and
        /// unrecognised text fails deserialization. DefaultName and the Name attribute are read
        /// separately and are not required to agree.
        /// </summary>
        [XmlRoot(ElementName = "Textbox")]
        public class Textbox
        {

            [XmlElement(ElementName = "CanGrow")]
            public bool CanGrow { get; set; }

            [XmlElement(ElementName = "KeepTogether")]
            public bool KeepTogether { get; set; }

            [XmlElement(ElementName = "Paragraphs")]
            public Paragraphs Paragraphs { get; set; }

            [XmlElement(ElementName = "DefaultName")]
            public string DefaultName { get; set; }

            [XmlElement(ElementName = "Style")]
            public Style Style { get; set; }

            [XmlAttribute(AttributeName = "Name")]
            public string Name { get; set; }

            [XmlText]
            public string Text { get; set; }
        }

        /// <summary>
        /// The same class holds the content of corner cells, body cells and header cells. Whichever
        /// of Textbox or Chart is absent stays null, so callers check both before use.
        /// </summary>
        [XmlRoot(ElementName = "CellContents")]
        public class CellContents
        {

            [XmlElement(ElementName = "Textbox")]
            public Textbox Textbox { get; set; }

            [XmlElement(ElementName = "Chart")]
            public Chart Chart { get; set; }
        }

        [XmlRoot(ElementName = "TablixCornerCell")]
        public class TablixCornerCell
        {

            [XmlElement(ElementName = "CellContents")]
            public CellContents CellContents { get; set; }
        }

        [XmlRoot(ElementName = "TablixCornerRow")]
        public class TablixCornerRow
        {

            /// <summary>
            /// A corner row keeps a list of cells, but TablixCornerRows keeps only one row object.
            /// The corner is therefore read as a single row of cells.
            /// </summary>
            [XmlElement(ElementName = "TablixCornerCell")]
            public List<TablixCornerCell> TablixCornerCell { get; set; }
        }

        [XmlRoot(ElementName = "TablixCornerRows")]
        public class TablixCornerRows
        {

            [XmlElement(ElementName = "TablixCornerRow")]
            public TablixCornerRow TablixCornerRow { get; set; }
        }

        [XmlRoot(ElementName = "TablixCorner")]
        public class TablixCorner
        {

            [XmlElement(ElementName = "TablixCornerRows")]
            public TablixCornerRows TablixCornerRows { get; set; }
        }

        [XmlRoot(ElementName = "TablixColumn")]
        public class TablixColumn
        {

            /// <summary>
            /// Width stays a string with its unit, so comparing or summing widths needs the unit
            /// parsed out first.
            /// </summary>
            [XmlElement(ElementName = "Width")]
            public string Width { get; set; }
        }

        [XmlRoot(ElementName = "TablixColumns")]
        public class TablixColumns
        {

            /// <summary>
            /// Every TablixColumn sibling becomes an entry, giving one width per body column in
            /// document order.
            /// </summary>
            [XmlElement(ElementName = "TablixColumn")]
            public List<TablixColumn> TablixColumn { get; set; }
        }

        [XmlRoot(ElementName = "TablixCell")]
        public class TablixCell
        {

            [XmlElement(ElementName = "CellContents")]
            public CellContents CellContents { get; set; }
        }

        /// <summary>
        /// Holds one GroupExpression string, read as a single value and not a list.
        /// </summary>
        [XmlRoot(ElementName = "GroupExpressions")]
        public class GroupExpressions
        {

            [XmlElement(ElementName = "GroupExpression")]
            public string GroupExpression { get; set; }
        }

        /// <summary>
        /// Reused by both chart members and tablix members. Name is the group's XML attribute, and
        /// Text catches any loose character data inside the Group element.
        /// </summary>
        [XmlRoot(ElementName = "Group")]
        public class Group
        {

            [XmlElement(ElementName = "GroupExpressions")]
            public GroupExpressions GroupExpressions { get; set; }

            [XmlAttribute(AttributeName = "Name")]
            public string Name { get; set; }

            [XmlText]
            public string Text { get; set; }
        }

        [XmlRoot(ElementName = "ChartMember")]
        public class ChartMember
        {

            /// <summary>
            /// A member may carry a Group, a Label or both; a missing child leaves that property
            /// null.
            /// </summary>
            [XmlElement(ElementName = "Group")]
            public Group Group { get; set; }

            [XmlElement(ElementName = "Label")]
            public string Label { get; set; }
        }

        [XmlRoot(ElementName = "ChartMembers")]
        public class ChartMembers
        {

            [XmlElement(ElementName = "ChartMember")]
            public List<ChartMember> ChartMember { get; set; }
        }

        /// <summary>
        /// Category hierarchy keeps a list of ChartMembers wrappers, while the series hierarchy
        /// below keeps just one. Code walking both must treat them differently.
        /// </summary>
        [XmlRoot(ElementName = "ChartCategoryHierarchy")]
        public class ChartCategoryHierarchy
        {

            [XmlElement(ElementName = "ChartMembers")]
            public List<ChartMembers> ChartMembers { get; set; }
        }

        [XmlRoot(ElementName = "ChartSeriesHierarchy")]
        public class ChartSeriesHierarchy
        {

            [XmlElement(ElementName = "ChartMembers")]
            public ChartMembers ChartMembers { get; set; }
        }

        [XmlRoot(ElementName = "ChartDataPointValues")]
        public class ChartDataPointValues
        {

            /// <summary>
            /// The data point's value stays as text, typically an expression, and is not converted
            /// to a number here.
            /// </summary>
            [XmlElement(ElementName = "Y")]
            public string Y { get; set; }
        }

        [XmlRoot(ElementName = "ChartDataLabel")]
        public class ChartDataLabel
        {

            /// <summary>
            /// Typed as object instead of Style, so the nested Style element is not mapped onto the
            /// Style class. XmlSerializer hands its content back as raw XML nodes, and callers must
            /// inspect those nodes themselves.
            /// </summary>
            [XmlElement(ElementName = "Style")]
            public object Style { get; set; }
        }

        [XmlRoot(ElementName = "ChartMarker")]
        public class ChartMarker
        {

            [XmlElement(ElementName = "Style")]
            public object Style { get; set; }
        }

        [XmlRoot(ElementName = "ChartDataPoint")]
        public class ChartDataPoint
        {

            /// <summary>
            /// Each data point reads its value, label, marker and output setting from separate
            /// child elements. Any that are absent stay null.
            /// </summary>
            [XmlElement(ElementName = "ChartDataPointValues")]
            public ChartDataPointValues ChartDataPointValues { get; set; }

            [XmlElement(ElementName = "ChartDataLabel")]
            public ChartDataLabel ChartDataLabel { get; set; }

            /// <summary>
            /// Also typed as object, so per-point style arrives as raw nodes like the label and
            /// marker styles.
            /// </summary>
            [XmlElement(ElementName = "Style")]
            public object Style { get; set; }

            [XmlElement(ElementName = "ChartMarker")]
            public ChartMarker ChartMarker { get; set; }

            [XmlElement(ElementName = "DataElementOutput")]
            public string DataElementOutput { get; set; }
        }

        [XmlRoot(ElementName = "ChartDataPoints")]
        public class ChartDataPoints
        {

            /// <summary>
            /// One entry per ChartDataPoint sibling, in document order.
            /// </summary>
            [XmlElement(ElementName = "ChartDataPoint")]
            public List<ChartDataPoint> ChartDataPoint { get; set; }
        }

        /// <summary>
        /// Uses the same ChartMarker and ChartDataLabel classes as a data point, so their raw-node
        /// style handling applies here too.
        /// </summary>
        [XmlRoot(ElementName = "ChartEmptyPoints")]
        public class ChartEmptyPoints
        {

            [XmlElement(ElementName = "Style")]
            public object Style { get; set; }

            [XmlElement(ElementName = "ChartMarker")]
            public ChartMarker ChartMarker { get; set; }

            [XmlElement(ElementName = "ChartDataLabel")]
            public ChartDataLabel ChartDataLabel { get; set; }
        }

        [XmlRoot(ElementName = "ChartSmartLabel")]
        public class ChartSmartLabel
        {

            /// <summary>
            /// Both settings stay strings; MinMovingDistance keeps any unit suffix as written.
            /// </summary>
            [XmlElement(ElementName = "CalloutLineColor")]
            public string CalloutLineColor { get; set; }

            [XmlElement(ElementName = "MinMovingDistance")]
            public string MinMovingDistance { get; set; }
        }

        /// <summary>
        /// Axis links are plain names in ValueAxisName and CategoryAxisName. Matching them against
        /// ChartAxis.Name finds the axes, because no object reference is built.
        /// </summary>
        [XmlRoot(ElementName = "ChartSeries")]
        public class ChartSeries
        {

            [XmlElement(ElementName = "ChartDataPoints")]
            public ChartDataPoints ChartDataPoints { get; set; }

            [XmlElement(ElementName = "Style")]
            public object Style { get; set; }

            [XmlElement(ElementName = "ChartEmptyPoints")]
            public ChartEmptyPoints ChartEmptyPoints { get; set; }

            [XmlElement(ElementName = "ValueAxisName")]
            public string ValueAxisName { get; set; }

            [XmlElement(ElementName = "CategoryAxisName")]
            public string CategoryAxisName { get; set; }

            [XmlElement(ElementName = "ChartSmartLabel")]
            public ChartSmartLabel ChartSmartLabel { get; set; }

            [XmlAttribute(AttributeName = "Name")]
            public string Name { get; set; }

            [XmlText]
            public string Text { get; set; }

            /// <summary>
            /// Declared after the XmlText and attribute members, but declaration order does not
            /// limit where Type may appear among the children, since no Order is set on any member.
            /// </summary>
            [XmlElement(ElementName = "Type")]
            public string Type { get; set; }
        }

        [XmlRoot(ElementName = "ChartSeriesCollection")]
        public class ChartSeriesCollection
        {

            /// <summary>
            /// Every ChartSeries sibling becomes an entry, so a chart with several series keeps
            /// them all.
            /// </summary>
            [XmlElement(ElementName = "ChartSeries")]
            public List<ChartSeries> ChartSeries { get; set; }
        }

        [XmlRoot(ElementName = "ChartData")]
        public class ChartData
        {

            [XmlElement(ElementName = "ChartSeriesCollection")]
            public ChartSeriesCollection ChartSeriesCollection { get; set; }
        }

        [XmlRoot(ElementName = "ChartAxisTitle")]
        public class ChartAxisTitle
        {

            /// <summary>
            /// Caption is typed as object, so a caption containing only text still comes back in
            /// XmlSerializer's untyped form and not as a string. ChartNoDataMessage and ChartTitle,
            /// by contrast, read Caption as a string.
            /// </summary>
            [XmlElement(ElementName = "Caption")]
            public object Caption { get; set; }

            [XmlElement(ElementName = "Style")]
            public Style Style { get; set; }
        }

        [XmlRoot(ElementName = "ChartMajorGridLines")]
        public class ChartMajorGridLines
        {

            /// <summary>
            /// Enabled is kept as text, unlike the bool members elsewhere, so any value the XML
            /// contains is accepted without parsing.
            /// </summary>
            [XmlElement(ElementName = "Enabled")]
            public string Enabled { get; set; }

            [XmlElement(ElementName = "Style")]
            public Style Style { get; set; }
        }

        [XmlRoot(ElementName = "ChartMinorGridLines")]
        public class ChartMinorGridLines
        {

            [XmlElement(ElementName = "Style")]
            public Style Style { get; set; }
        }

        [XmlRoot(ElementName = "ChartMinorTickMarks")]
        public class ChartMinorTickMarks
        {

            /// <summary>
            /// Parsed as xs:double with culture-independent rules, so "0.5" reads the same under
            /// any locale. An absent element leaves 0, and non-numeric text fails the whole
            /// deserialization.
            /// </summary>
            [XmlElement(ElementName = "Length")]
            public double Length { get; set; }
        }

        /// <summary>
        /// One class serves both category and value axes. The three double members follow the same
        /// parse rules as Length, and an absent element leaves 0, which cannot be told apart from
        /// an explicit 0.
        /// </summary>
        [XmlRoot(ElementName = "ChartAxis")]
        public class ChartAxis
        {

            [XmlElement(ElementName = "Visible")]
            public string Visible { get; set; }

            [XmlElement(ElementName = "Style")]
            public Style Style { get; set; }

            [XmlElement(ElementName = "ChartAxisTitle")]
            public ChartAxisTitle ChartAxisTitle { get; set; }

            [XmlElement(ElementName = "ChartMajorGridLines")]
            public ChartMajorGridLines ChartMajorGridLines { get; set; }

            [XmlElement(ElementName = "ChartMinorGridLines")]
            public ChartMinorGridLines ChartMinorGridLines { get; set; }

            [XmlElement(ElementName = "ChartMinorTickMarks")]
            public ChartMinorTickMarks ChartMinorTickMarks { get; set; }

            [XmlElement(ElementName = "CrossAt")]
            public double CrossAt { get; set; }

            [XmlElement(ElementName = "Minimum")]
            public double Minimum { get; set; }

            [XmlElement(ElementName = "Maximum")]
            public double Maximum { get; set; }

            [XmlAttribute(AttributeName = "Name")]
            public string Name { get; set; }

            [XmlText]
            public string Text { get; set; }

            [XmlElement(ElementName = "Location")]
            public string Location { get; set; }

            /// <summary>
            /// Refers to a class declared later in the file; C# resolves nested types regardless of
            /// declaration order.
            /// </summary>
            [XmlElement(ElementName = "ChartMajorTickMarks")]
            public ChartMajorTickMarks ChartMajorTickMarks { get; set; }
        }

        [XmlRoot(ElementName = "ChartCategoryAxes")]
        public class ChartCategoryAxes
        {

            /// <summary>
            /// Category axes are a list, so a chart may define several, and each series picks one
            /// by name.
            /// </summary>
            [XmlElement(ElementName = "ChartAxis")]
            public List<ChartAxis> ChartAxis { get; set; }
        }

        [XmlRoot(ElementName = "ChartMajorTickMarks")]
        public class ChartMajorTickMarks
        {

            [XmlElement(ElementName = "Type")]
            public string Type { get; set; }
        }

        [XmlRoot(ElementName = "ChartValueAxes")]
        public class ChartValueAxes
        {

            /// <summary>
            /// Value axes are read the same way as category axes, into the same ChartAxis class.
            /// </summary>
            [XmlElement(ElementName = "ChartAxis")]
            public List<ChartAxis> ChartAxis { get; set; }
        }

        [XmlRoot(ElementName = "ChartArea")]
        public class ChartArea
        {

            [XmlElement(ElementName = "ChartCategoryAxes")]
            public ChartCategoryAxes ChartCategoryAxes { get; set; }

            [XmlElement(ElementName = "ChartValueAxes")]
            public ChartValueAxes ChartValueAxes { get; set; }

            [XmlElement(ElementName = "Style")]
            public Style Style { get; set; }

            [XmlAttribute(AttributeName = "Name")]
            public string Name { get; set; }

            [XmlText]
            public string Text { get; set; }
        }

        [XmlRoot(ElementName = "ChartAreas")]
        public class ChartAreas
        {

            /// <summary>
            /// Only one ChartArea is stored per ChartAreas element.
            /// </summary>
            [XmlElement(ElementName = "ChartArea")]
            public ChartArea ChartArea { get; set; }
        }

        [XmlRoot(ElementName = "ChartBorderSkin")]
        public class ChartBorderSkin
        {

            [XmlElement(ElementName = "Style")]
            public Style Style { get; set; }
        }

        [XmlRoot(ElementName = "ChartNoDataMessage")]
        public class ChartNoDataMessage
        {

            [XmlElement(ElementName = "Caption")]
            public string Caption { get; set; }

            [XmlElement(ElementName = "Style")]
            public Style Style { get; set; }

            [XmlAttribute(AttributeName = "Name")]
            public string Name { get; set; }

            [XmlText]
            public string Text { get; set; }
        }

        /// <summary>
        /// The same class is filled whether the chart sits directly in ReportItems or inside a
        /// tablix cell's CellContents. DataSetName links it to a DataSet by name only.
        /// </summary>
        [XmlRoot(ElementName = "Chart")]
        public class Chart
        {

            [XmlElement(ElementName = "ChartCategoryHierarchy")]
            public ChartCategoryHierarchy ChartCategoryHierarchy { get; set; }

            [XmlElement(ElementName = "ChartSeriesHierarchy")]
            public ChartSeriesHierarchy ChartSeriesHierarchy { get; set; }

            [XmlElement(ElementName = "ChartData")]
            public ChartData ChartData { get; set; }

            [XmlElement(ElementName = "ChartAreas")]
            public ChartAreas ChartAreas { get; set; }

            [XmlElement(ElementName = "Palette")]
            public string Palette { get; set; }

            [XmlElement(ElementName = "ChartBorderSkin")]
            public ChartBorderSkin ChartBorderSkin { get; set; }

            [XmlElement(ElementName = "ChartNoDataMessage")]
            public ChartNoDataMessage ChartNoDataMessage { get; set; }

            [XmlElement(ElementName = "DataSetName")]
            public string DataSetName { get; set; }

            [XmlElement(ElementName = "Style")]
            public Style Style { get; set; }

            [XmlAttribute(AttributeName = "Name")]
            public string Name { get; set; }

            [XmlText]
            public string Text { get; set; }

            [XmlElement(ElementName = "ChartLegends")]
            public ChartLegends ChartLegends { get; set; }

            [XmlElement(ElementName = "ChartTitles")]
            public ChartTitles ChartTitles { get; set; }

            [XmlElement(ElementName = "Top")]
            public string Top { get; set; }

            [XmlElement(ElementName = "Height")]
            public string Height { get; set; }

            [XmlElement(ElementName = "Width")]
            public string Width { get; set; }

            /// <summary>
            /// Parsed as xs:int: an absent element leaves 0, and non-integer text such as "1.5"
            /// fails deserialization.
            /// </summary>
            [XmlElement(ElementName = "ZIndex")]
            public int ZIndex { get; set; }
        }

        [XmlRoot(ElementName = "TablixCells")]
        public class TablixCells
        {

            /// <summary>
            /// One entry per TablixCell sibling in the row, in the order written.
            /// </summary>
            [XmlElement(ElementName = "TablixCell")]
            public List<TablixCell> TablixCell { get; set; }
        }

        [XmlRoot(ElementName = "TablixRow")]
        public class TablixRow
        {

            /// <summary>
            /// Row height stays a string with its unit, the same as column widths.
            /// </summary>
            [XmlElement(ElementName = "Height")]
            public string Height { get; set; }

            [XmlElement(ElementName = "TablixCells")]
            public TablixCells TablixCells { get; set; }
        }

        [XmlRoot(ElementName = "TablixRows")]
        public class TablixRows
        {

            [XmlElement(ElementName = "TablixRow")]
            public List<TablixRow> TablixRow { get; set; }
        }

        /// <summary>
        /// Column widths and rows are kept as two separate lists under the body. Each row carries
        /// its own cell list.
        /// </summary>
        [XmlRoot(ElementName = "TablixBody")]
        public class TablixBody
        {

            [XmlElement(ElementName = "TablixColumns")]
            public TablixColumns TablixColumns { get; set; }

            [XmlElement(ElementName = "TablixRows")]
            public TablixRows TablixRows { get; set; }
        }

        [XmlRoot(ElementName = "TablixHeader")]
        public class TablixHeader
        {

            [XmlElement(ElementName = "Size")]
            public string Size { get; set; }

            [XmlElement(ElementName = "CellContents")]
            public CellContents CellContents { get; set; }
        }

        [XmlRoot(ElementName = "TablixMembers")]
        public class TablixMembers
        {

            /// <summary>
            /// TablixMember contains TablixMembers, which contains a list of TablixMember. The tree
            /// therefore nests as deep as the XML does, both for column and row hierarchies.
            /// </summary>
            [XmlElement(ElementName = "TablixMember")]
            public List<TablixMember> TablixMember { get; set; }
        }

        [XmlRoot(ElementName = "TablixMember")]
        public class TablixMember
        {

            /// <summary>
            /// Each member may carry a header, child members, visibility, a group and sort
            /// expressions. Children the XML omits stay null, so recursion over the tree must stop
            /// when TablixMembers is null.
            /// </summary>
            [XmlElement(ElementName = "TablixHeader")]
            public TablixHeader TablixHeader { get; set; }

            [XmlElement(ElementName = "TablixMembers")]
            public TablixMembers TablixMembers { get; set; }

            [XmlElement(ElementName = "Visibility")]
            public Visibility Visibility { get; set; }

            [XmlElement(ElementName = "Group")]
            public Group Group { get; set; }

            [XmlElement(ElementName = "SortExpressions")]
            public SortExpressions SortExpressions { get; set; }
        }

        [XmlRoot(ElementName = "Visibility")]
        public class Visibility
        {

            /// <summary>
            /// Hidden stays a string, so an expression or a literal true or false is kept as
            /// written without evaluation.
            /// </summary>
            [XmlElement(ElementName = "Hidden")]
            public string Hidden { get; set; }
        }

        [XmlRoot(ElementName = "TablixColumnHierarchy")]
        public class TablixColumnHierarchy
        {

            [XmlElement(ElementName = "TablixMembers")]
            public TablixMembers TablixMembers { get; set; }
        }

        [XmlRoot(ElementName = "SortExpression")]
        public class SortExpression
        {

            [XmlElement(ElementName = "Value")]
            public string Value { get; set; }
        }

        [XmlRoot(ElementName = "SortExpressions")]
        public class SortExpressions
        {

            /// <summary>
            /// Holds a single SortExpression; only one object is stored per SortExpressions
            /// element.
            /// </summary>
            [XmlElement(ElementName = "SortExpression")]
            public SortExpression SortExpression { get; set; }
        }

        [XmlRoot(ElementName = "TablixRowHierarchy")]
        public class TablixRowHierarchy
        {

            [XmlElement(ElementName = "TablixMembers")]
            public TablixMembers TablixMembers { get; set; }
        }

        /// <summary>
        /// Layout sizes are strings with units, and DataSetName links the tablix to a DataSet by
        /// name only. The corner, body and both hierarchies are filled from their own child
        /// elements.
        /// </summary>
        [XmlRoot(ElementName = "Tablix")]
        public class Tablix
        {

            [XmlElement(ElementName = "TablixCorner")]
            public TablixCorner TablixCorner { get; set; }

            [XmlElement(ElementName = "TablixBody")]
            public TablixBody TablixBody { get; set; }

            [XmlElement(ElementName = "TablixColumnHierarchy")]
            public TablixColumnHierarchy TablixColumnHierarchy { get; set; }

            [XmlElement(ElementName = "TablixRowHierarchy")]
            public TablixRowHierarchy TablixRowHierarchy { get; set; }

            [XmlElement(ElementName = "DataSetName")]
            public string DataSetName { get; set; }

            [XmlElement(ElementName = "Top")]
            public string Top { get; set; }

            [XmlElement(ElementName = "Height")]
            public string Height { get; set; }

            [XmlElement(ElementName = "Width")]
            public string Width { get; set; }

            [XmlElement(ElementName = "Style")]
            public Style Style { get; set; }

            [XmlAttribute(AttributeName = "Name")]
            public string Name { get; set; }

            [XmlText]
            public string Text { get; set; }
        }

        [XmlRoot(ElementName = "ChartLegendTitle")]
        public class ChartLegendTitle
        {

            /// <summary>
            /// Like the axis title, Caption is typed as object and arrives in untyped form, not as
            /// a string.
            /// </summary>
            [XmlElement(ElementName = "Caption")]
            public object Caption { get; set; }

            [XmlElement(ElementName = "Style")]
            public Style Style { get; set; }
        }

        [XmlRoot(ElementName = "ChartLegend")]
        public class ChartLegend
        {

            [XmlElement(ElementName = "Style")]
            public Style Style { get; set; }

            /// <summary>
            /// Legend title, separator colours and style are read as independent children; any not
            /// present stay null.
            /// </summary>
            [XmlElement(ElementName = "ChartLegendTitle")]
            public ChartLegendTitle ChartLegendTitle { get; set; }

            [XmlElement(ElementName = "HeaderSeparatorColor")]
            public string HeaderSeparatorColor { get; set; }

            [XmlElement(ElementName = "ColumnSeparatorColor")]
            public string ColumnSeparatorColor { get; set; }

            [XmlAttribute(AttributeName = "Name")]
            public string Name { get; set; }

            [XmlText]
            public string Text { get; set; }
        }

        [XmlRoot(ElementName = "ChartLegends")]
        public class ChartLegends
        {

            /// <summary>
            /// Only one ChartLegend is stored per ChartLegends element.
            /// </summary>
            [XmlElement(ElementName = "ChartLegend")]
            public ChartLegend ChartLegend { get; set; }
        }

        [XmlRoot(ElementName = "ChartTitle")]
        public class ChartTitle
        {

            /// <summary>
            /// Here Caption is a plain string, so its text is available directly, unlike the
            /// object-typed captions on axis and legend titles.
            /// </summary>
            [XmlElement(ElementName = "Caption")]
            public string Caption { get; set; }

            [XmlElement(ElementName = "Style")]
            public Style Style { get; set; }

            [XmlAttribute(AttributeName = "Name")]
            public string Name { get; set; }

            [XmlText]
            public string Text { get; set; }
        }

        [XmlRoot(ElementName = "ChartTitles")]
        public class ChartTitles
        {

            /// <summary>
            /// Only one ChartTitle is stored per ChartTitles element.
            /// </summary>
            [XmlElement(ElementName = "ChartTitle")]
            public ChartTitle ChartTitle { get; set; }
        }

        /// <summary>
        /// Holds at most one Tablix and one Chart, each as a single object. A body with several
        /// tablixes or charts is not kept as a list.
        /// </summary>
        [XmlRoot(ElementName = "ReportItems")]
        public class ReportItems
        {

            [XmlElement(ElementName = "Tablix")]
            public Tablix Tablix { get; set; }

            [XmlElement(ElementName = "Chart")]
            public Chart Chart { get; set; }
        }

        [XmlRoot(ElementName = "Body")]
        public class Body
        {

            [XmlElement(ElementName = "ReportItems")]
            public ReportItems ReportItems { get; set; }

            [XmlElement(ElementName = "Height")]
            public string Height { get; set; }

            /// <summary>
            /// Body style is typed as object, so it comes back as raw nodes instead of a Style
            /// instance.
            /// </summary>
            [XmlElement(ElementName = "Style")]
            public object Style { get; set; }
        }

        /// <summary>
        /// One class serves both default values and valid values. Both refer to a data set by
        /// DataSetName and name the value and label fields as strings.
        /// </summary>
        [XmlRoot(ElementName = "DataSetReference")]
        public class DataSetReference
        {

            [XmlElement(ElementName = "DataSetName")]
            public string DataSetName { get; set; }

            [XmlElement(ElementName = "ValueField")]
            public string ValueField { get; set; }

            [XmlElement(ElementName = "LabelField")]
            public string LabelField { get; set; }
        }

        [XmlRoot(ElementName = "DefaultValue")]
        public class DefaultValue
        {

            [XmlElement(ElementName = "DataSetReference")]
            public DataSetReference DataSetReference { get; set; }
        }

        [XmlRoot(ElementName = "ValidValues")]
        public class ValidValues
        {

            [XmlElement(ElementName = "DataSetReference")]
            public DataSetReference DataSetReference { get; set; }
        }

        [XmlRoot(ElementName = "ReportParameter")]
        public class ReportParameter
        {

            /// <summary>
            /// DataType and Prompt are kept as text. MultiValue follows the xs:boolean rules, so an
            /// absent element means false.
            /// </summary>
            [XmlElement(ElementName = "DataType")]
            public string DataType { get; set; }

            [XmlElement(ElementName = "DefaultValue")]
            public DefaultValue DefaultValue { get; set; }

            [XmlElement(ElementName = "Prompt")]
            public string Prompt { get; set; }

            [XmlElement(ElementName = "ValidValues")]
            public ValidValues ValidValues { get; set; }

            [XmlElement(ElementName = "MultiValue")]
            public bool MultiValue { get; set; }

            /// <summary>
            /// Name comes from the ReportParameter attribute, and Text catches any loose character
            /// data inside the element.
            /// </summary>
            [XmlAttribute(AttributeName = "Name")]
            public string Name { get; set; }

            [XmlText]
            public string Text { get; set; }
        }

        [XmlRoot(ElementName = "ReportParameters")]
        public class ReportParameters
        {

            /// <summary>
            /// One entry per ReportParameter sibling, in document order.
            /// </summary>
            [XmlElement(ElementName = "ReportParameter")]
            public List<ReportParameter> ReportParameter { get; set; }
        }

        [XmlRoot(ElementName = "Page")]
        public class Page
        {

            /// <summary>
            /// Page dimensions and margins are strings with units. The Style member is object-typed
            /// and arrives as raw nodes.
            /// </summary>
            [XmlElement(ElementName = "PageHeight")]
            public string PageHeight { get; set; }

            [XmlElement(ElementName = "PageWidth")]
            public string PageWidth { get; set; }

            [XmlElement(ElementName = "LeftMargin")]
            public string LeftMargin { get; set; }

            [XmlElement(ElementName = "RightMargin")]
            public string RightMargin { get; set; }

            [XmlElement(ElementName = "TopMargin")]
            public string TopMargin { get; set; }

            [XmlElement(ElementName = "BottomMargin")]
            public string BottomMargin { get; set; }

            [XmlElement(ElementName = "ColumnSpacing")]
            public string ColumnSpacing { get; set; }

            [XmlElement(ElementName = "Style")]
            public object Style { get; set; }
        }

        /// <summary>
        /// The root type passed to the serializer. Its XmlRoot names no namespace, so
        /// GetReportXml's override supplies the element name and namespace used to match the
        /// document's outer element.
        /// </summary>
        [XmlRoot(ElementName = "Report")]
        public class Report
        {

            [XmlElement(ElementName = "DataSources")]
            public DataSources DataSources { get; set; }

            [XmlElement(ElementName = "DataSets")]
            public DataSets DataSets { get; set; }

            [XmlElement(ElementName = "Body")]
            public Body Body { get; set; }

            [XmlElement(ElementName = "ReportParameters")]
            public ReportParameters ReportParameters { get; set; }

            [XmlElement(ElementName = "Width")]
            public string Width { get; set; }

            [XmlElement(ElementName = "Page")]
            public Page Page { get; set; }

            /// <summary>
            /// ReportID and ReportUnitType are child elements read as plain strings; an absent
            /// element leaves null.
            /// </summary>
            [XmlElement(ElementName = "ReportID")]
            public string ReportID { get; set; }

            [XmlElement(ElementName = "ReportUnitType")]
            public string ReportUnitType { get; set; }

            [XmlAttribute(AttributeName = "rd")]
            public string Rd { get; set; }

            [XmlAttribute(AttributeName = "xmlns")]
            public string Xmlns { get; set; }

            [XmlText]
            public string Text { get; set; }
        }
    }
}
