/*
 * Data classes that System.Text.Json fills from Databricks REST responses: job lists with their
 * tasks, catalogs, schemas, tables and columns, dashboards, workspace files and pipelines. Each
 * JsonPropertyName gives the exact snake_case key, so the C# property names can differ from the
 * wire format. List responses derive from Pagination to carry next_page_token. ColumnDefinition
 * and ViewDefinition are not top-level responses but shapes for text found inside other fields.
 */
using System.Text.Json.Serialization;

namespace CalreVik.Connectivity.DataBricks.Model
{
  // Shapes of the Databricks REST API responses read by DataBricksDiscoverService (snake_case JSON).

  public class Pagination
  {
    /// <summary>
    /// Inherited by every list response and by JobDefinitionResponse; an absent key leaves it null.
    /// </summary>
    [JsonPropertyName("next_page_token")] public string NextPageToken { get; set; }
  }

  public class JobListResponse : Pagination
  {
    /// <summary>
    /// Null rather than empty when the response has no jobs key, since no initializer is set.
    /// </summary>
    [JsonPropertyName("jobs")] public List<JobDefinitionResponse> Jobs { get; set; }
  }

  public class JobDefinitionResponse : Pagination
  {
    [JsonPropertyName("job_id")] public long JobId { get; set; }
    [JsonPropertyName("settings")] public JobSettings Settings { get; set; }
  }

  public class JobSettings
  {
    [JsonPropertyName("name")] public string Name { get; set; }
    /// <summary>
    /// Initialized, so a job whose settings lack a tasks key still yields an empty list; an
    /// explicit JSON null would still set it to null.
    /// </summary>
    [JsonPropertyName("tasks")] public List<TaskJob> Tasks { get; set; } = new();
  }

  public class TaskJob
  {
    [JsonPropertyName("task_key")] public string TaskKey { get; set; }
    /// <summary>
    /// Null when no dependencies are listed; each entry names another task of the same job by its
    /// task_key.
    /// </summary>
    [JsonPropertyName("depends_on")] public List<TaskDependency> DependsOn { get; set; }
    /// <summary>
    /// Only the notebook, SQL file and pipeline task kinds are modelled; a task of any other kind
    /// leaves all three null.
    /// </summary>
    [JsonPropertyName("notebook_task")] public NotebookTask NotebookTask { get; set; }
    [JsonPropertyName("sql_task")] public SqlTask SqlTask { get; set; }
    [JsonPropertyName("pipeline_task")] public PipelineTask PipelineTask { get; set; }
  }

  public class TaskDependency
  {
    [JsonPropertyName("task_key")] public string TaskKey { get; set; }
  }

  public class NotebookTask
  {
    [JsonPropertyName("notebook_path")] public string NotebookPath { get; set; }
  }

  public class SqlTask
  {
    [JsonPropertyName("file")] public SqlTaskFile File { get; set; }
  }

  public class SqlTaskFile
  {
    [JsonPropertyName("path")] public string Path { get; set; }
    [JsonPropertyName("source")] public string Source { get; set; }
  }

  public class PipelineTask
  {
    [JsonPropertyName("pipeline_id")] public string PipelineId { get; set; }
  }

  public class CatalogListResponse : Pagination
  {
    [JsonPropertyName("catalogs")] public List<CatalogDefinitionResponse> Catalogs { get; set; }
  }

  public class CatalogDefinitionResponse
  {
    /// <summary>
    /// Catalog ids are strings here, unlike job_id, which is read as a long.
    /// </summary>
    [JsonPropertyName("id")] public string Id { get; set; }
    [JsonPropertyName("name")] public string Name { get; set; }
    [JsonPropertyName("full_name")] public string FullName { get; set; }
    [JsonPropertyName("catalog_type")] public string CatalogType { get; set; }
    [JsonPropertyName("comment")] public string Comment { get; set; }
  }

  public class DashboardListResponse : Pagination
  {
    [JsonPropertyName("dashboards")] public List<Dashboard> Dashboards { get; set; }
  }

  public class Dashboard
  {
    [JsonPropertyName("dashboard_id")] public string DashboardId { get; set; }
    [JsonPropertyName("display_name")] public string DisplayName { get; set; }
  }

  public class SchemaListResponse : Pagination
  {
    [JsonPropertyName("schemas")] public List<Schema> Schemas { get; set; }
  }

  public class Schema
  {
    [JsonPropertyName("schema_id")] public string SchemaId { get; set; }
    [JsonPropertyName("name")] public string Name { get; set; }
    [JsonPropertyName("securable_kind")] public string SecurableKind { get; set; }
  }

  public class TableListResponse : Pagination
  {
    [JsonPropertyName("tables")] public List<Table> Tables { get; set; }
  }

  public class Table
  {
    [JsonPropertyName("table_id")] public string TableId { get; set; }
    [JsonPropertyName("name")] public string Name { get; set; }
    [JsonPropertyName("comment")] public string Comment { get; set; }
    [JsonPropertyName("table_type")] public string TableType { get; set; }
    /// <summary>
    /// Raw view text as returned; for a metric view this is the YAML that ViewDefinition describes.
    /// </summary>
    [JsonPropertyName("view_definition")] public string ViewDefinition { get; set; }
    [JsonPropertyName("columns")] public List<Column> Columns { get; set; }
  }

  public class Column
  {
    [JsonPropertyName("name")] public string Name { get; set; }
    /// <summary>
    /// Position is a non-nullable int, so a missing key reads as 0.
    /// </summary>
    [JsonPropertyName("position")] public int Position { get; set; }
    [JsonPropertyName("type_name")] public string TypeName { get; set; }
    /// <summary>
    /// Nullable, so types without a precision or scale stay null instead of reading as 0.
    /// </summary>
    [JsonPropertyName("type_precision")] public int? TypePrecision { get; set; }
    [JsonPropertyName("type_scale")] public int? TypeScale { get; set; }
    /// <summary>
    /// A JSON document kept as a string and parsed separately, into ColumnDefinition for metric
    /// views.
    /// </summary>
    [JsonPropertyName("type_json")] public string TypeJson { get; set; }
  }

  /// <summary>
  /// Column type_json of a metric view: the measure or dimension expression sits in its metadata.
  /// </summary>
  public class ColumnDefinition
  {
    [JsonPropertyName("name")] public string Name { get; set; }
    [JsonPropertyName("metadata")] public ColumnMetadata Metadata { get; set; }
  }

  public class ColumnMetadata
  {
    /// <summary>
    /// The key contains a dot and is matched as one literal property name, not as a nested path.
    /// </summary>
    [JsonPropertyName("metric_view.expr")] public string MetricViewExpression { get; set; }
  }

  /// <summary>
  /// YAML body of a metric view (camelCase keys); every top-level key is listed so it deserializes.
  /// </summary>
  public class ViewDefinition
  {
    /// <summary>
    /// No JsonPropertyName attributes here, because this class is filled from YAML rather than by
    /// System.Text.Json, and its keys follow that reader's naming.
    /// </summary>
    public string Version { get; set; }
    public string Source { get; set; }
    public string Filter { get; set; }
    public string Comment { get; set; }
    /// <summary>
    /// Joins, dimensions and measures stay as loose dictionaries, so any per-item keys are accepted
    /// and are read by key name.
    /// </summary>
    public List<Dictionary<string, object>> Joins { get; set; }
    public List<Dictionary<string, object>> Dimensions { get; set; }
    public List<Dictionary<string, object>> Measures { get; set; }
  }

  public class FileContentResponse
  {
    [JsonPropertyName("content")] public string Content { get; set; }
    [JsonPropertyName("file_type")] public string FileType { get; set; }
  }

  public class FileListResponse
  {
    /// <summary>
    /// Defaults to an empty list, so a response without objects can be enumerated directly.
    /// </summary>
    [JsonPropertyName("objects")] public List<WorkspaceObject> Objects { get; set; } = new();
  }

  public class WorkspaceObject
  {
    [JsonPropertyName("path")] public string Path { get; set; }
  }

  public class PipelineDefinitionResponse
  {
    [JsonPropertyName("pipeline_id")] public string PipelineId { get; set; }
    [JsonPropertyName("name")] public string Name { get; set; }
    [JsonPropertyName("spec")] public PipelineSpec Spec { get; set; }
  }

  public class PipelineSpec
  {
    [JsonPropertyName("catalog")] public string Catalog { get; set; }
    [JsonPropertyName("schema")] public string Schema { get; set; }
    [JsonPropertyName("target")] public string Target { get; set; }
    [JsonPropertyName("libraries")] public List<Library> Libraries { get; set; }
  }

  /// <summary>
  /// A library entry sets either a glob include pattern or a notebook path; the unused one stays
  /// null.
  /// </summary>
  public class Library
  {
    [JsonPropertyName("glob")] public LibraryGlob Glob { get; set; }
    [JsonPropertyName("notebook")] public LibraryNotebook Notebook { get; set; }
  }

  public class LibraryGlob
  {
    [JsonPropertyName("include")] public string Include { get; set; }
  }

  public class LibraryNotebook
  {
    [JsonPropertyName("path")] public string Path { get; set; }
  }
}
