/*
 * Data contracts for System.Text.Json that mirror the server's REST requests and answers, each
 * property bound to its JSON name. The classes nest like the payloads: a report definition holds
 * its available objects, attributes and facts hold expressions with the tables they read, and a
 * table definition carries its physical table and a reference to its primary data source. A data
 * source definition names its connection by id. Collections initialised with new() stay empty
 * rather than null when the JSON omits them; the others are then null. CustomDateTimeConverter
 * rewrites the API's offset notation into one DateTime.Parse accepts and returns UTC.
 */
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace CalreVik.Connectivity.Strategy.Model
{
    // Shapes of the Strategy REST API's JSON, with only the fields the connector reads.

    public class StrategyLoginRequest
    {
        [JsonPropertyName("username")] public string Username { get; set; }
        [JsonPropertyName("password")] public string Password { get; set; }
        /// <summary>
        /// Serialised as a JSON number.
        /// </summary>
        [JsonPropertyName("loginMode")] public int LoginMode { get; set; }
    }

    public class StrategyProject
    {
        [JsonPropertyName("id")] public string Id { get; set; }
        [JsonPropertyName("name")] public string Name { get; set; }
        [JsonPropertyName("description")] public string Description { get; set; }
    }

    public class FolderContent
    {
        [JsonPropertyName("id")] public string Id { get; set; }
        [JsonPropertyName("name")] public string Name { get; set; }
        /// <summary>
        /// A numeric type code, unlike the text Type of MetricAttribute.
        /// </summary>
        [JsonPropertyName("type")] public int Type { get; set; }
        [JsonPropertyName("description")] public string Description { get; set; }
    }

    /// <summary>
    /// An attribute, metric or hierarchy as a report or dataset lists it.
    /// </summary>
    public class MetricAttribute
    {
        [JsonPropertyName("id")] public string Id { get; set; }
        [JsonPropertyName("name")] public string Name { get; set; }
        [JsonPropertyName("type")] public string Type { get; set; }
    }

    /// <summary>
    /// A reference to another object in a model definition.
    /// </summary>
    public class ObjectReference
    {
        /// <summary>
        /// Reference payloads use the key objectId where listing payloads use id; each class binds
        /// the name its own payload uses.
        /// </summary>
        [JsonPropertyName("objectId")] public string ObjectId { get; set; }
        [JsonPropertyName("subType")] public string SubType { get; set; }
        [JsonPropertyName("name")] public string Name { get; set; }
    }

    public class ObjectInformation
    {
        [JsonPropertyName("objectId")] public string ObjectId { get; set; }
        [JsonPropertyName("name")] public string Name { get; set; }
        [JsonPropertyName("description")] public string Description { get; set; }
    }

    public class StrategyDocumentDossier
    {
        /// <summary>
        /// Defaults to an empty list, so a dossier without datasets can be iterated without a null
        /// check.
        /// </summary>
        [JsonPropertyName("datasets")] public List<DossierDataset> Datasets { get; set; } = new();
    }

    public class DossierDataset
    {
        [JsonPropertyName("id")] public string Id { get; set; }
        [JsonPropertyName("name")] public string Name { get; set; }
        /// <summary>
        /// Has no initializer, so it is null when the payload has no availableObjects.
        /// </summary>
        [JsonPropertyName("availableObjects")] public List<MetricAttribute> AvailableObjects { get; set; }
    }

    public class ReportDefinition
    {
        [JsonPropertyName("definition")] public ReportDefinitionContent Definition { get; set; }
    }

    public class ReportDefinitionContent
    {
        [JsonPropertyName("availableObjects")] public AvailableObjects AvailableObjects { get; set; }
    }

    public class AvailableObjects
    {
        /// <summary>
        /// All three lists start empty and stay empty when the JSON omits them.
        /// </summary>
        [JsonPropertyName("attributes")] public List<MetricAttribute> Attributes { get; set; } = new();
        [JsonPropertyName("metrics")] public List<MetricAttribute> Metrics { get; set; } = new();
        [JsonPropertyName("hierarchies")] public List<MetricAttribute> Hierarchies { get; set; } = new();
    }

    public class ReportModel
    {
        [JsonPropertyName("dataSource")] public ReportDataSource DataSource { get; set; }
    }

    public class ReportDataSource
    {
        [JsonPropertyName("dataTemplate")] public DataTemplate DataTemplate { get; set; }
    }

    public class DataTemplate
    {
        /// <summary>
        /// Has no initializer, unlike the lists of AvailableObjects, so it is null when absent.
        /// </summary>
        [JsonPropertyName("units")] public List<TemplateUnit> Units { get; set; }
    }

    public class TemplateUnit
    {
        [JsonPropertyName("drillMap")] public ObjectReference DrillMap { get; set; }
    }

    public class StrategyPrompt
    {
        [JsonPropertyName("id")] public string Id { get; set; }
        [JsonPropertyName("name")] public string Name { get; set; }
        [JsonPropertyName("type")] public string Type { get; set; }
    }

    public class StrategyPromptDefinition
    {
        [JsonPropertyName("question")] public PromptQuestion Question { get; set; }
    }

    public class PromptQuestion
    {
        /// <summary>
        /// Null when the question has no attributeMetricPrompt entry.
        /// </summary>
        [JsonPropertyName("attributeMetricPrompt")] public List<ObjectReference> AttributeMetricPrompt { get; set; }
    }

    public class DrillMapModel
    {
        [JsonPropertyName("information")] public ObjectInformation Information { get; set; }
        [JsonPropertyName("drillPaths")] public List<DrillPath> DrillPaths { get; set; }
    }

    public class DrillPath
    {
        [JsonPropertyName("target")] public ObjectReference Target { get; set; }
    }

    public class Hierarchy
    {
        [JsonPropertyName("attributes")] public List<MetricAttribute> Attributes { get; set; }
    }

    public class StrategyAttribute
    {
        [JsonPropertyName("information")] public ObjectInformation Information { get; set; }
        /// <summary>
        /// Forms defaults to an empty list, but each form's Expressions list has no default and can
        /// be null.
        /// </summary>
        [JsonPropertyName("forms")] public List<AttributeForm> Forms { get; set; } = new();
        [JsonPropertyName("drillMap")] public ObjectReference DrillMap { get; set; }
    }

    public class AttributeForm
    {
        [JsonPropertyName("expressions")] public List<ExpressionDetail> Expressions { get; set; }
    }

    /// <summary>
    /// An expression with the tables it reads.
    /// </summary>
    public class ExpressionDetail
    {
        [JsonPropertyName("expression")] public StrategyExpression Expression { get; set; }
        /// <summary>
        /// Tables defaults to empty, so an expression listing no table yields no table references.
        /// </summary>
        [JsonPropertyName("tables")] public List<ObjectReference> Tables { get; set; } = new();
    }

    public class StrategyExpression
    {
        [JsonPropertyName("text")] public string Text { get; set; }
        /// <summary>
        /// Each token carries its text value and, when it stands for another object, a Target
        /// reference to it.
        /// </summary>
        [JsonPropertyName("tokens")] public List<Token> Tokens { get; set; }
    }

    public class Token
    {
        [JsonPropertyName("value")] public string Value { get; set; }
        [JsonPropertyName("target")] public ObjectReference Target { get; set; }
    }

    public class StrategyMetric
    {
        [JsonPropertyName("information")] public ObjectInformation Information { get; set; }
        [JsonPropertyName("expression")] public StrategyExpression Expression { get; set; }
    }

    public class Fact
    {
        [JsonPropertyName("expressions")] public List<ExpressionDetail> Expressions { get; set; } = new();
    }

    public class TableDefinition
    {
        [JsonPropertyName("physicalTable")] public PhysicalTable PhysicalTable { get; set; }
        [JsonPropertyName("primaryDataSource")] public ObjectReference PrimaryDataSource { get; set; }
    }

    public class PhysicalTable
    {
        [JsonPropertyName("information")] public ObjectInformation Information { get; set; }
        [JsonPropertyName("tableName")] public string TableName { get; set; }
        /// <summary>
        /// The table name and its prefix arrive as separate values.
        /// </summary>
        [JsonPropertyName("tablePrefix")] public string TablePrefix { get; set; }
        [JsonPropertyName("columns")] public List<PhysicalColumn> Columns { get; set; } = new();
    }

    public class PhysicalColumn
    {
        [JsonPropertyName("columnName")] public string ColumnName { get; set; }
    }

    public class DataSourceDefinition
    {
        [JsonPropertyName("database")] public DataSourceDatabase Database { get; set; }
    }

    public class DataSourceDatabase
    {
        [JsonPropertyName("type")] public string Type { get; set; }
        [JsonPropertyName("connection")] public DataSourceConnection Connection { get; set; }
    }

    public class DataSourceConnection
    {
        [JsonPropertyName("id")] public string Id { get; set; }
    }

    public class ConnectionDefinition
    {
        [JsonPropertyName("connectionString")] public string ConnectionString { get; set; }
    }

    public class ProjectIdAndObjectIdsModel
    {
        [JsonPropertyName("projectIdAndObjectIds")] public List<ProjectIdAndObjectIds> ProjectIdAndObjectIds { get; set; }
    }

    public class ProjectIdAndObjectIds
    {
        [JsonPropertyName("projectId")] public string ProjectId { get; set; }
        /// <summary>
        /// Groups object ids by the project they belong to.
        /// </summary>
        [JsonPropertyName("objectIds")] public List<string> ObjectIds { get; set; }
    }

    public class SearchResult
    {
        [JsonPropertyName("result")] public List<SearchResultObject> Result { get; set; } = new();
    }

    public class SearchResultObject
    {
        [JsonPropertyName("id")] public string Id { get; set; }
        /// <summary>
        /// Ancestors defaults to empty; each ancestor carries a Level beside its name.
        /// </summary>
        [JsonPropertyName("ancestors")] public List<Ancestor> Ancestors { get; set; } = new();
    }

    public class Ancestor
    {
        [JsonPropertyName("name")] public string Name { get; set; }
        [JsonPropertyName("level")] public int Level { get; set; }
    }

    /// <summary>
    /// Reads the API's dates ("2024-01-31T10:20:30.000+0000") and writes them back the same way.
    /// </summary>
    public class CustomDateTimeConverter : JsonConverter<DateTime>
    {
        /// <summary>
        /// Used only when writing; zzz writes the offset as sign, hours, colon and minutes.
        /// </summary>
        private const string Format = "yyyy-MM-dd'T'HH:mm:ss.fffzzz";

        public override DateTime Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            var text = reader.GetString();
            // Null or empty text reads as default(DateTime), which is DateTime.MinValue.
            if (string.IsNullOrEmpty(text))
            {
                return default;
            }
            // A sign five characters from the end marks an offset without a colon, such as +0130.
            // The colon goes two characters from the end to give +01:30. Text already carrying
            // +01:30 has a digit at that position and is left alone.
            if (text.Length > 5 && (text[^5] == '+' || text[^5] == '-'))
            {
                text = text.Insert(text.Length - 2, ":");
            }
            // Parsed with the invariant culture. Text without an offset is taken as UTC and text
            // with one is converted to UTC, so the result's Kind is Utc.
            return DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
        }

        public override void Write(Utf8JsonWriter writer, DateTime value, JsonSerializerOptions options)
            => writer.WriteStringValue(value.ToString(Format, CultureInfo.InvariantCulture));
    }
}
