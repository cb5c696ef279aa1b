/*
 * Imports a delimited metadata file for a target language. ReadFile checks the file with the file
 * tester, detects its encoding and parses it into a DataTable through the file-processing service,
 * and can return per-column previews. ImportFile then has the same processing service load the
 * lines against the configured type, domain, language and rights. Outside simulation, it saves the
 * loaded metadata instances, adds association instances not already stored, and passes newly
 * created field values to the update workflow. Callers set the public properties first, and both
 * methods report through one shared message list that each read clears.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CalreVik.BLL.Core.Collections.Fields;
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.Workflows.UpdateWorkflow;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Services.Meta.Import;
using CalreVik.BLL.Services.Meta.CompositeKey;

using CalreVik.BLL.Services.Meta.MetadataInstances;

using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.DAL.Criteria;
using CalreVik.Framework.ExecutionMessages;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.FileSystem.FileImport.FlatFile;
using CalreVik.Framework.FileSystem.FileImport.Message;
using CalreVik.Framework.FileSystem.FileImport.Result;
using CalreVik.Framework.FileSystem.FileImport.Service;
using CalreVik.Framework.FileSystem.FileImport.Statistical;
using CalreVik.Framework.FileSystem.Types;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Services.Associations.AssociationInstanceManagement;
using CalreVik.BLL.Services.ImportExportCommon;
using CalreVik.Framework.Helpers;

using ILogger = NLog.ILogger;

namespace CalreVik.BLL.Services.Meta.GlobalizationImport
{
    /// <summary>
    /// Per-import state lives in settable properties and a message list, so calls on one instance
    /// share that state.
    /// </summary>
    public class MetadataTranslationCsvImportService : IMetadataTranslationCsvImportService
    {
        private readonly IMetadataFileTester _metadataFileTester;
        private readonly IUITranslationProvider _uiTranslationProvider;
        private readonly IMetadataFileProcessing _metadataFileProcessing;
        private readonly IMetadataInstanceManagementService _metadataInstanceManagementService;
        private readonly ICompositeKeyComputationService _compositeKeyComputationService;
        /// <summary>
        /// Passed to the tester and the file processor as their message container, so their
        /// messages and this class's land in one list; the results from both public methods carry
        /// this same list.
        /// </summary>
        private readonly MessageList _messages;
        private readonly IUpdateWorkflowService _updateWorkflowService;
        private readonly IAssociationInstanceService _associationInstanceService;
        private readonly IAssociationInstanceManagementService _associationInstanceManagementService;

        private static readonly ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

        public MetadataTranslationCsvImportService(
            IMetadataFileTester metadataFileTester,
            IUITranslationProvider uiTranslationProvider,
            IMetadataFileProcessing metadataFileProcessing,
            IMetadataInstanceManagementService metadataInstanceManagementService,
            ICompositeKeyComputationService compositeKeyComputationService,
            IUpdateWorkflowService updateWorkflowService,
            IAssociationInstanceService associationInstanceService,
            IAssociationInstanceManagementService associationInstanceManagementService)
        {
            _metadataFileTester = metadataFileTester;
            _uiTranslationProvider = uiTranslationProvider;
            _metadataFileProcessing = metadataFileProcessing;
            _metadataInstanceManagementService = metadataInstanceManagementService;
            _compositeKeyComputationService = compositeKeyComputationService;
            _updateWorkflowService = updateWorkflowService;
            _associationInstanceService = associationInstanceService;
            _associationInstanceManagementService = associationInstanceManagementService;
            _messages = new MessageList();
        }

        /// <summary>
        /// ControlIntegrity checks MetadataType, Domain, TargetLanguage and
        /// UserDomainRoleMetadataRights; the other properties here go to LoadLines and the saves
        /// without a check.
        /// </summary>
        public MetadataType MetadataType { get; set; }

        /// <summary>
        /// When true, lines are still loaded and reported but nothing is saved.
        /// </summary>
        public bool Simulate { get; set; }
        public ILanguage TargetLanguage { get; set; }
        public IDomain Domain { get; set; }
        public IUserExtendedInfos ActingUser { get; set; }
        public List<RoleAndDomain> RightsAcrossDomains { get; set; }
        public IEnumerable<DomainRoleMetadataRights> UserDomainRoleMetadataRights { get; set; }
        public long? ScheduleExecutionId { get; set; }

        public ImportReadFileResult ReadFile(IMemoryFile memoryFile, FileParsingSettings fileParsingSettings)
        {
            var filename = memoryFile.Filename;
            var fileContent = memoryFile.FileContent;
            // This runs before the try block, so a missing required property throws straight out
            // of a direct ReadFile call; when ImportFile calls this method, its outer catch
            // handles the exception and rejects the file.
            ControlIntegrity();
            
            Logger.Info($"Processing metadata file {filename}");

            // Each read starts with an empty list, so messages from an earlier call on this
            // instance are gone once the next call begins.
            _messages.Clear();

            _metadataFileTester.SetMessageContainer(_messages);
            // A failed check returns at once with the tester's messages, and no parsing is
            // attempted.
            var result = _metadataFileTester.VerifyFile(fileContent, filename);
            if (!result)
            {
                return new ImportReadFileResult(ImportStatusEnum.FileRejected, _messages);
            }

            // Set after verification so that parsing messages join the same list.
            _metadataFileProcessing.SetMessageContainer(_messages);

            if (Simulate)
            {
                // The simulation warning is added before parsing, so it comes ahead of any parsing
                // messages.
                _messages.Add(new FileImportMessage(MessageLevelEnum.Warn,
                    _uiTranslationProvider.GetLabel("Metadata.Import", "RunningSimulation")));
            }

            try
            {
                // The encoding is detected from the file content and then passed to the parser.
                var encoding = new FileEncodingTools().GetEncoding(fileContent);

                var dt = _metadataFileProcessing.ReadFile(fileContent, encoding, fileParsingSettings);
                
                var messageListAdapter = new MessageListStringAdapter(_messages);
                
                Logger.Info($"Messages emitted during import file operation on {filename} : {messageListAdapter.Adapt()}");
                
                var returnResult = new ImportReadFileResult(ImportStatusEnum.Success);
                // NumberLine is the count of data rows in the parsed table.
                returnResult.NumberLine = dt.Rows.Count;

                // With auto mapping on, Columns stays as the result constructor left it.
                if (fileParsingSettings.AutoMapping == false){
                    for (int i = 0; i < dt.Columns.Count; i++)
                    {
                        var columnName = dt.Columns[i]?.ColumnName!;
                        // Strips everything up to the first underscore: "Product_Name" gives
                        // "Name", and "A_B_C" gives "B_C" because Split is limited to two parts; a
                        // header with no underscore stays whole.
                        var columnNameWithoutMetadataInternalName = columnName.Contains("_") ? columnName.Split(("_"),2)[1] : columnName;
                        var column = new List<string>();
                        // The raw-content column is left out, but the other columns keep their
                        // table index i, so ColumnIndex values can have a gap.
                        if(columnNameWithoutMetadataInternalName != FlatFileToDataTableReaderService.RawContentColumnName){
                            for (int j = 0; j < dt.Rows.Count; j++)
                            {
                                // Cells are collected as text in row order; a DBNull cell becomes
                                // an empty string.
                                column.Add(dt.Rows[j][i].ToString());
                            }

                            returnResult.Columns.Add(new(){ Header = columnNameWithoutMetadataInternalName, Data = column, ColumnIndex = i });
                        }
                    }
                }

                return returnResult;
            }
            catch (FileHelpers.FileHelpersException fileHelpersException)
            {
                // Both handlers log, add the same UnableToReadAsCSV error to the shared list and
                // return FileRejected; the result holds no messages itself, so callers read them
                // from the list, as ImportFile does.
                Logger.Warn(fileHelpersException, "Error while processing CSV file " + filename);
                _messages.Add(new FileImportMessage(MessageLevelEnum.Error, _uiTranslationProvider.GetLabel("Metadata.Import.Errors", "UnableToReadAsCSV")));

                return new ImportReadFileResult(ImportStatusEnum.FileRejected);
            }
            catch (Exception e)
            {
                Logger.Warn(e, "Error while processing CSV file " + filename);
                _messages.Add(new FileImportMessage(MessageLevelEnum.Error, _uiTranslationProvider.GetLabel("Metadata.Import.Errors", "UnableToReadAsCSV")));

                return new ImportReadFileResult(ImportStatusEnum.FileRejected);
            }
        }

        public ImportFileResult ImportFile(IMemoryFile memoryFile, FileParsingSettings fileParsingSettings)
        {
            Logger.Info($"file parsing setting : {fileParsingSettings?.Separator} - {fileParsingSettings?.AutoMapping}");
            var filename = memoryFile.Filename;

            var resultLoadLine = new StatisticalImportResult();
            try
            {
                // If a required property is missing, ReadFile throws; the outer catch below turns
                // that into the critical-error message and a FileRejected result.
                var readFile = ReadFile(memoryFile, fileParsingSettings);
                
                // Any status other than Success ends the import here, and that includes a parse
                // exception caught inside ReadFile; the result carries whatever messages were
                // collected.
                if (readFile.Status != ImportStatusEnum.Success)
                {
                    return new ImportFileResult(ImportStatusEnum.FileRejected, filename, _messages, resultLoadLine);
                }

                // The rights sequence is copied to a list; the statistics returned here go into
                // both the success result and the rejection result.
                resultLoadLine = _metadataFileProcessing.LoadLines(TargetLanguage, MetadataType, Domain, UserDomainRoleMetadataRights.ToList(), ActingUser, RightsAcrossDomains, fileParsingSettings,true, ScheduleExecutionId);

                try
                {
                    if (!Simulate)
                    {
                        var metadataInstances = _metadataFileProcessing.GetMetadataInstances();
                        //store updated fieldvalues coming from metadata
                        var updatedFieldValues = metadataInstances.SelectMany(m => m.FieldValues.GetList(FieldValuesFilterEnum.All)).Where(e => e.IsNew).ToList();
                        
                        // Metadata instances are saved first, then association instances, then the
                        // workflow update, in that order.
                        _metadataInstanceManagementService.SaveList(metadataInstances.ToList(), ActingUser.Id.GetValueOrThrow("Unable to resolve acting user"), true,false,true);

                        // Only association instances whose composite key is not already stored get
                        // saved.
                        SaveAssociationInstances();

                        
                        _updateWorkflowService.AddUpdatedFieldValuesOfMetadata(updatedFieldValues);

                        Logger.Debug("Add updateWorkfklow fieldValues : [" + string.Join(", ", updatedFieldValues.Select(u => u.Id) )+ "]");
                    }
                }
                catch (Exception e)
                {
                    // A failure in any save step is recorded and rethrown; the outer catch then
                    // adds the critical-error message as well, so the result holds two errors and
                    // is FileRejected.
                    var message = $"Error while saving changes for {filename}";
                    _messages.Add(new FileImportMessage(MessageLevelEnum.Error, message));
                    Logger.Error(e, message);
                    throw;
                }

                // The status is derived from the accumulated messages, which include those from
                // LoadLines and the simulation warning.
                return (new ImportFileResult(ImportFileResult.GetStatusFromMessage(_messages), filename, _messages, resultLoadLine));
            }
            catch (Exception e)
            {
                Logger.Warn(e, "Error while processing CSV file " + filename);
                _messages.Add(new FileImportMessage(MessageLevelEnum.Error, "A critical error has happened during import. The error has been registered, please contact administrator in case of need."));
            }
            
            // Reached only after the outer catch; the result still carries any statistics
            // LoadLines produced before the failure.
            return (new ImportFileResult(ImportStatusEnum.FileRejected, filename, _messages, resultLoadLine));
        }

        private void SaveAssociationInstances()
        {
            var associationInstances = RemoveExistingAssociationCreatedByAutoComplete();
            _associationInstanceManagementService.SaveList(associationInstances, ActingUser.Id);
        }

        /// <summary>
        /// Collects the distinct association definition ids (OfType&lt;long&gt; drops null ones),
        /// loads the stored instances of those definitions, and keeps only incoming instances whose
        /// composite key is absent. For example, stored keys {k1} with incoming k1 and k2 leave
        /// only k2. Incoming instances are not compared with each other.
        /// </summary>
        private List<Core.Entities.Associations.AssociationInstance> RemoveExistingAssociationCreatedByAutoComplete()
        {
            var associationInstancesWithAutoComplete = _metadataFileProcessing.GetAssociationInstances().ToList();

            var associationDefinitionsIds = associationInstancesWithAutoComplete.Select(a => a.AssociationDefinitionId).OfType<long>().Distinct().ToList();
            
            var existingAssociationInstances = _associationInstanceService.GetAllFor(new AssociationCriteria() { AssociationDefinitionsIds = associationDefinitionsIds });
            var existingAssociationInstanceCompositeKeys = existingAssociationInstances.Select(ai => ai.CompositeKey).ToList();

            // Keys are computed on the incoming instances after the stored keys are read, and they
            // must exist before the comparison on the next line.
            _compositeKeyComputationService.ComputeCompositeKeys(associationInstancesWithAutoComplete);

            return associationInstancesWithAutoComplete.Where(ai => !existingAssociationInstanceCompositeKeys.Contains(ai.CompositeKey)).ToList();
        }
        
        /// <summary>
        /// Throws a NullReferenceException for the first missing property in the order checked, and
        /// returns true only when all four are set.
        /// </summary>
        private bool ControlIntegrity()
        {
            if (MetadataType == null)
            {
                throw new NullReferenceException("MetadataType must be initialized to execute import");
            }
            if (Domain == null)
            {
                throw new NullReferenceException("Domain must be initialized to execute import");
            }
            if (TargetLanguage == null)
            {
                throw new NullReferenceException("TargetLanguage must be initialized to execute import");
            }
            if (UserDomainRoleMetadataRights == null)
            {
                throw new NullReferenceException("UserDomainRoleMetadataRights must be initialized to execute import");
            }
            return true;
        }
    }
}
