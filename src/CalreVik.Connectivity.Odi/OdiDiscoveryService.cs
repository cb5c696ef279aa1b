/*
 * Pulls ODI repository metadata through a few SQL queries into in-memory lists and tables during
 * the Extract steps, then assembles the element graph when GetTransformations and
 * LinkBetweenEntity are called. Before the base run, CollectData widens the requested kinds so
 * that asking for folders, datastores or mappings also loads what they depend on, and it records
 * whether filter conditions are wanted. Projects, treatments keyed by project id, and tables keyed
 * by datastore id are rebuilt on each extraction. Components, flows and filters are kept as raw
 * DataTables and matched by id strings. Connections, datasets, schemas, files and parameters are
 * not read and come back empty.
 */
using System.Data;
using System.Data.Common;
using CalreVik.Connectivity.Core;
using CalreVik.Connectivity.Core.Cartography.Etl;
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using CalreVik.Connectivity.Models.Cartography.Elements.ETL;
using CalreVik.Connectivity.Models.Connection;
using CalreVik.Framework.Exceptions.Technical;
using NLog;

namespace CalreVik.Connectivity.Odi;

/// <summary>
/// Reads an ODI work repository (tables SNP_* in the work schema): projects, the mappings of their
/// folders as treatments, and for each mapping its components as transformations, with the
/// datastores they read or write, the flows between them and the filter conditions.
/// </summary>
public class OdiDiscoveryService : EtlDiscoveryServiceBase
{
    private readonly IConnectionProvider<DbConnection> _connectionProvider;
    /// <summary>
    /// Holds either an empty string or the schema name plus a dot, so every SNP_ table in the
    /// queries can be prefixed with it: ODI_WORK gives ODI_WORK.SNP_PROJECT, and no schema gives
    /// SNP_PROJECT.
    /// </summary>
    private readonly string _workSchema;
    private DbConnection _connection;
    /// <summary>
    /// Set by CollectData before the base run and read by ExtractTransformations; when it is false,
    /// the filter query is skipped.
    /// </summary>
    private bool _collectFilters;

    private readonly List<ProjectElement> _projects = new();
    /// <summary>
    /// Keyed by the project id as text, the same form in which GetTraitements looks it up through
    /// project.Uid.
    /// </summary>
    private readonly Dictionary<string, List<TreatmentElement>> _treatmentsByProject = new();
    /// <summary>
    /// Datastores are keyed by their I_TABLE id and matched against a component's I_REF_ID to give
    /// that component its source or target table.
    /// </summary>
    private readonly Dictionary<string, TableElement> _tables = new();
    private DataTable _components;
    private DataTable _connections;
    private DataTable _filters;

    public OdiDiscoveryService(IConnectionProvider<DbConnection> connectionProvider, string workSchema, ILogger logger) : base(logger)
    {
        _connectionProvider = connectionProvider;
        _workSchema = string.IsNullOrEmpty(workSchema) ? string.Empty : workSchema + ".";
    }

    /// <summary>
    /// Folders bring the mappings they hold (the treatments), models and datastores the tables,
    /// mappings their components; filters are read with the components.
    /// </summary>
    public override void CollectData(EtlElementsEnum elements)
    {
        // Each line only adds bits, so a caller asking for nothing but Folders still has
        // Traitement extracted.
        if (elements.HasFlag(EtlElementsEnum.Folders)) elements |= EtlElementsEnum.Traitement;
        if (elements.HasFlag(EtlElementsEnum.Modeles) || elements.HasFlag(EtlElementsEnum.Datastores)) elements |= EtlElementsEnum.Dataset;
        if (elements.HasFlag(EtlElementsEnum.Mappings)) elements |= EtlElementsEnum.Transformation;
        // Filters have no Extract step of their own; this flag makes ExtractTransformations run
        // the extra filter query.
        _collectFilters = elements.HasFlag(EtlElementsEnum.Filters);
        base.CollectData(elements);
    }

    public override IConnectionResult TestConnection()
    {
        var result = new ConnectionResult();
        try
        {
            OpenConnection();
            // IsConnectionOk reflects the real state after Open. The finally block closes the
            // connection whether the open succeeded or not.
            result.IsConnectionOk = _connection.State == ConnectionState.Open;
        }
        catch (Exception ex)
        {
            result.ReturnMessages.Add(new GlobalConnectivityMessage { ComplementMessage = ex.Message, ScheduleMessageKey = "LoggingConnectivityError" });
        }
        finally
        {
            // Safe to call when OpenConnection failed, because CloseConnection skips a null or
            // already closed connection.
            CloseConnection();
        }
        return result;
    }

    protected override void OpenConnection()
    {
        try
        {
            Logger.Info("Try to open connection ");
            _connection = _connectionProvider.GetConnection();
            _connection.Open();
        }
        catch (Exception ex)
        {
            Logger.Error(ex);
            // The error is logged here and also rethrown, wrapped in a TechnicalException that
            // keeps the driver error as its inner exception.
            throw new TechnicalException(TechnicalExceptionCodesEnum.ETLConnectionException, "An error has occured during the ODI connection opening", ex);
        }
    }

    protected override void CloseConnection()
    {
        // A null connection, left when GetConnection fails, is skipped, so the finally block in
        // TestConnection does not throw.
        if (_connection != null && _connection.State != ConnectionState.Closed)
        {
            _connection.Close();
        }
    }

    /// <summary>
    /// Runs one command on the open connection and loads the whole result into a new DataTable.
    /// Parameters are created through the provider's own command, so the SQL must use that
    /// provider's placeholder syntax, as :propName does in ExtractTransformations.
    /// </summary>
    private DataTable Query(string sql, params (string Name, object Value)[] parameters)
    {
        using var command = _connection.CreateCommand();
        command.CommandText = sql;
        foreach (var (name, value) in parameters)
        {
            var parameter = command.CreateParameter();
            parameter.ParameterName = name;
            parameter.Value = value;
            command.Parameters.Add(parameter);
        }
        var table = new DataTable();
        using var reader = command.ExecuteReader();
        table.Load(reader);
        return table;
    }

    /// <summary>
    /// Turns a database NULL into a null string and any other value into text, so ids of any type
    /// are compared as strings in the code below.
    /// </summary>
    private static string Text(DataRow row, string column) => row[column] == DBNull.Value ? null : Convert.ToString(row[column]);

    protected override void ExtractProjects()
    {
        // The list is cleared first, so a second extraction replaces the projects rather than
        // duplicating them.
        _projects.Clear();
        foreach (DataRow row in Query($"SELECT I_PROJECT, PROJECT_NAME, PROJECT_CODE FROM {_workSchema}SNP_PROJECT").Rows)
        {
            _projects.Add(new ProjectElement
            {
                Uid = Text(row, "I_PROJECT"),
                Name = Text(row, "PROJECT_NAME"),
                InternalIdentifiant = Text(row, "PROJECT_CODE")
            });
        }
    }

    protected override void ExtractTraitements()
    {
        _treatmentsByProject.Clear();
        // The inner JOIN drops folders that hold no mapping, so a project without mappings gets no
        // treatment list. Each mapping becomes a treatment that carries its folder name as
        // PathFile.
        var rows = Query($"SELECT f.I_PROJECT, f.FOLDER_NAME, m.I_MAPPING, m.NAME, m.DESCRIPTION FROM {_workSchema}SNP_FOLDER f " +
                         $"JOIN {_workSchema}SNP_MAPPING m ON m.I_FOLDER = f.I_FOLDER").Rows;
        foreach (DataRow row in rows)
        {
            var projectId = Text(row, "I_PROJECT");
            // The list for a project is created the first time one of its mappings is met, then
            // reused for the rest of that project's rows.
            if (!_treatmentsByProject.TryGetValue(projectId, out var treatments))
            {
                _treatmentsByProject[projectId] = treatments = new List<TreatmentElement>();
            }
            treatments.Add(new TreatmentElement
            {
                Uid = Text(row, "I_MAPPING"),
                Name = Text(row, "NAME"),
                Description = Text(row, "DESCRIPTION"),
                PathFile = Text(row, "FOLDER_NAME")
            });
        }
    }

    protected override void ExtractTransformations()
    {
        // LEFT JOINs keep components that have no type or no referenced datastore, leaving
        // TYPE_NAME or I_REF_ID null for them.
        _components = Query($"SELECT c.I_MAP_COMP, c.I_OWNER_MAPPING, c.NAME, t.TYPE_NAME, r.I_REF_ID FROM {_workSchema}SNP_MAP_COMP c " +
                            $"LEFT JOIN {_workSchema}SNP_MAP_COMP_TYPE t ON t.I_MAP_COMP_TYPE = c.I_MAP_COMP_TYPE " +
                            $"LEFT JOIN {_workSchema}SNP_MAP_REF r ON r.I_MAP_REF = c.I_MAP_REF");
        // Each flow joins the owning components of its start and end connector points, which gives
        // START_COMP → END_COMP pairs.
        _connections = Query($"SELECT s.I_OWNER_MAP_COMP START_COMP, e.I_OWNER_MAP_COMP END_COMP FROM {_workSchema}SNP_MAP_CONN n " +
                             $"JOIN {_workSchema}SNP_MAP_CP s ON s.I_MAP_CP = n.I_START_MAP_CP JOIN {_workSchema}SNP_MAP_CP e ON e.I_MAP_CP = n.I_END_MAP_CP");
        if (_collectFilters)
        {
            // Only expressions of the FILTER_CONDITION property are kept, with the property name
            // bound as a parameter; a component can get several rows here.
            _filters = Query($"SELECT p.I_MAP_COMP, x.TXT FROM {_workSchema}SNP_MAP_PROP p JOIN {_workSchema}SNP_MAP_EXPR x ON x.I_OWNER_MAP_PROP = p.I_MAP_PROP " +
                             "WHERE p.PROP_NAME = :propName", ("propName", "FILTER_CONDITION"));
        }
    }

    protected override void ExtractDatasets()
    {
        _tables.Clear();
        // Each datastore's table gets a schema named after its model's logical schema and a
        // database that carries only the technology name.
        var rows = Query($"SELECT t.I_TABLE, t.TABLE_NAME, m.LSCHEMA_NAME, m.TECH_INT_NAME FROM {_workSchema}SNP_TABLE t JOIN {_workSchema}SNP_MODEL m ON m.I_MOD = t.I_MOD").Rows;
        foreach (DataRow row in rows)
        {
            // If the same I_TABLE id appears in a later row, that row replaces the earlier one.
            _tables[Text(row, "I_TABLE")] = new TableElement
            {
                Uid = Text(row, "I_TABLE"),
                Name = Text(row, "TABLE_NAME"),
                Schema = new SchemaElement { Name = Text(row, "LSCHEMA_NAME"), Database = new DatabaseElement { Technology = Text(row, "TECH_INT_NAME") } }
            };
        }
    }

    protected override void ExtractConnections()
    {
    }

    protected override void ExtractDatabases()
    {
    }

    protected override void ExtractFiles()
    {
    }

    protected override void ExtractParameters()
    {
    }

    protected override void ExtractLinkBetweenEntity()
    {
    }

    public override IEnumerable<ProjectElement> GetProjects() => _projects;

    /// <summary>
    /// Returns null when no project has that Uid.
    /// </summary>
    public override ProjectElement GetProject(string projectId) => _projects.FirstOrDefault(p => p.Uid == projectId);

    /// <summary>
    /// A project without mappings gets an empty sequence instead of null.
    /// </summary>
    public override IEnumerable<TreatmentElement> GetTraitements(ProjectElement project)
        => _treatmentsByProject.TryGetValue(project.Uid, out var treatments) ? treatments : Enumerable.Empty<TreatmentElement>();

    /// <summary>
    /// Builds the components of the project's selected treatments (those added to it) as
    /// transformations: datastores written through an incoming flow are targets, others sources.
    /// </summary>
    public override IEnumerable<TransformationElement> GetTransformations(ProjectElement project, IEnumerable<DatasetElement> datasets)
    {
        var result = new List<TransformationElement>();
        // Components and flows are loaded together, so once _components is known to be set,
        // _connections can be read below without a null check.
        if (_components == null)
        {
            return result;
        }
        // Uses the treatments already attached to the project, not the ones in
        // _treatmentsByProject, so only treatments the caller has added are built.
        foreach (var treatment in project.Treatments)
        {
            // The map is built per treatment, so a flow is linked only when both its ends are
            // components of this mapping; flows between other mappings fail the lookups.
            var byComponent = new Dictionary<string, TransformationElement>();
            foreach (var row in _components.Rows.Cast<DataRow>().Where(r => Text(r, "I_OWNER_MAPPING") == treatment.Uid))
            {
                // The name joins mapping and component: mapping LOAD_SALES with component FILTER1
                // gives LOAD_SALES - FILTER1.
                var transformation = new TransformationElement
                {
                    Uid = Text(row, "I_MAP_COMP"),
                    Name = treatment.Name + " - " + Text(row, "NAME"),
                    TypeOfTreatment = Text(row, "TYPE_NAME"),
                    Treatment = treatment
                };
                byComponent[transformation.Uid] = transformation;
                treatment.AddTargetElement(transformation);
                result.Add(transformation);
            }
            // This second pass runs after every component exists, so rows may come in any order;
            // the end component records the start component as its source.
            foreach (DataRow row in _connections.Rows)
            {
                if (byComponent.TryGetValue(Text(row, "START_COMP"), out var start) && byComponent.TryGetValue(Text(row, "END_COMP"), out var end))
                {
                    end.AddSource(start);
                }
            }
            // A third pass over the same rows attaches datastores and filters, now that flows are
            // known.
            foreach (var row in _components.Rows.Cast<DataRow>().Where(r => Text(r, "I_OWNER_MAPPING") == treatment.Uid))
            {
                var transformation = byComponent[Text(row, "I_MAP_COMP")];
                var refId = Text(row, "I_REF_ID");
                if (refId != null && _tables.TryGetValue(refId, out var table))
                {
                    // Incoming flows are searched across the whole flow table. A datastore
                    // component fed by any flow writes its table; one with no incoming flow reads
                    // it.
                    if (_connections.Rows.Cast<DataRow>().Any(c => Text(c, "END_COMP") == transformation.Uid))
                    {
                        transformation.AddTarget(table);
                    }
                    else
                    {
                        transformation.AddSource(table);
                    }
                }
                // Only the first filter row for a component is used. When filters were not
                // collected, _filters is null and this gives null.
                var filter = _filters?.Rows.Cast<DataRow>().FirstOrDefault(f => Text(f, "I_MAP_COMP") == transformation.Uid);
                if (filter != null)
                {
                    transformation.ExpressionFilter = Text(filter, "TXT");
                }
            }
        }
        return result;
    }

    /// <summary>
    /// These kinds are not read from the repository, so each returns an empty sequence for any
    /// project.
    /// </summary>
    public override IEnumerable<ConnectionElement> GetConnections(ProjectElement project) => Enumerable.Empty<ConnectionElement>();

    public override IEnumerable<DatasetElement> GetDatasets(ProjectElement project, IEnumerable<ConnectionElement> connections) => Enumerable.Empty<DatasetElement>();

    public override IEnumerable<SchemaElement> GetSchemas(ProjectElement project, IEnumerable<ConnectionElement> connections) => Enumerable.Empty<SchemaElement>();

    public override IEnumerable<FileElement> GetFiles(ProjectElement project, IEnumerable<ConnectionElement> connections) => Enumerable.Empty<FileElement>();

    public override IEnumerable<ParameterElement> GetParameters(ProjectElement project, IEnumerable<SchemaElement> schemata) => Enumerable.Empty<ParameterElement>();

    /// <summary>
    /// Gives each selected treatment its project.
    /// </summary>
    public override void LinkBetweenEntity(IEnumerable<ProjectElement> projects, IEnumerable<SchemaElement> schema)
    {
        // Only treatments already attached to each project are touched; each gets both the project
        // reference and a copy of its name.
        foreach (var project in projects)
        {
            foreach (var treatment in project.Treatments)
            {
                treatment.Project = project;
                treatment.ProjectName = project.Name;
            }
        }
    }

    public override void AnalyseEntity(IEnumerable<ProjectElement> projects)
    {
    }

    public override void LoadContextVariable(string propertiesPath)
    {
    }
}
