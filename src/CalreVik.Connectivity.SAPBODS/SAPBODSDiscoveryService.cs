/*
 * Reads a SAP BODS repository database, Oracle or SQL Server, and turns it into ETL cartography
 * elements. Each Extract method runs one query and fills a named table of a shared DataSet. The
 * Get methods read those tables back and throw InvalidOperationException when their table has not
 * been filled, and most of them are lazy iterators. AnalyseEntity opens a connection, analyses
 * every datastore, then walks each project's jobs and their child elements, attaching
 * transformation elements to the jobs, and closes the connection at the end. Datastore and
 * job-element objects are built with the current connection and run their own queries through it.
 */
#region

using System.Data;
using System.Data.Common;
using Microsoft.Data.SqlClient;
using CalreVik.connectivity.SAPBODS.Elements;
using CalreVik.Connectivity.Core;
using CalreVik.Connectivity.Core.Cartography.Etl;
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Connectivity.Models.Cartography.Elements.ETL;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using CalreVik.Connectivity.Models.Connection;
using CalreVik.Framework.Exceptions.Technical;
using NLog;
using Oracle.ManagedDataAccess.Client;
using DataSet = System.Data.DataSet;

#endregion

namespace CalreVik.connectivity.SAPBODS;

public class SAPBODSDiscoveryService : EtlDiscoveryServiceBase
{
    private IConnectionProvider<DbConnection> _dbConnectionProvider;
    /// <summary>
    /// Replaced by each OpenConnection call. Elements created afterwards capture whichever
    /// connection is current when they are constructed.
    /// </summary>
    private DbConnection _dbConnection;
    /// <summary>
    /// Shared by all Extract methods, each adding its own named table: Datastore, Projects,
    /// Treatments or Workflow.
    /// </summary>
    private DataSet _dataSet;
    /// <summary>
    /// Compared with "Oracle" exactly to pick the data adapter; any other value selects SQL Server.
    /// </summary>
    private string _databaseType;
    /// <summary>
    /// Analysed datastores keyed by name. They are kept across AnalyseEntity calls and handed by
    /// reference to every job element.
    /// </summary>
    private Dictionary<string, DatastoreSapBods> _datastoresSapBods;

    public SAPBODSDiscoveryService(IConnectionProvider<DbConnection> dbConnectionProvider, string databaseType, ILogger logger) : base(logger)
    {
        _dbConnectionProvider = dbConnectionProvider;
        _databaseType = databaseType;
        _datastoresSapBods = new Dictionary<string, DatastoreSapBods>();
    }

    public override IConnectionResult TestConnection()
    {
        var result = new ConnectionResult();
        try
        {
            OpenConnection();

            // IsConnectionOk is set only when the state reads Open, and the connection is closed
            // only in that branch.
            if (_dbConnection.State == ConnectionState.Open)
            {
                result.IsConnectionOk = true;
                CloseConnection();
            }
        }
        catch (Exception ex)
        {
            // Failures, including the TechnicalException from OpenConnection, become a result
            // message instead of propagating.
            result.ReturnMessages.Add(new GlobalConnectivityMessage { ComplementMessage = ex.Message, ScheduleMessageKey = "LoggingConnectivityError" });
        }

        return result;
    }

    protected override void OpenConnection()
    {
        try
        {
            Logger.Info("Try to open connection ");
            _dbConnection = _dbConnectionProvider.GetConnection();
            _dbConnection.Open();
            Logger.Info("The connection is open ");
        }
        catch (Exception ex)
        {
            Logger.Error(ex);
            // Any failure in getting or opening the connection is logged and rewrapped with the
            // ETL connection code.
            throw new TechnicalException(TechnicalExceptionCodesEnum.ETLConnectionException, "An error has occured during the SAP BODS connection opening", ex);
        }
    }

    protected override void CloseConnection()
    {
        try
        {
            // With no connection yet, the null-conditional comparison is true and the
            // null-conditional Close does nothing.
            if (_dbConnection?.State != ConnectionState.Closed)
            {
                _dbConnection?.Close();
            }
        }
        catch (Exception e)
        {
            // Errors are only logged as warnings, so closing in a finally block does not replace
            // an exception already in flight.
            Logger.Warn(e, "An error has occured during the oracle Genio connection closing");
        }
    }

    public override void AnalyseEntity(IEnumerable<ProjectElement> project)
    {
        try
        {
            // Opening first matters: the datastore and job-element objects created below take
            // _dbConnection as it stands at that point.
            OpenConnection();
            // Datastores go before jobs because job elements receive the datastore dictionary this
            // step fills.
            AnalyseDatastore();
            AnalyseJob(project);
        }
        finally
        {
            CloseConnection();
        }
    }

    private void AnalyseDatastore()
    {
        Logger.Debug("Anaylse Datastores");
        foreach (var Datastore in GetDataStore())
        {
            // A datastore whose name is already cached, from this call or an earlier one, is not
            // analysed again. When names repeat in the table, only the first is kept.
            if (!_datastoresSapBods.ContainsKey(Datastore.Name))
            {
                Datastore.AnalyseDataStore();
                _datastoresSapBods.Add(Datastore.Name, Datastore);
            }
        }
    }

    private void AnalyseJob(IEnumerable<ProjectElement> projects)
    {
        foreach (var project in projects)
        {
            foreach (var job in GetTraitements(project))
            {
                Logger.Debug($"AnalyseJob : Job Count :{job} for the prject ID {project.Uid}");
                // The job's elements are analysed before the job is attached to its project.
                AnalyseWorkflow(job);
                project.AddTargetElement(job);
            }
        }
    }

    private void AnalyseWorkflow(TreatmentElement job)
    {
        Logger.Debug("AnalyseWorkflow");
        var jobElementsInJob = GetJobsElement(job);
        // One dictionary is created per job and given by reference to each of its elements.
        // Whatever they store in it is seen by the job's other elements but not by other jobs.
        var jobElementDictionary = new Dictionary<string, JobElementSapBods>();
        foreach (var jobElement in jobElementsInJob)
        {
            Logger.Debug("Analyse job element : " + jobElement.Name);
            jobElement.JobElementsInJob = jobElementDictionary;
            jobElement.DatastoresSapBods = _datastoresSapBods;
            // Each element produces one transformation element, which is attached to the job.
            var transformationElement = jobElement.AnalyseAndGetTransformationElement(job);
            job.AddTargetElement(transformationElement);

        }
    }

    #region protected method

    protected override void ExtractConnections()
    {
    }

    protected override void ExtractDatasets()
    {
    }

    protected override void ExtractFiles()
    {
    }

    protected override void ExtractLinkBetweenEntity()
    {
    }

    protected override void ExtractParameters()
    {
    }

    #endregion
    #region public method

    private IEnumerable<DatastoreSapBods> GetDataStore()
    {
        // Because this is an iterator, the check and its exception only happen when enumeration
        // starts, not at the call.
        if (_dataSet == null || !_dataSet.Tables.Contains("Datastore"))
        {
            throw new InvalidOperationException("Datastores data have not been loaded");
        }

        var datastoreRows = _dataSet.Tables["Datastore"].Select();

        if (datastoreRows.Length == 0)
        {
            // An empty table is only logged, and the loop then yields nothing.
            Logger.Warn("No Datastores find");
        }

        foreach (var row in datastoreRows)
        {
            var DS = new DatastoreSapBods(_dbConnection, _databaseType, Logger)
            {
                Id = row["DATASTORE_ID"].ToString(),
                Name = row["DATASTORE_NAME"].ToString(),
            };
            yield return DS;
        }
    }

    public override ProjectElement GetProject(string projectId)
    {
        if (_dataSet == null || !_dataSet.Tables.Contains("Projects"))
        {
            throw new InvalidOperationException("Projects data have not been loaded");
        }

        // The id is placed in quotes inside a DataTable filter expression. The first matching row
        // wins, and null is returned when none matches. Unlike GetProjects this is not an
        // iterator, so the load check runs at once.
        var projectRow = _dataSet.Tables["Projects"].Select($"PROJECT_ID = '{projectId}'").FirstOrDefault();

        if (projectRow != null)
        {
            // Name and InternalIdentifiant both come from PROJECT_NAME.
            return new ProjectElement
            {
                Uid = projectRow["PROJECT_ID"].ToString(),
                Name = projectRow["PROJECT_NAME"].ToString(),
                InternalIdentifiant = projectRow["PROJECT_NAME"].ToString()
            };
        }

        return null;
    }

    public override IEnumerable<ProjectElement> GetProjects()
    {
        if (_dataSet == null || !_dataSet.Tables.Contains("Projects"))
        {
            throw new InvalidOperationException("Projects data have not been loaded");
        }

        var projectRows = _dataSet.Tables["Projects"].Select();

        if (projectRows.Length == 0)
        {
            Logger.Warn("No projects find");
        }

        foreach (var row in projectRows)
        {
            var project = new ProjectElement
            {
                Uid = row["PROJECT_ID"].ToString(),
                Name = row["PROJECT_NAME"].ToString(),
                InternalIdentifiant = row["PROJECT_NAME"].ToString()
            };

            yield return project;
        }
    }

    public override IEnumerable<TreatmentElement> GetTraitements(ProjectElement project)
    {
        if (_dataSet == null || !_dataSet.Tables.Contains("Treatments"))
        {
            throw new InvalidOperationException("Job data have not been loaded");
        }

        // Rows are filtered on the project's Uid, which GetProject and GetProjects set from
        // PROJECT_ID.
        var treatmentRows = _dataSet.Tables["Treatments"].Select($"PROJECT_ID = '{project.Uid}'");
        foreach (var row in treatmentRows)
        {
            // InternalIdentifiant chains the project's identifier and the job name: project
            // "Sales" with job "LoadDaily" gives "Sales.LoadDaily".
            var treatment = new TreatmentElement
            {
                Uid = row["OBJECT_KEY"].ToString(),
                Name = row["NAME"].ToString(),
                Project = project,
                ProviderComment = row["COMMENTS"].ToString(),
                InternalIdentifiant = project.InternalIdentifiant + "." + row["NAME"].ToString()
            };
            yield return treatment;
        }
    }

    public IEnumerable<JobElementSapBods> GetJobsElement(TreatmentElement job)
    {
        if (_dataSet == null || !_dataSet.Tables.Contains("Workflow"))
        {
            throw new InvalidOperationException("Workflow data have not been loaded");
        }

        // JOB_ID is the PARENT_OBJ_KEY alias from ExtractTransformations, so these are the rows
        // whose parent key is this job's Uid.
        var jobElementRows = _dataSet.Tables["Workflow"].Select($"JOB_ID = '{job.Uid}'");
        foreach (var row in jobElementRows)
        {
            // Guid joins the job Uid and the element ID with "@": job "12" and element "45" give
            // "12@45". The same element ID under two jobs therefore yields two distinct Guids.
            var jobElement = new JobElementSapBods(_dbConnection, _databaseType, Logger)
            {
                Guid = job.Uid + "@" + row["ID"].ToString(),
                Id = row["ID"].ToString(),
                Name = row["NAME"].ToString(),
                Comments = row["COMMENTS"].ToString(),
                Type = row["TYPE"].ToString(),
                Usage = row["USAGE"].ToString(),
                Datastore = row["DS"].ToString(),
                Owner = row["OWNER"].ToString(),
                JobGuid = job.Uid
            };
            yield return jobElement;
        }
    }
    #endregion

    #region require base class method to be override

    public override IEnumerable<TransformationElement> GetTransformations(ProjectElement project, IEnumerable<DatasetElement> datasets)
    {
        throw new NotImplementedException();
    }

    public override void LinkBetweenEntity(IEnumerable<ProjectElement> project, IEnumerable<SchemaElement> schema)
    {
        throw new NotImplementedException();
    }

    public override void LoadContextVariable(string propertiesPath)
    {
        throw new NotImplementedException();
    }

    protected override void ExtractDatabases()
    {
        try
        {
            if (_dataSet == null)
            {
                _dataSet = new DataSet();
            }

            var query = $"SELECT DATASTORE_NAME, DATASTORE_ID FROM ALVW_DATASTOREINFO";

            // Exactly "Oracle" selects the Oracle adapter. Otherwise the connection is cast to
            // SqlConnection, and a cast failure is caught below and rewrapped like any query
            // error.
            DbDataAdapter dataAdapter = _databaseType == "Oracle" ? new OracleDataAdapter(query, (OracleConnection)_dbConnection) : new SqlDataAdapter(query, (SqlConnection)_dbConnection);

            // Rows go into a table named Datastore, which GetDataStore reads.
            dataAdapter.Fill(_dataSet, "Datastore");
        }
        catch (Exception ex)
        {
            throw new TechnicalException(TechnicalExceptionCodesEnum.ETLExtractionException, "An error has occured during the projects recuperation", ex);
        }
    }

    protected override void ExtractProjects()
    {
        try
        {
            if (_dataSet == null)
            {
                _dataSet = new DataSet();
            }

            var query = $"SELECT PROJECT_ID, PROJECT_NAME FROM ALVW_PROJECTINFO ORDER BY PROJECT_NAME";

            DbDataAdapter dataAdapter = _databaseType == "Oracle" ? new OracleDataAdapter(query, (OracleConnection)_dbConnection) : new SqlDataAdapter(query, (SqlConnection)_dbConnection);

            // Fills Projects, already ordered by project name in the query, for GetProject and
            // GetProjects.
            dataAdapter.Fill(_dataSet, "Projects");
        }
        catch (Exception ex)
        {
            throw new TechnicalException(TechnicalExceptionCodesEnum.ETLExtractionException, "An error has occured during the projects recuperation", ex);
        }
    }

    protected override void ExtractTraitements()
    {
        try
        {
            if (_dataSet == null)
            {
                _dataSet = new DataSet();
            }

            // The join keeps each job with its project, so a job listed under several projects
            // gives one row per project. GetTraitements reads these rows by PROJECT_ID.
            var query = $"SELECT OBJECT_KEY, NAME, GUID, VERSION, COMMENTS,PROJECT_ID FROM AL_LANG, ALVW_PROJECT_JOB WHERE OBJECT_KEY = JOB_ID";

            DbDataAdapter dataAdapter = _databaseType == "Oracle" ? new OracleDataAdapter(query, (OracleConnection)_dbConnection) : new SqlDataAdapter(query, (SqlConnection)_dbConnection);

            dataAdapter.Fill(_dataSet, "Treatments");
        }
        catch (Exception ex)
        {
            throw new TechnicalException(TechnicalExceptionCodesEnum.ETLExtractionException, "An error has occured during the treatment recuperation", ex);
        }
    }

    protected override void ExtractTransformations()
    {
        try
        {
            if (_dataSet == null)
            {
                _dataSet = new DataSet();
            }

            // Only WorkFlow, DataFlow and Table descendants are kept, and the aliases match the
            // column names GetJobsElement reads.
            var query = $"SELECT DESCEN_OBJ_KEY AS ID, DESCEN_OBJ AS NAME, DESCEN_OBJ_TYPE AS TYPE, DESCEN_OBJ_USAGE AS USAGE, DESCEN_OBJ_DESC AS COMMENTS, DESCEN_OBJ_DS AS DS, PARENT_OBJ_KEY AS JOB_ID, DESCEN_OBJ_OWNER AS OWNER FROM AL_PARENT_CHILD WHERE DESCEN_OBJ_TYPE in ('WorkFlow', 'DataFlow', 'Table')";

            DbDataAdapter dataAdapter = _databaseType == "Oracle" ? new OracleDataAdapter(query, (OracleConnection)_dbConnection) : new SqlDataAdapter(query, (SqlConnection)_dbConnection);

            // The table is named Workflow although it also holds data flows and tables.
            dataAdapter.Fill(_dataSet, "Workflow");
        }
        catch (Exception ex)
        {
            throw new TechnicalException(TechnicalExceptionCodesEnum.ETLExtractionException, "An error has occured during the projects recuperation", ex);
        }
    }

    #endregion

    #region not supported method

    public override IEnumerable<FileElement> GetFiles(ProjectElement project, IEnumerable<ConnectionElement> connections)
    {
        throw new NotImplementedException();
    }

    public override IEnumerable<ParameterElement> GetParameters(ProjectElement project, IEnumerable<SchemaElement> schemata)
    {
        throw new NotImplementedException();
    }

    public override IEnumerable<SchemaElement> GetSchemas(ProjectElement project, IEnumerable<ConnectionElement> connections)
    {
        throw new NotImplementedException();
    }

    public override IEnumerable<ConnectionElement> GetConnections(ProjectElement project)
    {
        throw new NotImplementedException();
    }

    public override IEnumerable<DatasetElement> GetDatasets(ProjectElement project, IEnumerable<ConnectionElement> connections)
    {
        throw new NotImplementedException();
    }

    #endregion
}
