/*
 * Runs connectors that test, discover and traverse data sources, tracks each traversal as a
 * processing follow-up record keyed by a Guid, and serves the stored result, log files and status
 * of each run. ExecuteConnectivity inserts an Initialized follow-up, builds the connector,
 * registers a CancellationTokenSource in a static dictionary and starts ExecuteConnectivityTask.
 * That task marks the run OnGoing, traverses, records Error or Aborted on failure, writes a zipped
 * result file in every outcome and records Success with the file path. The token dictionary is
 * shared by all instances, and the _logger field is replaced by a per-run logger in several
 * methods, so later calls on the same instance log through the last logger set.
 */
using CalreVik.BLL.Services;
using CalreVik.Connectivity.Api.Dto;
using CalreVik.Connectivity.Api.Factories;
using CalreVik.Connectivity.Api.Mapper;
using CalreVik.Connectivity.Api.Settings;
using CalreVik.Connectivity.Common.Enums;
using CalreVik.Connectivity.Core;
using CalreVik.Connectivity.Core.Logger;
using CalreVik.Connectivity.Core.Persistence.Models;
using CalreVik.Connectivity.Core.Persistence.Services;
using CalreVik.Connectivity.JavaProxy;
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Connectivity.Models.Cartography.Result;
using CalreVik.Connectivity.Models.Connection;
using CalreVik.Contracts.Constants.Scheduler;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.FileSystem;
using CalreVik.Framework.FileSystem.FileArchive;
using CalreVik.Framework.FileSystem.Types;
using CalreVik.Framework.Helpers;
using Newtonsoft.Json;
using NLog;
using NLog.Config;
using NLog.Layouts;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace CalreVik.Connectivity.Api.Services
{

    /// <summary>
    /// Every run created by ExecuteConnectivity is identified by the Guid of its follow-up record,
    /// and every other public method takes that Guid.
    /// </summary>
    public class ConnectivityService : IConnectivityService
    {
        #region Fields

        /// <summary>
        /// Static so that an abort from any instance reaches runs started by any other instance.
        /// Entries are added when a run starts and are removed and disposed when its task finishes.
        /// </summary>
        private static readonly ConcurrentDictionary<Guid, CancellationTokenSource> CancellationTokens = new ConcurrentDictionary<Guid, CancellationTokenSource>();

        private readonly IConnectorFactory _connectorFactory;
        private readonly IProcessingFollowupService _processingService;
        private readonly IProcessingStepHistoryService _processingStepHistory;
        private readonly IFileManager _fileManager;
        private readonly IArchiveManager _zipManager;
        private readonly IApiSettings _apiSettings;
        /// <summary>
        /// Not readonly: GetConnectivityResult, CleanResult, ExecuteConnectivity and
        /// CleanResultFileOfProcessing overwrite it with the logger for a given run id.
        /// </summary>
        private ILogger _logger = LogManager.GetCurrentClassLogger();
        #endregion

        #region Ctor

        public ConnectivityService(IConnectorFactory connectorFactory, IProcessingFollowupService processingService, IFileManager fileManager, IArchiveManager zipManager, IApiSettings apiSettings, IProcessingStepHistoryService processingStepHistory)
        {
            _connectorFactory = connectorFactory;
            _processingService = processingService;
            _fileManager = fileManager;
            _zipManager = zipManager;
            _apiSettings = apiSettings;
            _processingStepHistory = processingStepHistory;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Cancels every registered run. AbortConnectivity catches its own errors, so one failing
        /// cancel does not stop the loop. Enumerating a ConcurrentDictionary while finishing tasks
        /// remove entries does not throw.
        /// </summary>
        public void AbortAllConnectivities()
        {
            foreach (var cancellationToken in CancellationTokens)
            {
                AbortConnectivity(cancellationToken.Key);
            }
        }

        /// <summary>
        /// Only the read of the file is guarded. An exception from looking up the follow-up or
        /// opening the file in GetResultFileOfProcessing reaches the caller. A run with no
        /// follow-up or no recorded path gives null.
        /// </summary>
        public IMemoryFile GetConnectivityResult(Guid id)
        {
            _logger = ConnectivityProcessingLogger.Get(id);

            var file = GetResultFileOfProcessing(id);
            try
            {
                return file?.GetAsMemoryFile();
            }
            catch (Exception ex)
            {
                _logger.Warn(ex, $"Error on getting file for connectivity : {id}");
                return null;
            }
        }

        /// <summary>
        /// Any failure, including the FunctionalException for an empty log directory, is logged as
        /// a warning and turned into null, as is the case where no log file matches the id.
        /// </summary>
        public IMemoryFile GetConnectivityLogFile(Guid id)
        {
            try
            {
                var file = GetLogFileOfProcessing(id);
                return file;
            }
            catch (Exception ex)
            {
                _logger.Warn(ex, $"Error on getting file for connectivity : {id}");
                return null;
            }
        }

        /// <summary>
        /// The result file is removed first. Only when that succeeds, or when there is no file at
        /// all, are the step history and the follow-up deleted. A failed file deletion therefore
        /// keeps the records, and the call can be repeated. Any exception gives false.
        /// </summary>
        public bool CleanResult(Guid id)
        {
            _logger = ConnectivityProcessingLogger.Get(id);
            try
            {
                if (CleanResultFileOfProcessing(id))
                {
                    _processingStepHistory.DeleteProcessingStepsHistoryById(id);
                    _processingService.DeleteProcessingFollowupById(id);
                    return true;
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"Error during clean of result {id}");
            }

            return false;
        }

        public bool CleanLogFile(Guid id)
        {
            _logger.Info($"Clean log file {id}");
            // The named file target is flushed so that lines still buffered for this run are
            // written before the files are deleted.
            var target = LogManager.Configuration.ConfiguredNamedTargets.FirstOrDefault(cnt => cnt.Name == "fileConnectivityProcessing");
            target?.Flush(e => { });

            LogManager.Configuration.Variables.TryGetValue("logdir", out var layout);
            var logDir = (layout as SimpleLayout)?.Text;
            // Matches every top-level file whose name starts with the id. The result is true only
            // when the file manager reports as many deletions as matches, so zero matches also
            // gives true.
            var logFilesPath = Directory.GetFiles(logDir, $"{id}*", SearchOption.TopDirectoryOnly);
            var deletedFiles = _fileManager.DeleteFiles(logFilesPath.ToList());
            return deletedFiles.Count == logFilesPath.Length;
        }
        #endregion

        public TestConnectionResponse TestConnection(ConnectorTypeEnum connectorType, TestConnectionRequest testConnectionRequest)
        {

            var connector = GetConnector(connectorType, testConnectionRequest.ConnectivityParameters);

            var result = new TestConnectionResponse();
            // When the connector returns null, the response keeps its default values.
            IConnectionResult boolResult = connector.TestConnection();
            if (boolResult != null)
            {
                result.IsConnectionOk = boolResult.IsConnectionOk;
                result.ReturnMessages = boolResult.ReturnMessages.ToList();
            }

            return result;
        }
        public DiscoverElementsResponse DiscoverElements(ConnectorTypeEnum connectorType, DiscoverElementsRequest discoverElementsRequest)
        {
            var connector = GetConnector(connectorType, discoverElementsRequest.ConnectivityParameters);

            var result = new DiscoverElementsResponse();
            // When the connector returns null, Elements and ReturnMessages keep their defaults.
            ICartographyResult cartographyResult = connector.Discover();
            if (cartographyResult != null)
            {
                result.Elements = cartographyResult.CartographyElements.ToList();
                result.ReturnMessages = cartographyResult.GlobalConnectivityMessages.ToList();
            }

            return result;
        }

        ///<inheritdoc/>
        public ExtendDiscoverElementsResponse ExtendDiscoverElements(ConnectorTypeEnum connectorType, ExtendDiscoverElementsRequest discoverElementsRequest)
        {
            var connector = GetConnector(connectorType, discoverElementsRequest.ConnectivityParameters);

            // Elements is null when ExtendDiscover returns null.
            var result = new ExtendDiscoverElementsResponse
            {
                Elements = connector.ExtendDiscover(discoverElementsRequest.Identiant)?.CartographyElements.ToList()
            };

            return result;
        }

        /// <summary>
        /// With asyncExec true, returns the run id as soon as the task is started. With false,
        /// blocks until the task ends. The follow-up is created first because the per-run logger is
        /// keyed by its id. If building the connector throws, the follow-up stays Initialized and
        /// the exception is logged and rethrown.
        /// </summary>
        public Guid ExecuteConnectivity(ConnectorTypeEnum connectorType, string targetName, Dictionary<string, string> connectivityParameters, Dictionary<string, string> connectivityfilters, bool asyncExec = true)
        {
            Guid id;
            try
            {
                //Set connectivity initialized
                id = SetConnectivityInitialized(targetName);
                _logger = ConnectivityProcessingLogger.Get(id);
                _logger.Info($"Execute connectivity {connectorType} - {targetName}");
                //Get the connector
                _connectorFactory.SetContext(_logger);
                var connector = GetConnector(connectorType, connectivityParameters);

                //Traverse (extract)
                var token = new CancellationTokenSource();

                var cancellationToken = token.Token;
                // The token is registered before the task starts, so AbortConnectivity can find it
                // as soon as the id exists.
                CancellationTokens.TryAdd(id, token);
                var task = ExecuteConnectivityTask(id, connectorType, targetName, connector, connectivityfilters, cancellationToken);
                // Wait with the run's own token throws OperationCanceledException when the run is
                // aborted during a synchronous call. That exception is logged and rethrown by the
                // catch below.
                if (!asyncExec)
                    task.Wait(cancellationToken);
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
                throw;
            }

            return id;
        }

        public void SetConnectivitiesStayedOnGoingToError()
        {
            try
            {
                // The status is stored as an int, so the enum is cast for the comparison.
                var ongoingConnectivities = _processingService.FindProcessingFollowup(p => p.ProcessingStatus == (int)ProcessingStatus.OnGoing).ToList();
                if (!ongoingConnectivities.Any())
                    return;
                // Ids are concatenated with a trailing separator, for example "a, b, " for two
                // runs, and written in one warning.
                var ids = string.Empty;
                foreach (var ongoing in ongoingConnectivities)
                {
                    ids += ongoing.Id + ", ";
                    ongoing.ProcessingStatus = (int)ProcessingStatus.Error;
                    // Each record is updated separately. If one update throws, the records already
                    // updated stay in Error and the rest stay OnGoing.
                    _processingService.UpdateProcessingFollowup(ongoing);
                }

                _logger.Warn("The following connectivity processing [{0}] stayed in ongoing status. They have been set to error.", ids);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Error during clean of ongoing connectivities on restarting");
            }
        }

        public void AbortConnectivity(Guid id)
        {
            try
            {
                // An unknown or already finished id leaves token null, and nothing happens. Any
                // exception thrown by Cancel is logged, not rethrown.
                CancellationTokens.TryGetValue(id, out var token);
                token?.Cancel();
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"Error on abort connectivity {id}");
            }
        }

        ///<inheritdoc/>
        public ConnectivityStatusResponse GetStatus(Guid id)
        {
            // A missing follow-up gives a response with status Unknown instead of null.
            var processingFollowup = _processingService.GetProcessingFollowupById(id);
            if (processingFollowup == null)
            {
                return new ConnectivityStatusResponse
                {
                    Id = id,
                    ProcessingStatus = ProcessingStatus.Unknown
                };
            }
            var followup = processingFollowup.MapProcessingFollowupToConnectivityStatusResponse();

            ProcessingStepsHistory stepsHistory = _processingStepHistory.GetProcessingStepsHistoryById(id);
            // Steps are sorted by start time. Each label is resolved from the connectivity type,
            // the step number and whether the run went through the Java proxy. StepsHistory stays
            // null when no history exists.
            followup.StepsHistory = stepsHistory?.ProcessingSteps?.OrderBy(p => p.BeginExecution).Select(p => new StepsHistory
            {
                BeginExecution = p.BeginExecution,
                EndExecution = p.EndExecution,
                StepNumber = p.Step,
                StepLabel = StepEnumSelector.GetValue(stepsHistory.ConnectivityType, p.Step, stepsHistory.ByJavaProxy)
            }).ToList();

            return followup;
        }

        ///<inheritdoc/>
        public IEnumerable<ConnectivityStatusResponse> GetStatuses(ProcessingStatus? processingStatus)
        {
            var connectivityStatusResponses = new List<ConnectivityStatusResponse>();

            // With no status given, every follow-up is returned. Otherwise only those with that
            // status are returned. The status is taken as its number before the query: LiteDB
            // would write the captured enum in the query as its name.
            var status = (int?)processingStatus;
            var list = !processingStatus.HasValue
                ? _processingService.GetAllProcessingFollowup()
                : _processingService.FindProcessingFollowup(p => p.ProcessingStatus == status);

            foreach (var followup in list)
            {
                connectivityStatusResponses.Add(followup.MapProcessingFollowupToConnectivityStatusResponse());
            }

            return connectivityStatusResponses;
        }

        #region Private Methods

        /// <summary>
        /// Turns factory failures into the service's exception types. KeyNotFoundException means
        /// the connector type has no registration and becomes a FunctionalException that keeps the
        /// cause. Any other exception is logged and replaced by a TechnicalException without an
        /// inner exception.
        /// </summary>
        private IConnectivityConnector GetConnector(ConnectorTypeEnum connectorType, Dictionary<string, string> connectivityParameters)
        {
            IConnectivityConnector connector = null;
            try
            {
                connector = _connectorFactory.GetConnector(connectorType, connectivityParameters);
            }
            catch (KeyNotFoundException klex)
            {
                _logger.Warn($"{connectorType} : {klex.Message}");
                throw new FunctionalException(FunctionalExceptionCodesEnum.ConnectivityConnectorNotFound, klex.Message, klex);
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
                throw new TechnicalException(TechnicalExceptionCodesEnum.Other, "Error occured during get connector operation");
            }

            return connector;
        }

        private Task ExecuteConnectivityTask(Guid id, ConnectorTypeEnum connectorType, string name, IConnectivityConnector connector, Dictionary<string, string> connectivityfilters, CancellationToken cancellationToken)
        {
            // Runs on the caller's thread before the task is queued, so the follow-up is already
            // OnGoing when ExecuteConnectivity returns.
            SetConnectivityStarted(id);
            return Task.Run(() =>
            {
                // Starts as an empty result so the catch blocks can add messages even when
                // Traverse never returned.
                ICartographyResult cartographyResult = new CartographyResult();
                var failed = false;
                try
                {
                    cancellationToken.ThrowIfCancellationRequested();
                    _logger.Info($"Execute Traverse {id}");
                    cartographyResult = connector.Traverse(name, id, connectivityfilters, cancellationToken);
                    // Checked again after Traverse, so a cancel requested while Traverse completed
                    // normally still records the run as Aborted and skips Success.
                    cancellationToken.ThrowIfCancellationRequested();
                    _logger.Info($"End execute Traverse {id}");
                }
                catch (TechnicalException tex)
                {
                    var scheduleKeyMessage = "TraverseConnectivityError";
                    // These three codes are reported under the logging error key. Every other
                    // technical error uses the traverse error key. All of them mark the message
                    // InError.
                    if (tex.Code == (int)TechnicalExceptionCodesEnum.WarningMetadataRegistering
                        || tex.Code == (int)TechnicalExceptionCodesEnum.GetUuidFromTable
                        || tex.Code == (int)TechnicalExceptionCodesEnum.InvalidIcEvents)
                    {
                        scheduleKeyMessage = "LoggingConnectivityError";
                    }
                    var connectivityMessage = new GlobalConnectivityMessage
                    {
                        ComplementMessage = tex.Message,
                        ScheduleMessageKey = scheduleKeyMessage,
                        StatusMessage = ScheduleExecutionResultStatusEnum.InError
                    };
                    cartographyResult.GlobalConnectivityMessages.Add(connectivityMessage);
                    SetConnectivityError(id);
                    failed = true;
                }
                catch (OperationCanceledException)
                {
                    _logger.Info($"Connectivity execution {id} aborted");
                    SetConnectivityAborted(id);
                    failed = true;
                }
                catch (Exception ex)
                {
                    // The inner exception's message, when present, is appended after a space.
                    // Otherwise a trailing space remains.
                    var connectivityMessage = new GlobalConnectivityMessage
                    {
                        StatusMessage = ScheduleExecutionResultStatusEnum.InError,
                        ComplementMessage = ex.Message + " " + ex.InnerException?.Message,
                        ScheduleMessageKey = "TraverseConnectivityError"
                    };
                    cartographyResult.GlobalConnectivityMessages.Add(connectivityMessage);
                    _logger.Error(ex, $"Error during execution of connectivity {id}");
                    SetConnectivityError(id);
                    failed = true;
                }
                finally
                {
                    var filePath = string.Empty;
                    // The type tests are exact, so a subclass of these proxy connectors is saved
                    // through SaveToDisk. Proxy connectors have written Final.json into their temp
                    // directory, and that file is zipped. Every other connector has its in-memory
                    // result serialized.
                    if (connector.GetType() == typeof(EtlJavaProxyConnectivityConnector)
                        || connector.GetType() == typeof(DatabaseJavaProxyConnectivityConnector) 
                        || connector.GetType() == typeof(ReportingJavaProxyConnectivityConnector))
                    {
                        filePath = CreateZip(connectorType, id, name, ((JavaProxyConnectivityConnectorBase)connector).JavaProxyExecutor.DirectoryTemp);
                    }
                    else
                    {
                        filePath = SaveToDisk(connectorType, id, name.Replace("|", ""), cartographyResult); 
                    }
                    // The result file is written even for errors and aborts, so the error messages
                    // are saved. Only a successful run records the path that GetConnectivityResult
                    // reads.
                    if (!failed)
                        SetConnectivitySucceded(id, filePath);
                    // Removing and disposing here keeps the dictionary limited to runs that have
                    // not finished.
                    CancellationTokens.TryRemove(id, out var token);
                    token?.Dispose();
                }
            }, cancellationToken);
        }

        private string CreateZip(ConnectorTypeEnum connectorType, Guid id, string name, string directoryTemp)
        {
            _logger.Info($"Create Zip with in Final.json for execution id {id}");

            var contentPath = _apiSettings.CurrentContentPath;

            // The name uses the ddMMyy-hhmmss pattern. hh is the 12-hour clock, so two runs of the
            // same id twelve hours apart produce the same name.
            string fileName = $"{id}_{(DateTime.Now):ddMMyy-hhmmss}.zip";
            string fileFinal = Path.Combine(directoryTemp, "Final.json");
            if (!File.Exists(fileFinal))
            {
                new TechnicalException("Error Final.json is not present please contact support for help");
            }

            // The target name comes from the caller and becomes a subdirectory. With resultsDir
            // /data/ConnectivityResults/Etl, the name "../x" resolves to
            // /data/ConnectivityResults/x/..., which fails the prefix check and throws.
            string resultsDir = Path.GetFullPath(Path.Combine(contentPath, "ConnectivityResults", connectorType.ToString()));
            string fileToCreate = Path.Combine(resultsDir, name, fileName);
            if (!IsInsideDirectory(resultsDir, fileToCreate))
            {
                throw new TechnicalException(TechnicalExceptionCodesEnum.Other, $"Invalid connectivity name for execution id {id}");
            }
            _zipManager.Create(fileToCreate, fileFinal.SingleItemAsEnumerable(), true);

            _logger.Info($"End create Zip with in Final.json for execution id {id}");

            return fileToCreate;
        }

        /// <summary>
        /// Both paths are made absolute before comparing, so ".." segments are resolved first.
        /// </summary>
        private static bool IsInsideDirectory(string baseDir, string path)
        {
            var fullBase = Path.GetFullPath(baseDir);
            // The separator is appended so that a sibling such as /data/Etl2 does not pass as
            // inside /data/Etl. The ordinal comparison is case-sensitive, so a path that differs
            // only in letter case fails the check.
            if (!fullBase.EndsWith(Path.DirectorySeparatorChar.ToString()))
                fullBase += Path.DirectorySeparatorChar;
            var fullPath = Path.GetFullPath(path);
            return fullPath.StartsWith(fullBase, StringComparison.Ordinal);
        }
        /// <summary>
        /// Writes the result as JSON next to the zip it becomes, zips it under the same name with a
        /// .zip extension, and deletes the JSON. The returned path is the zip. The target name is
        /// not part of this path.
        /// </summary>
        private string SaveToDisk(ConnectorTypeEnum connectorType, Guid id, string name, ICartographyResult cartographyResult)
        {
            _logger.Info($"Save to disk of {connectorType} - {id}");

            var contentPath = _apiSettings.CurrentContentPath;

            var fileName = $"{id}_{(DateTime.Now):ddMMyy-hhmmss}.json";

            var dirPath = Path.Combine(contentPath, "ConnectivityResults", connectorType.ToString());
            if (!Directory.Exists(dirPath))
                Directory.CreateDirectory(dirPath);
            
            var fileToCreate = Path.Combine(dirPath, fileName);
            var zipFileToCreate = Path.ChangeExtension(fileToCreate, "zip");
            using (TextWriter writer = File.CreateText(fileToCreate))
            {
                // Auto writes a $type only where the runtime type differs from the declared type,
                // so interface-typed members can be read back. All writes $id and $ref for every
                // object, so shared objects are serialized once. Loops that remain are skipped.
                var serializer = new JsonSerializer
                {
                    TypeNameHandling = TypeNameHandling.Auto,
                    PreserveReferencesHandling =
                        PreserveReferencesHandling.All,
                    ReferenceLoopHandling = ReferenceLoopHandling.Ignore
                };
                serializer.Serialize(writer, cartographyResult);
            }

            _zipManager.Create(zipFileToCreate, fileToCreate.SingleItemAsEnumerable(), true);
            File.Delete(fileToCreate);

            return zipFileToCreate;
        }


        /// <summary>
        /// The Guid returned by the insert becomes the run id used everywhere else.
        /// </summary>
        private Guid SetConnectivityInitialized(string name)
        {
            _logger.Debug("Set Init connectivity " + name);
            var processingFollowup = new ProcessingFollowup
            {
                ConnectivityName = name,
                ProcessingStatus = (int)ProcessingStatus.Initialized
            };

            return _processingService.InsertProcessingFollowup(processingFollowup);
        }

        private void SetConnectivityStarted(Guid id)
        {
            _logger.Debug($"Set connectivity start {id}");
            // Only the id, start time and status are set. How fields left unset, such as
            // ConnectivityName, are treated is decided by UpdateProcessingFollowup.
            var processingFollowup = new ProcessingFollowup
            {
                Id = id,
                StartTime = DateTime.Now,
                ProcessingStatus = (int)ProcessingStatus.OnGoing
            };

            _processingService.UpdateProcessingFollowup(processingFollowup);
        }

        private void SetConnectivitySucceded(Guid id, string filePath)
        {
            _logger.Debug($"Set connectivity success {id}");

            // Only the success path sets ResultFilePath, which GetResultFileOfProcessing and
            // CleanResult rely on.
            var processingFollowup = new ProcessingFollowup
            {
                Id = id,
                EndTime = DateTime.Now,
                ResultFilePath = filePath,
                ProcessingStatus = (int)ProcessingStatus.Success
            };

            _processingService.UpdateProcessingFollowup(processingFollowup);
        }

        private void SetConnectivityError(Guid id)
        {
            _logger.Debug($"Set connectivity error {id}");

            var processingFollowup = new ProcessingFollowup
            {
                Id = id,
                EndTime = DateTime.Now,
                ProcessingStatus = (int)ProcessingStatus.Error
            };

            _processingService.UpdateProcessingFollowup(processingFollowup);
        }

        private void SetConnectivityAborted(Guid id)
        {
            _logger.Debug($"Set connectivity error {id}");

            var processingFollowup = new ProcessingFollowup
            {
                Id = id,
                EndTime = DateTime.Now,
                ProcessingStatus = (int)ProcessingStatus.Aborted
            };

            _processingService.UpdateProcessingFollowup(processingFollowup);
        }
        
        /// <summary>
        /// Returns null when no follow-up exists or when it has no result path, as for runs that
        /// failed, were aborted or are still running.
        /// </summary>
        private IDiskFile GetResultFileOfProcessing(Guid id)
        {
            _logger.Debug($"Get result file of processing {id}");

            var processingFollowup = _processingService.GetProcessingFollowupById(id);

            if (processingFollowup == null || string.IsNullOrEmpty(processingFollowup.ResultFilePath))
            {
                return null;
            }

            var file = _fileManager.GetFile(processingFollowup.ResultFilePath, true);

            return file;
        }

        private IMemoryFile GetLogFileOfProcessing(Guid id)
        {
            _logger.Debug($"Get log file of processing {id}");

            // The log directory is the text of the NLog logdir variable. A missing variable, or
            // one that is not a SimpleLayout, counts as empty and throws.
            LogManager.Configuration.Variables.TryGetValue("logdir", out var layout);
            var logDir = (layout as SimpleLayout)?.Text;
            if (string.IsNullOrEmpty(logDir))
                throw new FunctionalException(FunctionalExceptionCodesEnum.LogDirectoryEmptyInSettings, "Log directory empty in settings file");

            var pathFilesToZip = Directory.GetFiles(logDir, $"{id}*", SearchOption.TopDirectoryOnly);

            if (!pathFilesToZip.Any())
                return null;

            // All top-level files whose names start with the id are zipped in memory into one
            // archive named after the id.
            var zipLog = _zipManager.CreateInMemory($"{id}.zip", pathFilesToZip, true, true);

            return zipLog;
        }

        private bool CleanResultFileOfProcessing(Guid id)
        {
            _logger = ConnectivityProcessingLogger.Get(id);
            var file = GetResultFileOfProcessing(id);

            // No result file counts as success, so CleanResult still deletes the records.
            // Otherwise the file manager's deletion result decides.
            var result =  file == null || _fileManager.DeleteFile(file);
            return result;
        }

        #endregion
    }
}
