/*
 * Discovers an ETL repository through SQL. Each Extract method loads one repository table whole
 * into a DataTable field, and the Get methods build project, connection, treatment, dataset,
 * schema and parameter elements from those tables, filtering rows by project id. LinkBetweenEntity
 * then scans each treatment script line by line to attach source and target datasets, and
 * AnalyseEntity hands datasets and scripts to GenioAnalyseScriptTools. The Extract calls need an
 * open connection, while the Get and link methods work only on the loaded tables.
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

namespace CalreVik.Connectivity.Genio;

/// <summary>
/// Reads a Genio repository on Oracle: projects, their connections, processes (treatments with
/// their script), datasets with their fields, and parameters. Each process script is then analysed
/// by GenioAnalyseScriptTools against the datasets it reads and writes.
/// </summary>
public class GenioDiscoveryService : EtlDiscoveryServiceBase
{
    private readonly IConnectionProvider<DbConnection> _connectionProvider;
    private readonly GenioAnalyseScriptTools _analyseScriptTools;
    /// <summary>
    /// Shared by Query and the open and close methods, and replaced on every OpenConnection.
    /// </summary>
    private DbConnection _connection;

    /// <summary>
    /// Filled by the Extract methods and read by the Get methods; while a table is still null, the
    /// Get methods that read it return an empty list.
    /// </summary>
    private DataTable _projects;
    private DataTable _connections;
    private DataTable _treatments;
    private DataTable _datasets;
    private DataTable _parameters;

    public GenioDiscoveryService(IConnectionProvider<DbConnection> connectionProvider, ILogger logger) : base(logger)
    {
        _connectionProvider = connectionProvider;
        _analyseScriptTools = new GenioAnalyseScriptTools(logger);
    }

    /// <summary>
    /// OpenConnection wraps every failure, so the complement message is the wrapper's text rather
    /// than the driver's message. The finally block closes the connection whether or not the open
    /// worked.
    /// </summary>
    public override IConnectionResult TestConnection()
    {
        var result = new ConnectionResult();
        try
        {
            OpenConnection();
            result.IsConnectionOk = _connection.State == ConnectionState.Open;
        }
        catch (Exception ex)
        {
            result.ReturnMessages.Add(new GlobalConnectivityMessage { ComplementMessage = ex.Message, ScheduleMessageKey = "LoggingConnectivityError" });
        }
        finally
        {
            CloseConnection();
        }
        return result;
    }

    protected override void OpenConnection()
    {
        try
        {
            Logger.Info("Try to open connection ");
            // A new connection is taken from the provider on each call.
            _connection = _connectionProvider.GetConnection();
            _connection.Open();
        }
        catch (Exception ex)
        {
            Logger.Error(ex);
            throw new TechnicalException(TechnicalExceptionCodesEnum.ETLConnectionException, "An error has occured during the Genio connection opening", ex);
        }
    }

    protected override void CloseConnection()
    {
        // Does nothing when no connection was taken or it is already closed, so TestConnection's
        // finally can always call it.
        if (_connection != null && _connection.State != ConnectionState.Closed)
        {
            _connection.Close();
        }
    }

    /// <summary>
    /// Reads the whole result into memory; the command and reader are disposed when the method
    /// returns, after Load has consumed the reader. It needs _connection open.
    /// </summary>
    private DataTable Query(string sql)
    {
        using var command = _connection.CreateCommand();
        command.CommandText = sql;
        var table = new DataTable();
        using var reader = command.ExecuteReader();
        table.Load(reader);
        return table;
    }

    /// <summary>
    /// DBNull becomes null and other values their string form, e.g. a numeric id 42 becomes "42",
    /// so every id comparison below is between strings.
    /// </summary>
    private static string Text(DataRow row, string column) => row[column] == DBNull.Value ? null : Convert.ToString(row[column]);

    /// <summary>
    /// A null date becomes default(DateTime), that is DateTime.MinValue, rather than a nullable
    /// value.
    /// </summary>
    private static DateTime Date(DataRow row, string column) => row[column] == DBNull.Value ? default : Convert.ToDateTime(row[column]);

    /// <summary>
    /// Exact, case-sensitive string match on the column; a table not yet extracted gives no rows.
    /// </summary>
    private static IEnumerable<DataRow> Rows(DataTable table, string column, string value)
        => table == null ? Enumerable.Empty<DataRow>() : table.Rows.Cast<DataRow>().Where(r => Text(r, column) == value);

    protected override void ExtractProjects() => _projects = Query("SELECT PRJ_ID, PRJ_NAME, PRJ_DESCRIPTION FROM GEN_PROJECT");

    protected override void ExtractTraitements()
        => _treatments = Query("SELECT PRC_ID, PRJ_ID, PRC_NAME, PRC_SCRIPT, CRE_USER, CRE_DATE, UPD_USER, UPD_DATE FROM GEN_PROCESS");

    protected override void ExtractConnections() => _connections = Query("SELECT CNX_ID, PRJ_ID, CNX_NAME, CNX_TECHNO, CNX_DATABASE FROM GEN_CONNECTION");

    /// <summary>
    /// The left join yields one row per field, or a single row with null field columns for a
    /// dataset without fields; GetDatasets groups these rows back by dataset.
    /// </summary>
    protected override void ExtractDatasets()
        => _datasets = Query("SELECT d.DTS_ID, d.PRJ_ID, d.CNX_ID, d.DTS_NAME, f.FLD_NAME, f.FLD_EXPRESSION FROM GEN_DATASET d LEFT JOIN GEN_DATASET_FIELD f ON f.DTS_ID = d.DTS_ID");

    protected override void ExtractParameters() => _parameters = Query("SELECT PRM_ID, PRJ_ID, PRM_NAME, PRM_VALUE FROM GEN_PARAMETER");

    protected override void ExtractTransformations()
    {
    }

    protected override void ExtractDatabases()
    {
    }

    protected override void ExtractFiles()
    {
    }

    protected override void ExtractLinkBetweenEntity()
    {
    }

    /// <summary>
    /// The project name doubles as its internal identifier and prefixes the identifiers of its
    /// treatments and datasets: project Sales with process Load gives Sales.Load.
    /// </summary>
    public override IEnumerable<ProjectElement> GetProjects()
        => _projects == null ? Enumerable.Empty<ProjectElement>() : _projects.Rows.Cast<DataRow>().Select(r => new ProjectElement
        {
            Uid = Text(r, "PRJ_ID"),
            Name = Text(r, "PRJ_NAME"),
            Description = Text(r, "PRJ_DESCRIPTION"),
            InternalIdentifiant = Text(r, "PRJ_NAME")
        }).ToList();

    /// <summary>
    /// Rebuilds the whole project list on each call and returns null when no Uid matches.
    /// </summary>
    public override ProjectElement GetProject(string projectId) => GetProjects().FirstOrDefault(p => p.Uid == projectId);

    public override IEnumerable<ConnectionElement> GetConnections(ProjectElement project)
        => Rows(_connections, "PRJ_ID", project.Uid).Select(r => new ConnectionElement { Uid = Text(r, "CNX_ID"), Name = Text(r, "CNX_NAME") }).ToList();

    public override IEnumerable<TreatmentElement> GetTraitements(ProjectElement project)
        => Rows(_treatments, "PRJ_ID", project.Uid).Select(r => new TreatmentElement
        {
            Uid = Text(r, "PRC_ID"),
            Name = Text(r, "PRC_NAME"),
            Script = Text(r, "PRC_SCRIPT"),
            Project = project,
            ProjectName = project.Name,
            InternalIdentifiant = project.InternalIdentifiant + "." + Text(r, "PRC_NAME"),
            CreationAuthor = Text(r, "CRE_USER"),
            CreationDate = Date(r, "CRE_DATE"),
            ModificationAuthor = Text(r, "UPD_USER"),
            ModificationDate = Date(r, "UPD_DATE")
        }).ToList();

    /// <summary>
    /// One dataset per repository dataset of the project, each field giving a transformation that
    /// computes its column.
    /// </summary>
    public override IEnumerable<DatasetElement> GetDatasets(ProjectElement project, IEnumerable<ConnectionElement> connections)
    {
        var datasets = new List<DatasetElement>();
        // Grouping by DTS_ID rejoins the field rows of each dataset; the name and identifier come
        // from the first row, as they repeat across the group.
        foreach (var group in Rows(_datasets, "PRJ_ID", project.Uid).GroupBy(r => Text(r, "DTS_ID")))
        {
            var first = group.First();
            var dataset = new DatasetElement { Uid = group.Key, Name = Text(first, "DTS_NAME"), InternalIdentifiant = project.InternalIdentifiant + "." + Text(first, "DTS_NAME") };
            // Skips the null-field row that a dataset without fields gets from the left join, so
            // such a dataset has no transformations.
            foreach (var field in group.Where(r => Text(r, "FLD_NAME") != null))
            {
                // A field without an expression gets an empty string rather than null as its
                // expression.
                dataset.AddTargetElement(new TransformationElement
                {
                    Name = dataset.Name + "." + Text(field, "FLD_NAME"),
                    TargetColumn = Text(field, "FLD_NAME"),
                    ExpressionColumn = Text(field, "FLD_EXPRESSION") ?? string.Empty,
                    Dataset = dataset
                });
            }
            datasets.Add(dataset);
        }
        return datasets;
    }

    /// <summary>
    /// One schema per repository connection of the project, named after the connection and carrying
    /// its database name and technology.
    /// </summary>
    public override IEnumerable<SchemaElement> GetSchemas(ProjectElement project, IEnumerable<ConnectionElement> connections)
        => Rows(_connections, "PRJ_ID", project.Uid).Select(r => new SchemaElement
        {
            Name = Text(r, "CNX_NAME"),
            Database = new DatabaseElement { Name = Text(r, "CNX_DATABASE"), Technology = Text(r, "CNX_TECHNO") }
        }).ToList();

    public override IEnumerable<FileElement> GetFiles(ProjectElement project, IEnumerable<ConnectionElement> connections) => Enumerable.Empty<FileElement>();

    /// <summary>
    /// The field transformations of the given datasets that belong to the project.
    /// </summary>
    public override IEnumerable<TransformationElement> GetTransformations(ProjectElement project, IEnumerable<DatasetElement> datasets)
        => datasets.Where(d => project.TargetDataset.Contains(d)).SelectMany(d => d.TargetTransformations).ToList();

    public override IEnumerable<ParameterElement> GetParameters(ProjectElement project, IEnumerable<SchemaElement> schemata)
        => Rows(_parameters, "PRJ_ID", project.Uid).Select(r => new ParameterElement { Uid = Text(r, "PRM_ID"), Name = Text(r, "PRM_NAME"), Value = Text(r, "PRM_VALUE") }).ToList();

    /// <summary>
    /// A process reads the datasets its script loops over (ForAll / ForEach) and writes those it
    /// adds or updates rows in.
    /// </summary>
    public override void LinkBetweenEntity(IEnumerable<ProjectElement> projects, IEnumerable<SchemaElement> schema)
    {
        // Datasets are gathered from every project, so a script can be linked to a dataset of
        // another project.
        var datasets = projects.SelectMany(p => p.TargetDataset).ToList();
        foreach (var treatment in projects.SelectMany(p => p.Treatments))
        {
            foreach (var line in (treatment.Script ?? string.Empty).Split('\n'))
            {
                // Matching is by plain substring on each line. A line mentioning CustomerOrders
                // also matches a dataset named Customer, and a dataset is found again on every
                // line that names it.
                foreach (var dataset in datasets.Where(d => !string.IsNullOrEmpty(d.Name) && line.Contains(d.Name)))
                {
                    // Loop keywords are tested first, so a line holding both ForEach and AddRow
                    // counts only as a read.
                    if (line.Contains("ForAll") || line.Contains("ForEach"))
                    {
                        // The Contains checks stop a dataset from being added twice when its name
                        // appears on several lines.
                        if (!treatment.SourceDataset.Contains(dataset)) treatment.AddSourceElement(dataset);
                    }
                    else if (line.Contains("AddRow") || line.Contains("UpdateRow") || line.Contains("SmartUpdate") || line.Contains("SmartInsert") || line.Contains("DeleteRow"))
                    {
                        if (!treatment.TargetDataset.Contains(dataset)) treatment.AddTargetElement(dataset);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Datasets are analysed before treatments. A dataset failure is not caught and ends the whole
    /// analysis, while a failing script is logged as a warning and skipped so the other treatments
    /// still run.
    /// </summary>
    public override void AnalyseEntity(IEnumerable<ProjectElement> projects)
    {
        foreach (var project in projects)
        {
            foreach (var dataset in project.TargetDataset)
            {
                _analyseScriptTools.AnalyseDataset(dataset);
            }
            foreach (var treatment in project.Treatments.Where(t => !string.IsNullOrEmpty(t.Script)))
            {
                try
                {
                    _analyseScriptTools.AnalyseTraitement(treatment);
                }
                catch (Exception ex)
                {
                    Logger.Warn(ex, "Script of " + treatment.Name + " not analysed");
                }
            }
        }
    }

    public override void LoadContextVariable(string propertiesPath)
    {
    }
}
