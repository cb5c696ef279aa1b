/*
 * Reads metadata from a Databricks workspace through its REST API and maps it onto cartography
 * elements. On the storage side these are catalogs, schemas, tables, metric views and columns. On
 * the processing side they are jobs, tasks, notebooks, SQL files and pipelines. OpenConnection
 * puts an OAuth token on the inherited HttpClient as a Bearer header, and every later request
 * depends on it, so it must run before any Get method. Paged reads go through GetListOf and single
 * objects through GetDefinitionOf; both log failures and return what they have, or default,
 * instead of throwing. GetJob orders a job's tasks by dependency, links each to what it runs, and
 * AnalyseSql turns scripts into column-level transformations.
 */
using CalreVik.BLL.Services.Connectivity.SqlParser;
using CalreVik.Connectivity.Core.Cartography.Etl;
using CalreVik.Connectivity.Core.Connection;
using CalreVik.Connectivity.Core.Connection.OAuthClient;
using CalreVik.Connectivity.DataBricks.Model;
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using CalreVik.Connectivity.Models.Cartography.Elements.ETL;
using CalreVik.Connectivity.Models.Cartography.Elements.Reporting;
using CalreVik.Connectivity.Models.Connection;
using CalreVik.Framework.Exceptions.Technical;
using NLog;
using System.Net;
using System.Net.Http.Headers;
using System.Text;
using System.Text.Json;
using YamlDotNet.Serialization;
using YamlDotNet.Serialization.NamingConventions;

namespace CalreVik.Connectivity.DataBricks
{
  /// <summary>
  /// Keeps only the provider settings and one parser; the connection itself is the inherited
  /// HttpClient, which OpenConnection authorises and CloseConnection disposes.
  /// </summary>
  public class DataBricksDiscoverService : EtlDiscoveryServiceBase
  {
    #region variables
    /// <summary>
    /// Supplies the base Url that prefixes every endpoint below and the OAuthParameter sent when
    /// requesting the token.
    /// </summary>
    private DataBricksProvider _provider;

    /// <summary>
    /// One parser instance is reused by every AnalyseSql call made during discovery.
    /// </summary>
    private SqlParserService _sqlPrser = new SqlParserService();
    #endregion

    #region constructeur
    public DataBricksDiscoverService(DataBricksProvider provider, ILogger logger) : base(logger)
    {
      _provider = provider;
    }
    #endregion

    #region Methode génériques
    /// <summary>
    /// Only authenticates here. Any failure is logged and rethrown as a TechnicalException with the
    /// Databricks connection code, keeping the original as the inner exception, so callers handle
    /// one error type.
    /// </summary>
    public override void CollectData(EtlElementsEnum elements)
    {
      try
      {
        OpenConnection();
      }
      catch (Exception ex)
      {
        Logger.Error(ex);
        throw new TechnicalException(TechnicalExceptionCodesEnum.DataBricksConnectionError, "Error while opening the connection to Databricks", ex);
      }
    }

    /// <summary>
    /// Disposes the shared HttpClient, after which no further request can be sent through it.
    /// </summary>
    public void Dispose()
    {
      CloseConnection();
    }

    /// <summary>
    /// Blocks on the asynchronous token request through Result, so a failing request surfaces as an
    /// AggregateException. The token goes into the client's default Authorization header, so every
    /// later request carries it without further work.
    /// </summary>
    protected override void OpenConnection()
    {
      OAuthClient oauthClient = new OAuthClient(this.HttpClient);
      string responceContent = oauthClient.GetTokenAsync(_provider.OAuthParameter).Result;
      if (!string.IsNullOrEmpty(responceContent))
      {
        OAuthTokenResponse result = JsonSerializer.Deserialize<OAuthTokenResponse>(responceContent);
        this.HttpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", result.AccessToken);
      }
      else
      {
        // A null or empty token response is treated as a failure, so TestConnection reports it and
        // CollectData wraps it.
        throw new Exception("Failed to obtain the access token.");
      }
    }

    /// <summary>
    /// Success means only that a token was obtained. On failure the exception message is stored
    /// under the LoggingConnectivityError key. The finally block disposes the HttpClient on both
    /// paths.
    /// </summary>
    public override IConnectionResult TestConnection()
    {
      ConnectionResult result = new();
      try
      {
        OpenConnection();
        result.IsConnectionOk = true;
      }
      catch (Exception ex)
      {
        result.IsConnectionOk = false;
        result.ReturnMessages.Add(new()
        {
          ComplementMessage = ex.Message,
          ScheduleMessageKey = "LoggingConnectivityError"
        });
      }
      finally
      {
        CloseConnection();
      }
      return result;
    }

    /// <summary>
    /// The null-conditional call makes closing harmless when no client was ever created.
    /// </summary>
    protected override void CloseConnection()
    {
      HttpClient?.Dispose();
    }
    #endregion

    #region Methode de recuperation des données
    /// <summary>
    /// Pages through jobs/list and turns each job on each page into a TreatmentElement keyed by its
    /// numeric id; pages without a Jobs array contribute nothing.
    /// </summary>
    public override IEnumerable<TreatmentElement> GetTraitements(ProjectElement project)
    {
      List<TreatmentElement> elements = new List<TreatmentElement>();
      foreach (JobListResponse jobList in GetListOf<JobListResponse>(_provider.Url + "/api/2.2/jobs/list", ""))
      {
        if (jobList != null && jobList.Jobs != null)
        {
          elements.AddRange(jobList.Jobs.Select(job => new TreatmentElement
          {
            Uid = job.JobId.ToString(),
            Name = job.Settings.Name,
          }));
        }
      }
      return elements;
    }

    /// <summary>
    /// Lists Unity Catalog catalogs across all pages, skipping those of type SYSTEM_CATALOG. The
    /// catalog's FullName becomes the element name.
    /// </summary>
    public IEnumerable<DatabaseElement> GetDatabases()
    {
      List<DatabaseElement> elements = new List<DatabaseElement>();
      foreach (CatalogListResponse CatalogList in GetListOf<CatalogListResponse>(_provider.Url + "/api/2.1/unity-catalog/catalogs", ""))
      {
        if (CatalogList != null && CatalogList.Catalogs != null)
        {
          elements.AddRange(CatalogList.Catalogs
            .Where(c =>
              c.CatalogType != "SYSTEM_CATALOG").Select(db => new DatabaseElement
            {
              Uid = db.Id.ToString(),
              Name = db.FullName,
              Technology = "Databricks"
            }));
        }
      }
      return elements;
    }

    /// <summary>
    /// Lakeview dashboards become DocumentElements keyed by dashboard id; an empty workspace yields
    /// an empty list rather than null.
    /// </summary>
    public IEnumerable<DocumentElement> GetDashboards()
    {
      List<DocumentElement> documents = new List<DocumentElement>();
      foreach (DashboardListResponse DashboardList in GetListOf<DashboardListResponse>(_provider.Url + "/api/2.0/lakeview/dashboards", ""))
      {
        if (DashboardList != null && DashboardList.Dashboards != null)
        {
          documents.AddRange(DashboardList.Dashboards.Select(db => new DocumentElement
          {
            Uid = db.DashboardId.ToString(),
            Name = db.DisplayName,
          }));
        }
      }
      return documents;
    }

    /// <summary>
    /// Builds the tree catalog, then schemas, then tables with their columns, sending one table
    /// request per schema. It returns null when the catalog cannot be read, so callers must check
    /// before use.
    /// </summary>
    public DatabaseElement GetStorage(string databaseName)
    {
      DatabaseElement database = GetDatabase(databaseName);
      if (database == null)
      {
        return null;
      }
      List<SchemaElement> schemas = GetSchemas(databaseName);
      foreach (var schema in schemas)
      {
        var tables = GetTables(databaseName, schema.Name);
        schema.AddElements(tables);
      }
      database.AddElements(schemas);
      return database;
    }
    #endregion

    #region Methode Privé de récupération des données
    /// <summary>
    /// The InternalIdentifiant built here, for example sales(Databricks) for catalog sales, is the
    /// prefix that GetSchemas, GetTables and the column identifiers extend.
    /// </summary>
    private DatabaseElement GetDatabase(string name)
    {
      var catalog = GetDefinitionOf<CatalogDefinitionResponse>(_provider.Url + "/api/2.1/unity-catalog/catalogs/" + name);
      if (catalog == null)
      {
        Logger.Error($"No catalog found with name: {name}");
        return null;
      }
      DatabaseElement db = new()
      {
        Name = catalog.Name,
        Uid = catalog.Id,
        ProviderComment = catalog.Comment,
        Technology = "Databricks",
        InternalIdentifiant = $"{catalog.Name}(Databricks)"
      };
      return db;
    }

    /// <summary>
    /// Filters by catalog_name and drops schemas whose SecurableKind is SCHEMA_SYSTEM. Schema
    /// bronze in catalog sales gets the identifier sales(Databricks).bronze.
    /// </summary>
    private List<SchemaElement> GetSchemas(string databaseName)
    {
      List<SchemaElement> elements = new List<SchemaElement>();
      foreach (SchemaListResponse SchemaList in GetListOf<SchemaListResponse>(_provider.Url + "/api/2.1/unity-catalog/schemas", "catalog_name=" + databaseName))
      {
        if (SchemaList != null && SchemaList.Schemas != null)
        {
          elements.AddRange(SchemaList.Schemas
            .Where(c =>
              c.SecurableKind != "SCHEMA_SYSTEM")
              .Select(s => new SchemaElement
              {
                Uid = s.SchemaId.ToString(),
                Name = s.Name,
                InternalIdentifiant = $"{databaseName}(Databricks).{s.Name}"
              }));
        }
      }
      return elements;
    }

    /// <summary>
    /// Each table becomes a TableElement, or a ViewElement when it is a metric view with a
    /// definition. Columns are attached to whichever element was created, with identifiers such as
    /// sales(Databricks).bronze.orders.amount.
    /// </summary>
    private List<TableElementBase> GetTables(string databaseName, string schemaName)
    {
      List<TableElementBase> elements = new List<TableElementBase>();
      foreach (TableListResponse tableList in GetListOf<TableListResponse>(_provider.Url + "/api/2.1/unity-catalog/tables", "catalog_name=" + databaseName + "&schema_name=" + schemaName))
      {
        if (tableList != null && tableList.Tables != null)
        {
          foreach (Table table in tableList.Tables)
          {
            TableElementBase dbElement;
            SchemaElement schemaElement = null;
            string tableName = string.Empty;
            // Both conditions are required. A METRIC_VIEW row with an empty definition falls
            // through to the TableElement branch, yet its columns still take the metric-view path
            // further down.
            if (!string.IsNullOrEmpty(table.ViewDefinition) && table.TableType == "METRIC_VIEW")
            {
              ViewElement element = new()
              {
                Uid = table.TableId.ToString(),
                Name = table.Name,
                ProviderComment = table.Comment,
                ForceCreation = true,
                InternalIdentifiant = $"{databaseName}(Databricks).{schemaName}.{table.Name}",
                SqlDefinition = table.ViewDefinition,
              };

              dbElement = element;

              // The view definition is YAML read with camel-case keys. Its Source is split on
              // dots, so main.sales.orders gives catalog main, schema sales and table orders.
              var viewSource = new DeserializerBuilder()
                                          .WithNamingConvention(CamelCaseNamingConvention.Instance)
                                          .Build()
                                          .Deserialize<ViewDefinition>(table.ViewDefinition).Source.Split('.');
              // With only two parts the schema is set and tableName stays empty; with one part no
              // schema is built and the column queries fall back to the current schemaName.
              if (viewSource.Length >= 2)
              {
                schemaElement = new SchemaElement()
                {
                  Name = viewSource[1],
                  Uid = viewSource[1],
                  Database = new()
                  {
                    Name = viewSource[0],
                    Uid = viewSource[0],
                    Technology = "Databricks",
                  }
                };
              }
              if (viewSource.Length >= 3)
              {
                tableName = viewSource[2];
              }

              elements.Add(dbElement);

            }
            else
            {
              dbElement = new TableElement
              {
                Uid = table.TableId.ToString(),
                Name = table.Name,
                ProviderComment = table.Comment,
                ForceCreation = true,
                InternalIdentifiant = $"{databaseName}(Databricks).{schemaName}.{table.Name}"
              };
              elements.Add(dbElement);
            }

            if (table.Columns != null)
            {
              foreach (var column in table.Columns)
              {
                // Column Uid is just the column name, so it is unique only within its table; the
                // InternalIdentifiant carries the full path.
                ColumnElement columnElement = new()
                {
                  Uid = column.Name,
                  Name = column.Name,
                  PositionNumber = column.Position,
                  ForceCreation = true,
                  DataType = new()
                  {
                    TypeName = column.TypeName,
                    NumericPrecision = column.TypePrecision,
                    NumericScale = column.TypeScale
                  },
                  InternalIdentifiant = $"{databaseName}(Databricks).{schemaName}.{table.Name}.{column.Name}"
                };
                // For metric views each column's TypeJson carries a metric expression that is
                // rewritten as a query. Expression SUM(amount) for column total with source
                // main.sales.orders gives select SUM(amount) as total from sales.orders.
                if (table.TableType == "METRIC_VIEW")
                {
                  var columnDefinition = JsonSerializer.Deserialize<ColumnDefinition>(column.TypeJson);
                  if (columnDefinition != null && columnDefinition.Metadata != null && !string.IsNullOrEmpty(columnDefinition.Metadata.MetricViewExpression))
                  {
                    string sqlQuery = $"select {columnDefinition.Metadata.MetricViewExpression} as {columnDefinition.Name} from {schemaElement?.Name ?? schemaName}.{tableName}";
                    columnElement.SQLalacarte = new()
                    {
                      SqlQuery = sqlQuery,
                      Schema = schemaElement
                    };
                  }
                }
                dbElement.AddElement(columnElement);
              }
            }
          }
        }
      }
      return elements;
    }

    /// <summary>
    /// Public entry point for one job; it returns the same project GetProject returns.
    /// </summary>
    public ProjectElement GetFlow(string jobId)
    {
      return GetJob(jobId);
    }

    /// <summary>
    /// Reads jobs/get through the paging helper, so the single response arrives as the first list
    /// entry; null is returned when the job cannot be read.
    /// </summary>
    private ProjectElement GetJob(string jobId)
    {
      var Job = GetListOf<JobDefinitionResponse>(_provider.Url + "/api/2.2/jobs/get", "job_id=" + jobId);
      JobDefinitionResponse? job = Job.FirstOrDefault();
      if (job == null)
      {
        Logger.Error($"No job found with ID: {jobId}");
        return null;
      }
      ProjectElement project = new()
      {
        Uid = job.JobId.ToString(),
        Name = job.Settings.Name,
        InternalIdentifiant = $"{Job.FirstOrDefault()?.JobId}"
      };

      // Tasks from every response are flattened. ToDictionary below requires distinct TaskKey
      // values and throws on a duplicate.
      var taskJobs = Job.SelectMany(j => j.Settings.Tasks).ToList();
      if (taskJobs != null)
      {
        var sortedTasks = new List<TaskJob>();
        var remainingTasks = taskJobs.ToDictionary(task => task.TaskKey);

        // Kahn-style topological sort over TaskKey: each pass moves every task whose DependsOn
        // keys are all already sorted. A task depending on a key that is absent from the job, or a
        // dependency cycle, leaves remainingTasks non-empty with nothing movable; those tasks are
        // then appended unsorted and the loop ends.
        while (remainingTasks.Count > 0)
        {
          // Snapshot of the sorted count, used to detect a pass that moved no task.
          int sortedCount = sortedTasks.Count;
          foreach (var task in remainingTasks.Values.ToList())
          {
            if (task.DependsOn == null || task.DependsOn.All(dependency => sortedTasks.Any(t => t.TaskKey == dependency.TaskKey)))
            {
              sortedTasks.Add(task);
              remainingTasks.Remove(task.TaskKey);
            }
          }
          if (sortedTasks.Count == sortedCount)
          {
            Logger.Error($"Unresolvable task dependencies in job: {jobId}");
            sortedTasks.AddRange(remainingTasks.Values);
            remainingTasks.Clear();
          }
        }

        // Dependency order matters here. When task B depends on A, A is already among the
        // project's targets when B is processed, so A can be given B as its target. Tasks appended
        // unsorted after an unresolvable pass can miss links to dependencies added later.
        foreach (var taskJob in sortedTasks)
        {
          TreatmentElement treatment = new()
          {
            Uid = taskJob.TaskKey,
            Name = taskJob.TaskKey,
            InternalIdentifiant = $"{job.JobId}.{taskJob.TaskKey}",
          };
          // A notebook link is independent of the SQL or pipeline link, while SQL and pipeline
          // tasks are mutually exclusive through the else-if.
          if (taskJob.NotebookTask != null)
          {
            TreatmentElement notebook = GetNoteBook(taskJob.NotebookTask.NotebookPath, treatment.InternalIdentifiant);
            if (notebook != null)
            {
              treatment.AddTargetElement(notebook);
            }
          }

          if (taskJob.SqlTask != null)
          {
            TreatmentElement sqlFile = GetSqlFile(taskJob.SqlTask.File.Path, taskJob.SqlTask.File.Source, treatment.InternalIdentifiant);
            if (sqlFile != null)
            {
              treatment.AddTargetElement(sqlFile);
            }
          }
          else if (taskJob.PipelineTask != null)
          {
            TreatmentElement pipeline = GetPipeline(taskJob.PipelineTask.PipelineId);
            if (pipeline != null)
            {
              treatment.AddTargetElement(pipeline);
            }
          }

          if (taskJob.DependsOn != null && taskJob.DependsOn.Any())
          {
            // Only treatments already added to the project are searched, matched on Uid, which was
            // set to the TaskKey above.
            IEnumerable<ICartographyElement> targets = project.GetTargetElements().Where(t => t is TreatmentElement);

            foreach (var dependency in taskJob.DependsOn)
            {
              ICartographyElement target = targets.FirstOrDefault(t => t.Uid == dependency.TaskKey);
              if (target != null)
              {
                TreatmentElement tempTreatment = target as TreatmentElement;
                tempTreatment?.AddTargetElement(treatment);
              }
            }

          }
          // Added only after dependency linking, so a task never finds itself among its own
          // dependencies.
          project.AddTargetElement(treatment);
        }
      }

      return project;
    }

    /// <summary>
    /// Exports a workspace file and returns an analysable flag with the decoded text. The base64
    /// content is decoded as UTF-8. The flag is false for FileType py and for missing or empty
    /// content, so Python scripts are kept as text but never parsed.
    /// </summary>
    private (bool, string) GetFileContent(string path)
    {
      var file = GetDefinitionOf<FileContentResponse>(_provider.Url + "/api/2.0/workspace/export?path=" + path);
      if (file == null || string.IsNullOrEmpty(file.Content))
      {
        Logger.Error($"No content found for file at path: {path}");
        return (false, string.Empty);
      }
      return (file.FileType != "py", Encoding.UTF8.GetString(Convert.FromBase64String(file.Content)));
    }

    private TreatmentElement GetSqlFile(string path, string source, string parentId)
    {
      var content = GetFileContent(path);
      // The last path segment names the element, so /Workspace/etl/load.sql gives load.sql.
      var fileName = path.Split('/').LastOrDefault() ?? "Untitled";

      TreatmentElement treatment = new()
      {
        Uid = fileName,
        Name = fileName,
        InternalIdentifiant = parentId + "." + fileName,
        Script = content.Item2
      };

      if (!content.Item1)
      {
        return treatment;
      }

      // Parsing adds the script's transformations as targets of this treatment.
      AnalyseSql(treatment);

      return treatment;
    }

    /// <summary>
    /// Splits notebook text into cells on the -- COMMAND -- marker and makes each non-blank cell a
    /// child treatment. Only cells whose analysis produced at least one target are kept. The
    /// optional schema gives unqualified or LIVE sources a default schema.
    /// </summary>
    private TreatmentElement GetNoteBook(string path, string parentId, SchemaElement schema = null)
    {
      var content = GetFileContent(path);
      var fileName = path.Split('/').LastOrDefault() ?? "Untitled";

      TreatmentElement treatment = new()
      {
        Uid = fileName,
        Name = fileName,
        InternalIdentifiant = parentId + "." + fileName,
        Script = content.Item2,
      };

      if (!content.Item1)
      {
        return treatment;
      }
      // RemoveEmptyEntries drops empty pieces first, so a notebook nb with text a -- COMMAND -- b
      // yields cells nb_0 and nb_1. IndexOf returns the first match, so identical cells share one
      // suffix.
      string[] splitScript = content.Item2.Split("-- COMMAND --", StringSplitOptions.RemoveEmptyEntries);
      foreach (string tempScript in splitScript)
      {
        if (!string.IsNullOrWhiteSpace(tempScript))
        {
          TreatmentElement tempTreatment = new()
          {
            Uid = $"{fileName}_{splitScript.ToList().IndexOf(tempScript)}",
            Name = $"{fileName}_{splitScript.ToList().IndexOf(tempScript)}",
            InternalIdentifiant = $"{treatment.InternalIdentifiant}.{fileName}_{splitScript.ToList().IndexOf(tempScript)}",
            Script = tempScript,
          };
          AnalyseSql(tempTreatment, schema);

          if (tempTreatment.GetTargetElements().Count > 0)
            treatment.AddTargetElement(tempTreatment);
        }
      }

      return treatment;
    }

    /// <summary>
    /// Reads a pipeline and walks its libraries. A glob library is listed as a workspace directory
    /// and each file becomes a child treatment, while a notebook library goes through GetNoteBook.
    /// Null is returned when the pipeline cannot be read.
    /// </summary>
    private TreatmentElement GetPipeline(string id)
    {
      var pipeline = GetDefinitionOf<PipelineDefinitionResponse>(_provider.Url + "/api/2.0/pipelines/" + id);
      if (pipeline == null)
      {
        Logger.Error($"No pipeline found with ID: {id}");
        return null;
      }
      TreatmentElement treatment = new()
      {
        Uid = pipeline.PipelineId.ToString(),
        Name = pipeline.Name,
        InternalIdentifiant = pipeline.PipelineId ?? ""
      };
      if (pipeline.Spec != null && pipeline.Spec.Libraries != null)
      {
        foreach (Library library in pipeline.Spec.Libraries)
        {
          if (library.Glob != null && library.Glob.Include != null)
          {
            var directory = library.Glob.Include.EndsWith("/**") ? library.Glob.Include.Replace("/**", "") : library.Glob.Include;
            var objects = GetDefinitionOf<FileListResponse>($"{_provider.Url + "/api/2.0/workspace/list"}?path={directory}");
            if (objects == null || objects.Objects == null)
            {
              Logger.Error($"No objects found in directory: {directory}");
            }
            else foreach (var file in objects.Objects)
            {
              var content = GetFileContent(file.Path);
              var fileName = file.Path.Split('/').LastOrDefault() ?? "Untitled";

              TreatmentElement treatmentFile = new()
              {
                Uid = fileName,
                Name = fileName,
                InternalIdentifiant = treatment.InternalIdentifiant + "." + fileName,
                Script = content.Item2
              };

              // Only non-Python files are parsed, using the pipeline's Schema and Catalog as the
              // default target; a glob file still gets no Target fallback, unlike the notebook
              // branch below.
              if (content.Item1)
              {
                SchemaElement schema = new()
                {
                  Name = pipeline.Spec.Schema,
                  Uid = pipeline.Spec.Schema,
                  Database = new()
                  {
                    Name = pipeline.Spec.Catalog,
                    Uid = pipeline.Spec.Catalog,
                    Technology = "Databricks",
                  }
                };

                AnalyseSql(treatmentFile, schema);
              }

              // Files are attached even when not parsed, so their script text remains visible on
              // the pipeline.
              treatment.AddTargetElement(treatmentFile);
            }
          }
          if (library.Notebook != null && library.Notebook.Path != null)
          {
            SchemaElement schema = new()
            {
              Name = pipeline.Spec.Schema ?? pipeline.Spec.Target,
              Uid = pipeline.Spec.Schema ?? pipeline.Spec.Target,
              Database = new()
              {
                Name = pipeline.Spec.Catalog,
                Uid = pipeline.Spec.Catalog,
                Technology = "Databricks",
              }
            };
            TreatmentElement notebook = GetNoteBook(library.Notebook.Path, treatment.InternalIdentifiant, schema);
            if (notebook != null)
            {
              treatment.AddTargetElement(notebook);
            }
          }
        }
      }
      return treatment;
    }

    /// <summary>
    /// Parses with the Databricks dialect and turns each resulting node into a transformation. Any
    /// exception, whether from parsing or from building transformations, becomes a warning on the
    /// treatment plus a log entry, so one bad script does not stop discovery of the rest.
    /// </summary>
    private void AnalyseSql(TreatmentElement treatment, SchemaElement schema = null)
    {
      try
      {
        var result = _sqlPrser.Parsing(treatment.Script, "Databricks", null, true);
        foreach (var node in result)
        {
          ColumnElement? column = node as ColumnElement;
          CreateAndAddTransformation(treatment, column, schema);
        }
      }
      catch (Exception ex)
      {
        treatment.MessageElements.WarningMessages.Add(new("SqlParserServiceParsing", ex.Message + ";" + treatment.Name));
        Logger.Error("Error while parsing SQL script in treatment " + treatment.Name + ". Please check the script syntax.");
      }
    }

    /// <summary>
    /// Keeps one TransformationElement per treatment and target column, named for example
    /// load.sql.amount. A later node with the same target reuses it, so sources accumulate. Targets
    /// whose table name starts with RESULT SET COLUMNS are not attached, but their transformation
    /// and sources are still recorded.
    /// </summary>
    private void CreateAndAddTransformation(TreatmentElement treatment, ColumnElement targetColumn, SchemaElement schemaTarget)
    {
      var fullName = treatment.Name + "." + targetColumn.Name;

      var transformation = treatment.GetTargetElements().FirstOrDefault(t => t.Name == fullName);
      TransformationElement transformationElement;

      if (transformation == null)
      {
        transformationElement = new()
        {
          Name = fullName,
          Uid = fullName,
          InternalIdentifiant = treatment.Uid + "." + targetColumn.Name,
          ExpressionColumn = treatment.Script
        };
        // With a default schema the target column is moved into it; otherwise its parsed schema is
        // kept and only the database technology is set.
        if (schemaTarget != null)
        {
          targetColumn.TableOrView.Schema = schemaTarget;
        }
        else
        {
          targetColumn.TableOrView.Schema.Database.Technology = "Databricks";
        }

        if (!targetColumn.TableOrView.Name.StartsWith("RESULT SET COLUMNS"))
        {
          transformationElement.AddTargetElement(targetColumn);
        }
        treatment.AddTargetElement(transformationElement);
      }
      else
      {
        transformationElement = transformation as TransformationElement;
      }

      var sources = targetColumn.GetSourceElements();
      foreach (ColumnElement source in sources.OfType<ColumnElement?>())
      {
        // Sources with no schema name, or with the schema named LIVE, are reassigned to the
        // default schema; other sources keep their schema and get the Databricks technology.
        if (string.IsNullOrEmpty(source.TableOrView.Schema.Name) || source.TableOrView.Schema.Name == "LIVE")
        {
          source.TableOrView.Schema = schemaTarget;
        }
        else
        {
          source.TableOrView.Schema.Database.Technology = "Databricks";
        }
      }
      transformationElement.AddSourceElements(sources);

    }

    /// <summary>
    /// Follows page tokens until a response is null, fails to deserialize, is not a Pagination, or
    /// has no NextPageToken. With filter catalog_name=sales and token abc the next query is
    /// page_token=abc&amp;catalog_name=sales. On an exception the pages read so far are returned.
    /// </summary>
    private List<T> GetListOf<T>(string url, string additionnalFilter = "")
    {
      List<T> lst = new();
      try
      {
        string dataString = GetDataStringApiRest(url, additionnalFilter);
        bool hasNextData = true;
        while (hasNextData)
        {
          if (dataString != null)
          {
            T? resObj = JsonSerializer.Deserialize<T>(dataString);
            if (resObj != null)
            {
              lst.Add(resObj);

              if (resObj is Pagination pagination && !string.IsNullOrEmpty(pagination.NextPageToken))
              {
                var additionnalFilterString = string.IsNullOrEmpty(additionnalFilter) ? string.Empty : "&" + additionnalFilter;
                dataString = GetDataStringApiRest(url, "page_token=" + pagination.NextPageToken + additionnalFilterString);
              }
              else
              {
                hasNextData = false;
              }
            }
            else
            {
              hasNextData = false;
            }
          }
          else
          {
            hasNextData = false;
          }
        }
      }
      catch (Exception e)
      {
        Logger.Error("Error while accessing the Databricks API :" + e.Message);
      }
      return lst;
    }

    /// <summary>
    /// For single objects; the URL may already carry its own query string, so no filter is added.
    /// Any failure or a null body yields default.
    /// </summary>
    private T? GetDefinitionOf<T>(string url)
    {
      try
      {
        string dataString = GetDataStringApiRest(url, "");
        if (dataString != null)
        {
          T? resObj = JsonSerializer.Deserialize<T>(dataString);
          if (resObj != null)
          {
            return resObj;
          }
        }
      }
      catch (Exception e)
      {
        Logger.Error("Error while accessing the Databricks API :" + e.Message);
      }
      return default;
    }
    #endregion

  
    #region Membres ETL sans objet pour Databricks
    // Databricks is read through its REST API on demand (GetDatabases, GetTraitements, GetStorage,
    // GetFlow), so the generic ETL extraction steps have nothing to collect.
    protected override void ExtractProjects() { }
    protected override void ExtractTraitements() { }
    protected override void ExtractTransformations() { }
    protected override void ExtractConnections() { }
    protected override void ExtractDatasets() { }
    protected override void ExtractDatabases() { }
    protected override void ExtractFiles() { }
    protected override void ExtractParameters() { }
    protected override void ExtractLinkBetweenEntity() { }
    public override void LoadContextVariable(string propertiesPath) { }
    public override void LinkBetweenEntity(IEnumerable<ProjectElement> project, IEnumerable<SchemaElement> schema) { }
    public override void AnalyseEntity(IEnumerable<ProjectElement> project) { }
    public override IEnumerable<ProjectElement> GetProjects() => [];
    /// <summary>
    /// The only member of this group with real behaviour, delegating to GetJob so the generic
    /// project lookup returns a Databricks job.
    /// </summary>
    public override ProjectElement GetProject(string projectId) => GetJob(projectId);
    public override IEnumerable<TransformationElement> GetTransformations(ProjectElement project, IEnumerable<DatasetElement> datasets) => [];
    public override IEnumerable<ConnectionElement> GetConnections(ProjectElement project) => [];
    public override IEnumerable<DatasetElement> GetDatasets(ProjectElement project, IEnumerable<ConnectionElement> connections) => [];
    public override IEnumerable<SchemaElement> GetSchemas(ProjectElement project, IEnumerable<ConnectionElement> connections) => [];
    public override IEnumerable<FileElement> GetFiles(ProjectElement project, IEnumerable<ConnectionElement> connections) => [];
    public override IEnumerable<ParameterElement> GetParameters(ProjectElement project, IEnumerable<SchemaElement> schemata) => [];
    #endregion
  }
}
