/*
 * Imports metadata from a delimited text file in two stages that share one message list. ReadFile
 * checks the required properties, verifies the file and detects its encoding, then parses it into
 * a DataTable. Row errors become warnings, and when auto-mapping is off it also builds per-column
 * value lists. ImportFile runs ReadFile, turns the rows into instances through LoadLines, and
 * unless simulating saves them in order: workflow updates, metadata instances, new association
 * instances, update-workflow field values, then portal menus. The import properties must be set
 * before either call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using FileHelpers;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Core.Services.Scheduler;
using CalreVik.BLL.Services.Associations.AssociationInstanceManagement;
using CalreVik.BLL.Services.ImportExportCommon;
using CalreVik.BLL.Services.Meta.CompositeKey;
using CalreVik.BLL.Services.Meta.MetadataInstances;
using CalreVik.BLL.Services.Portal;
using CalreVik.BLL.Services.Scheduling.Management;
using ScheduleExecutionResultsManagementService = CalreVik.BLL.Services.Scheduling.Management.ScheduleExecutionResultsManagementService;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.BLL.Services.Workflows.UpdateWorkflow;
using CalreVik.BLL.Services.Workflows.WorkflowsEngine;
using CalreVik.Framework.ExecutionMessages;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.FileSystem.FileImport.Entity;
using CalreVik.Framework.FileSystem.FileImport.FlatFile;
using CalreVik.Framework.FileSystem.FileImport.Message;
using CalreVik.Framework.FileSystem.FileImport.Result;
using CalreVik.Framework.FileSystem.FileImport.Service;
using CalreVik.Framework.FileSystem.FileImport.Statistical;
using CalreVik.Framework.FileSystem.Types;
using CalreVik.Framework.Helpers;
using NLog;
using LogLevel = NLog.LogLevel;


namespace CalreVik.BLL.Services.Meta.Import
{
    public class MetadataCsvImportService : IMetadataCsvImportService
    {
        #region Fields

        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        private readonly IMetadataFileTester _metadataFileTester;
        private readonly IMetadataFileProcessing _metadataFileProcessing;
        private readonly IUITranslationProvider _uiTranslationProvider;
        private readonly IUpdateWorkflowService _updateWorkflowService;
        private readonly IMetadataInstanceManagementService _metadataInstanceManagementService;
        /// <summary>
        /// Handed by reference to the tester and the processing service through
        /// SetMessageContainer, so their messages land in the same list this class returns. It is
        /// only emptied at the start of ReadFile, so its contents persist between calls on one
        /// instance.
        /// </summary>
        private readonly MessageList _messages;
        private readonly IAssociationInstanceManagementService _associationInstanceManagementService;
        private readonly IAssociationInstanceService _associationInstanceService;
        private readonly ICompositeKeyComputationService _compositeKeyComputationService;
        private readonly IPortalMenuCalculationService _portalMenuCalculationService;
        private readonly IScheduleExecutionResultMessageService _scheduleExecutionResultMessageService;
        private readonly IWorkflowEngine _workflowEngine;
        private readonly IUserService _userService;



        #endregion





        public MetadataCsvImportService(IMetadataFileTester metadataFileTester, IMetadataFileProcessing metadataFileProcessing, IUITranslationProvider uiTranslationProvider, IUpdateWorkflowService updateWorkflowService, IMetadataInstanceManagementService metadataInstanceManagementService, IAssociationInstanceManagementService associationInstanceManagementService, IAssociationInstanceService associationInstanceService, ICompositeKeyComputationService compositeKeyComputationService, IPortalMenuCalculationService portalMenuCalculationService, IScheduleExecutionResultMessageService scheduleExecutionResultMessageService, IWorkflowEngine workflowEngine, IUserService userService)
        {
            _metadataFileTester = metadataFileTester;
            _metadataFileProcessing = metadataFileProcessing;
            _uiTranslationProvider = uiTranslationProvider;
            _updateWorkflowService = updateWorkflowService;
            _metadataInstanceManagementService = metadataInstanceManagementService;
            _associationInstanceManagementService = associationInstanceManagementService;
            _associationInstanceService = associationInstanceService;
            _compositeKeyComputationService = compositeKeyComputationService;
            _portalMenuCalculationService = portalMenuCalculationService;
            _scheduleExecutionResultMessageService = scheduleExecutionResultMessageService;
            _workflowEngine = workflowEngine;
            _userService = userService;
            // The list is created once per service instance and reused by every import it runs.
            _messages = new MessageList();
        }


        #region properties

        /// <summary>
        /// When true, ImportFile still parses the file and calls LoadLines, but skips every save,
        /// workflow and menu step; ReadFile adds an information message saying so.
        /// </summary>
        public bool Simulate { get; set; }
        public Core.Entities.Globalization.ILanguage TargetLanguage { get; set; }
        public Core.Entities.Domains.IDomain Domain { get; set; }
        /// <summary>
        /// Not checked by ControlIntegrity, yet ImportFile reads ActingUser.Id whenever Simulate is
        /// false.
        /// </summary>
        public Core.Entities.Users.IUserExtendedInfos ActingUser { get; set; }
        /// <summary>
        /// Passed unchanged to LoadLines and not checked by ControlIntegrity, so it may be null
        /// here.
        /// </summary>
        public List<RoleAndDomain> RightsAcrossDomains { get; set; }
        public IEnumerable<DomainRoleMetadataRights> UserDomainRoleMetadataRights { get; set; }
        public Core.Entities.Meta.MetadataType MetadataType { get; set; }
        public long? ScheduleExecutionId { get; set; }
        #endregion

        #region IImportFileService methods

        /// <summary>
        /// Returns Error if verification fails or parsing throws, Warning if any parsed row carries
        /// a RowError, otherwise Ok. ControlIntegrity runs outside the try, so its exception
        /// reaches the caller rather than becoming an Error result.
        /// </summary>
        public ImportReadFileResult ReadFile(IMemoryFile memoryFile, FileParsingSettings fileParsingSettings)
        {
            var filename = memoryFile.Filename;
            var fileContent = memoryFile.FileContent;

            ControlIntegrity();

            Logger.Info("Processing metadata file " + filename);

            // Cleared before the tester writes to the list, so messages from an earlier call on
            // this instance do not appear in this result.
            _messages.Clear();
            _metadataFileTester.SetMessageContainer(_messages);
            if (!_metadataFileTester.VerifyFile(fileContent, filename))
            {
                return new ImportReadFileResult(ImportStatusEnum.Error, _messages);
            }

            _metadataFileProcessing.SetMessageContainer(_messages);

            if (Simulate)
            {
                _messages.Add(
                    new FileImportMessage(MessageLevelEnum.Information,
                        _uiTranslationProvider.GetLabel("Metadata.Import", "RunningSimulation")));
            }

            try
            {
                var fileEncodingTools = new FileEncodingTools();
                var result = new ImportReadFileResult(ImportStatusEnum.Ok);
                // The encoding is detected from the raw bytes before parsing and passed in, so the
                // processing service does not have to guess it.
                var encodingInfos = fileEncodingTools.GetEncoding(fileContent);
                var data = _metadataFileProcessing.ReadFile(fileContent, encodingInfos, fileParsingSettings);
                // Errored rows stay in the table. The file is only downgraded to Warning here, and
                // each row's RowError text becomes one warning message.
                if (data.HasErrors)
                {
                    result.Status = ImportStatusEnum.Warning;
                    var dataLines = data.GetErrors();
                    foreach (var dataLine in dataLines)
                    {
                        var error = dataLine.RowError;
                        _messages.Add(new FileImportMessage(MessageLevelEnum.Warning, error));
                        result.Messages = _messages;
                    }
                }
                var messageHelper = new MessageListStringAdapter(_messages);
                Logger.Info($"Messages emitted during import file operation on {filename} : {messageHelper.Adapt()}");
                // Counts every parsed row, including rows that have errors.
                result.NumberLine = data.Rows.Count;
                // Without auto-mapping, no preview is built; instead every cell of each column is
                // collected as strings for the caller.
                if (fileParsingSettings.AutoMapping == false)
                {
                    // On ne fais pas d'aperçu : on prépare les données qui seront envoyées au serveur :
                    for (var i = 0; i < data.Columns.Count; i++)
                    {
                        var header = data.Columns[i]?.ColumnName;
                        // Keeps everything after the first underscore: "3_Title" gives "Title",
                        // "A_B_C" gives "B_C", and "Title" stays unchanged.
                        var code = header.Contains("_") ? header.Split(new char[] { '_' }, 2)[1] : header;
                        var values = new List<string>();
                        //ne pas ajouter la colone en plus de ligne d'erreur
                        if (code != FlatFileToDataTableReaderService.RawContentColumnName)
                        {
                            for (var l = 0; l < data.Rows.Count; l++)
                            {
                            // Each cell goes through ToString, so a DBNull cell becomes an empty
                            // string.
                            values.Add(data.Rows[l][i].ToString());
                            }

                        result.Columns.Add(new ColumnsFileRead
                        {
                            Header = code,
                            Data = values,
                            ColumnIndex = i
                        });
                    }
                    }                   
                }

                return result;
            }
            catch (FileHelpersException ex)
            {
                Logger.Warn(ex, "Error while processing CSV file " + filename);
                _messages.Add(new FileImportMessage(MessageLevelEnum.Fatal,
                    _uiTranslationProvider.GetLabel("Metadata.Import.Errors", "UnableToReadAsCSV")));
                return new ImportReadFileResult(ImportStatusEnum.Error);
            }
            catch (Exception ex)
            {
                Logger.Warn(ex, "Error while processing CSV file " + filename);
                _messages.Add(new FileImportMessage(MessageLevelEnum.Fatal,
                    _uiTranslationProvider.GetLabel("Metadata.Import.Errors", "UnableToReadAsCSV")));
                return new ImportReadFileResult(ImportStatusEnum.Error);
            }
        }

        /// <summary>
        /// Throws on the first missing property, checked in the order MetadataType, Domain,
        /// TargetLanguage, UserDomainRoleMetadataRights. The true return value is never read.
        /// </summary>
        private bool ControlIntegrity()
        {
            if (MetadataType == null)
                throw new NullReferenceException("MetadataType must be initialized to execute import");
            if (Domain == null)
                throw new NullReferenceException("Domain must be initialized to execute import");
            if (TargetLanguage == null)
                throw new NullReferenceException("TargetLanguage must be initialized to execute import");
            if (UserDomainRoleMetadataRights == null)
                throw new NullReferenceException("UserDomainRoleMetadataRights must be initialized to execute import");

            return true;
        }

        /// <summary>
        /// Any exception from ReadFile, LoadLines or the save steps ends in the outer catch, which
        /// turns it into an Error result instead of letting it propagate.
        /// </summary>
        public ImportFileResult ImportFile(IMemoryFile memoryFile, FileParsingSettings fileParsingSettings)
        {
            Logger.Info($"file parsing setting : {fileParsingSettings?.Separator} - {fileParsingSettings?.AutoMapping}");
            var filename = memoryFile.Filename;
            var statisticalImportResult = new StatisticalImportResult();
            try
            {
                var readFileResult = ReadFile(memoryFile, fileParsingSettings);
                // Only Error stops the import. Warning continues, so rows that parsed cleanly are
                // still loaded even when others failed.
                if (readFileResult.Status == ImportStatusEnum.Error)
                {
                    return new ImportFileResult(ImportStatusEnum.Error, filename, _messages,
                        statisticalImportResult);
                }

                // Produces the per-line statistics returned to the caller. The rights sequence is
                // materialised into a list for this call.
                statisticalImportResult = _metadataFileProcessing.LoadLines(TargetLanguage, MetadataType, Domain,
                    UserDomainRoleMetadataRights.ToList(), ActingUser, RightsAcrossDomains, fileParsingSettings, false, ScheduleExecutionId);

                try
                {
                    if (Simulate == false)
                    {
                        var metadataInstances = _metadataFileProcessing.GetMetadataInstances();
                        // New field values are gathered from the loaded instances before SaveList
                        // runs; they are passed to the update workflow after the saves.
                        var fieldsValues = metadataInstances.SelectMany(m => m.FieldValues.GetList()).Where(e => e.IsNew).ToList();

                        // Throws if the acting user has no Id. The inner catch records that
                        // failure and rethrows it like any save error.
                        var currentUser = ActingUser.Id.GetValueOrThrow("Unable to resolve acting user");
                        var actingUser = _userService.GetById(currentUser, false);
                        foreach (var metadataInstance in metadataInstances)
                        {
                            // Each instance goes through the workflow engine, tagged with the
                            // source "CSV", before the batch save.
                            _workflowEngine.UpdateWorkFlowIfNeccessary(actingUser, metadataInstance, "CSV");
                        }

                        _metadataInstanceManagementService.SaveList(metadataInstances.ToList(),
                            currentUser);
                        var associationInstances =
                            _metadataFileProcessing.GetAssociationInstances().ToList();
                        if (associationInstances.Any())
                        {
                            // OfType<long> drops any null definition ids, so only concrete
                            // definitions are used to look up existing associations.
                            var associationDefinitionsIds = associationInstances.Select(a => a.AssociationDefinitionId)
                                .OfType<long>().Distinct()
                                .ToList();
                            var existingAssociationInstances = _associationInstanceService.GetAllFor(
                                new DAL.Criteria.AssociationCriteria
                                {
                                    AssociationDefinitionsIds = associationDefinitionsIds
                                });
                            var existingAssociationInstanceCompositeKeys = existingAssociationInstances.Select(ai => ai.CompositeKey).ToList();
                            // Keys for the new instances must be computed before the comparison
                            // below. For example, if K1 already exists and the file yields K1 and
                            // K2, only the K2 instance is saved, so re-importing a file does not
                            // repeat existing associations.
                            _compositeKeyComputationService.ComputeCompositeKeys(associationInstances);
                            var filteredAssociationInstances = associationInstances.Where(ai =>
                                !existingAssociationInstanceCompositeKeys.Contains(ai.CompositeKey)).ToList();
                            _associationInstanceManagementService.SaveList(filteredAssociationInstances, ActingUser.Id);
                        }

                        _updateWorkflowService.AddUpdatedFieldValuesOfMetadata(fieldsValues);

                        Logger.Debug("Add updateWorkfklow fieldValues : [" + string.Join(", ", fieldsValues.Select(u => u.Id)) + "]");


                        
                        // Reading .Value throws if any instance has no MetadataTypeId. Each
                        // distinct type is recalculated once, even when many rows share it.
                        var metadataTypesIds = metadataInstances.Select(mi => mi.MetadataTypeId.Value).Distinct().ToList();
                        _portalMenuCalculationService.ApplyChangeForTypes(metadataTypesIds);
                    }
                }
                catch (Exception ex)
                {
                    var message = "Error while saving changes for " + filename;
                    _messages.Add(new FileImportMessage(MessageLevelEnum.Fatal, message));
                    Logger.Error(ex, message);
                    throw;
                }

                // The final status is derived from the accumulated messages, so parse warnings can
                // still downgrade an otherwise successful import.
                return new ImportFileResult(ImportFileResult.GetStatusFromMessage(_messages),
                    filename, _messages, statisticalImportResult);
            }
            catch (Exception ex)
            {
                Logger.Warn(ex, "Error while processing CSV file " + filename);

                // The error text comes from a stored execution-result message looked up by its
                // internal name. Its label and id are also added to the statistics, so schedule
                // execution results record the failure.
                var executionResultMessage =
                    _scheduleExecutionResultMessageService.GetByInternalName("ErrorDuringImportMetadata");
                var errorMessage = executionResultMessage.GetLabel();
                _messages.Add(new FileImportMessage(MessageLevelEnum.Fatal, errorMessage));
                statisticalImportResult.AddError();
                statisticalImportResult.ErrorMessages.Add(
                    new ScheduleExecutionResultsManagementService.ScheduleExecutionResultBase(errorMessage,
                        executionResultMessage.Id.Value));
                // The statistics returned here hold the LoadLines counts if the failure came after
                // that call; otherwise they are empty apart from this error.
                return new ImportFileResult(ImportStatusEnum.Error, filename, _messages,
                    statisticalImportResult);
            }
        }
        #endregion
    }
}
