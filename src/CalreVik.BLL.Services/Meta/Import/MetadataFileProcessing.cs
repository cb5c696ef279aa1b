/*
 * Imports metadata instances from a flat file. ReadFile turns a stream into a DataTable. LoadLines
 * then builds a chain of column-mapping rules that starts at one metadata type and climbs through
 * the selected ancestor types, and walks every row of the table. For each row, field values are
 * loaded level by level, and matches are looked up by composite key, both in the database and
 * among instances already queued earlier in the same run. Each row then becomes a new instance
 * (possibly with new parents and parent-child associations), an update, a translation, or a
 * warning. Results are collected for GetMetadataInstances and GetAssociationInstances, messages go
 * to the container given to SetMessageContainer, and counts go to one shared
 * StatisticalImportResult.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Collections.Fields;
using CalreVik.BLL.Core.Criteria.Meta;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Meta.Abstractions;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Core.Entities.Security;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.BLL.Core.Factories.Meta;
using CalreVik.BLL.Core.Services;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Core.Services.Abstractions.Workflows;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Core.Services.Scheduler;
using CalreVik.BLL.Services.Associations.AssociationInstanceManagement;
using CalreVik.BLL.Services.Associations.Import;
using CalreVik.BLL.Services.ImportExportCommon;
using CalreVik.BLL.Services.ImportExportCommon.Mapping;
using CalreVik.BLL.Services.ImportExportCommon.Mapping.GenericMapping;
using CalreVik.BLL.Services.Meta.Structure;
using CalreVik.BLL.Services.Scheduling.Management;
using ScheduleExecutionResultsManagementService = CalreVik.BLL.Services.Scheduling.Management.ScheduleExecutionResultsManagementService;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.BLL.Services.Workflows.WorkflowsEngine;
using CalreVik.Framework.CustomType;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.ExecutionMessages;
using CalreVik.Framework.FileSystem.FileImport.FlatFile;
using CalreVik.Framework.FileSystem.FileImport.Message;

namespace CalreVik.BLL.Services.Meta.Import
{
    /// <summary>
    /// The fields carry state from ReadFile through LoadLines to the getters, so one object serves
    /// one import at a time. SetMessageContainer and ReadFile must both run before LoadLines.
    /// Prepare resets the row-level collections at the start of every LoadLines call.
    /// </summary>
    public class MetadataFileProcessing : IMetadataFileProcessing
    {
        private readonly IMetadataStructureWithRightsService _structureService;
        private readonly IFileToDataTableReaderService _fileReaderService;
        private readonly IMetadataTypeService _metadataTypeService;
        private readonly IWorkflowEngine _workflowEngine;
        private readonly IImportFileProcessing _importFileProcessing;
        private readonly IStateService _stateService;
        private readonly IEventTriggerService _eventTriggerService;
        private readonly IImportMappingHelper _importMappingHelper;
        private readonly IUITranslationProvider _translationProvider;
        private readonly ITranslationContext _translationContext;
        private readonly IFieldService _fieldService;
        private readonly IDomainService _domainService;
        private readonly IMetadataTypesWorkflowService _metadataTypesWorkflowService;
        private readonly ILanguageService _languageService;
        private readonly IAssociationInstanceManagementService _associationInstanceManagementService;
        private readonly IAssociationLinkTerminationService _associationLinkTerminationService;
        private readonly IScheduleExecutionResultMessageService _scheduleExecutionResultMessageService;
        private readonly IAssociationFileProcessing _associationFileProcessing;
        /// <summary>
        /// Set only by SetMessageContainer. IsValidFile and LoadLines dereference it. LoadLines
        /// also hands it to the mapping helper, and the row methods pass it to the import helper,
        /// so all of their messages land in one list.
        /// </summary>
        private IMessageList _messageContainer;
        /// <summary>
        /// Created once in the constructor and never reset by this class. Counts from repeated
        /// LoadLines calls on the same object therefore add up. LoadLines returns this same object,
        /// and the mapping helper receives it too.
        /// </summary>
        private readonly StatisticalImportResult _statisticalImport;
        /// <summary>
        /// Set by ReadFile. LoadLines throws InvalidOperationException while it is null. Every row
        /// is read through its raw-content column, and mapped columns are reached by index.
        /// </summary>
        private DataTable _dataTable;
        /// <summary>
        /// Replaced on each LoadLines call by LoadingUserRights. CheckEditionRightsOnFields picks
        /// the entry whose metadata type id and domain id both match. The composite-key access
        /// check and the automatic-field helper also receive the list.
        /// </summary>
        private List<ImportMetadataTypeRights> _userMetadataTypeRights = new List<ImportMetadataTypeRights>();
        /// <summary>
        /// Column index to field for every level of the hierarchy. LoadLines clears and refills it
        /// on each call.
        /// </summary>
        private Dictionary<int, Field> _columnFieldMapping = new Dictionary<int, Field>();
        /// <summary>
        /// Built fresh in Prepare. LoadFieldValues resets its language and user context before each
        /// level, and AddEmptyFieldValueToFieldValueCollection uses it to build the empty
        /// composite-key values.
        /// </summary>
        private FieldValueFactory _fieldValueFactory;
        /// <summary>
        /// Head of a chain linked through ParentStructure. The head is the first type in the
        /// selected ancestry, and each parent link holds the next type. It is null when mapping
        /// fails at the very first level.
        /// </summary>
        private MetadataMappingRule _mappingRule;
        /// <summary>
        /// Looked up by name in Prepare. New instances get the creation trigger id. Updated
        /// instances get the update trigger id only when the type has an enabled update workflow
        /// and the workflow engine reports an update.
        /// </summary>
        private EventTrigger _creationFromCsvEventTrigger;
        private EventTrigger _updateFromCsvEventTrigger;
        /// <summary>
        /// Lookup cache passed by ref to GetExistingMetadata and also handed to CheckAncestry.
        /// Prepare recreates it on each LoadLines call, so nothing cached carries over between
        /// files.
        /// </summary>
        private Dictionary<string, List<MetadataInstanceImportCsv>> _metadataInstanceFoundByCompositeKey;
        /// <summary>
        /// Queue of new and existing instances to save, each paired with its composite key, type,
        /// domain and ancestry. New entries have Metadata.Id null. The in-memory searches match
        /// those by key, domain and type, so later rows see instances created by earlier rows.
        /// </summary>
        private ThreadSafeList<MetadataInstanceImportCsv> _metadataInstancesImportCsvToSaveorToUpdate;
        /// <summary>
        /// Associations built during this run. The ancestry and parent-child checks receive a
        /// ToList copy of it, so links created by earlier rows count when later rows are matched.
        /// </summary>
        private ThreadSafeList<AssociationInstance> _associationInstances;
        private Dictionary<long, List<Field>> _mandatoryFieldsForAssociationDefinition;
        /// <summary>
        /// Result-message records looked up by internal name in
        /// LoadMessageResultForScheduleExecution. Every warning or error entry added to the
        /// statistics carries one of their Ids. They must be loaded before any row is processed.
        /// </summary>
        private ScheduleExecutionResultMessage _scheduleMessageRightMetadata;
        private ScheduleExecutionResultMessage _scheduleMessageRightField;
        private ScheduleExecutionResultMessage _scheduleMessageNoFoundMetadata;
        private ScheduleExecutionResultMessage _scheduleMessageMultiAncestryFound;
        private ScheduleExecutionResultMessage _scheduleMessageAncestryNotfound;
        private ScheduleExecutionResultMessage _scheduleMessageErrorLoadingFieldValue;
        private ScheduleExecutionResultMessage _scheduleMessageErrorParsingRow;
        private ScheduleExecutionResultMessage _scheduleMessageMissingMandatoryField;
        private ScheduleExecutionResultMessage _scheduleMessageMultiMatchingMetadata;
        private ScheduleExecutionResultMessage _scheduleMessageDuplicateLine;
        private ScheduleExecutionResultMessage _scheduleMessageNotEditableField;
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

        public MetadataFileProcessing(IUITranslationProvider translationProvider, ITranslationContext translationContext, IFieldService fieldService, IMetadataStructureWithRightsService structureService, IFileToDataTableReaderService fileReaderService, IMetadataTypeService metadataTypeService, IStateService stateService, IEventTriggerService eventTriggerService, IImportMappingHelper importMappingHelper, IDomainService domainService, IWorkflowEngine workflowEngine, IImportFileProcessing importFileProcessing, IMetadataTypesWorkflowService metadataTypesWorkflowService, ILanguageService languageService, IAssociationInstanceManagementService associationInstanceManagementService, IAssociationLinkTerminationService associationLinkTerminationService, IScheduleExecutionResultMessageService scheduleExecutionResultMessageService, IAssociationFileProcessing associationFileProcessing)
        {
            _translationProvider = translationProvider;
            _translationContext = translationContext;
            _fieldService = fieldService;
            _structureService = structureService;
            _fileReaderService = fileReaderService;
            _metadataTypeService = metadataTypeService;
            _stateService = stateService;
            _eventTriggerService = eventTriggerService;
            _importMappingHelper = importMappingHelper;
            _domainService = domainService;
            _workflowEngine = workflowEngine;
            _importFileProcessing = importFileProcessing;
            _metadataTypesWorkflowService = metadataTypesWorkflowService;
            _languageService = languageService;
            _associationInstanceManagementService = associationInstanceManagementService;
            _associationLinkTerminationService = associationLinkTerminationService;
            _scheduleExecutionResultMessageService = scheduleExecutionResultMessageService;
            _statisticalImport = new StatisticalImportResult();
            _associationFileProcessing = associationFileProcessing;
        }


        /// <summary>
        /// True while the shared container holds no error. LoadLines checks it after the mapping
        /// rules are built, so an error recorded during mapping stops all row processing. Errors
        /// added by rows also make it false when callers ask afterwards.
        /// </summary>
        public bool IsValidFile()
        {
            return !_messageContainer.ContainsErrors();
        }

        /// <summary>
        /// Projects the queue in the order entries were added. The result holds both newly created
        /// and updated instances, and each call builds a new list.
        /// </summary>
        public IList<MetadataInstance> GetMetadataInstances()
        {
            return _metadataInstancesImportCsvToSaveorToUpdate.Select(m => m.Metadata).ToList();
        }

        public IList<AssociationInstance> GetAssociationInstances()
        {
            // Returns the field itself rather than a copy. Until the next LoadLines call replaces
            // it, later additions or removals show through the returned reference.
            return _associationInstances;
        }


        /// <summary>
        /// Rebuilds every per-file object that the row methods use: the result-message records, the
        /// value factory, the two event triggers, the lookup cache, the save queue, the association
        /// list and the mandatory-field cache. LoadLines calls it before rights and mapping rules
        /// are loaded.
        /// </summary>
        private void Prepare(List<MetadataType> ancestryMetadataTypes)
        {
            LoadMessageResultForScheduleExecution();
            _fieldValueFactory = new FieldValueFactory(_fieldService);

            // Looked up by fixed names. The Id of each is copied onto instances, so both records
            // must exist before rows are processed.
            _creationFromCsvEventTrigger = _eventTriggerService.GetByName("MetadataCreationFromCSV");
            _updateFromCsvEventTrigger = _eventTriggerService.GetByName("MetadataUpdateFromCSV");
            _metadataInstanceFoundByCompositeKey = new Dictionary<string, List<MetadataInstanceImportCsv>>();
            _metadataInstancesImportCsvToSaveorToUpdate = new ThreadSafeList<MetadataInstanceImportCsv>();
            _associationInstances = new ThreadSafeList<AssociationInstance>();
            
            //we use that cache because we will need that information for every row with the same metadataType in a table (no need to perform the same search for each row)
            _mandatoryFieldsForAssociationDefinition = new Dictionary<long, List<Field>>();
        }

        /// <summary>
        /// Each lookup matches the internal name as written against a stored record. Changing one
        /// of these strings therefore needs the same change on the stored side.
        /// </summary>
        private void LoadMessageResultForScheduleExecution()
        {
            _scheduleMessageRightMetadata = _scheduleExecutionResultMessageService.GetByInternalName("NotRightMetdataType");
            _scheduleMessageNoFoundMetadata = _scheduleExecutionResultMessageService.GetByInternalName("MetadataNotFound");
            _scheduleMessageMultiAncestryFound = _scheduleExecutionResultMessageService.GetByInternalName("MultiAncestryFound");
            _scheduleMessageAncestryNotfound = _scheduleExecutionResultMessageService.GetByInternalName("AncestryNotFound");
            _scheduleMessageErrorLoadingFieldValue = _scheduleExecutionResultMessageService.GetByInternalName("ErrorLoadingFieldValue");
            _scheduleMessageErrorParsingRow = _scheduleExecutionResultMessageService.GetByInternalName("ErrorDuringParsingImportMetadata");
            _scheduleMessageMissingMandatoryField = _scheduleExecutionResultMessageService.GetByInternalName("MissingMandatatoryField");
            _scheduleMessageMultiMatchingMetadata = _scheduleExecutionResultMessageService.GetByInternalName("MultiMatchingMetadataFound");
            _scheduleMessageDuplicateLine = _scheduleExecutionResultMessageService.GetByInternalName("DuplicateLineWarn");
            _scheduleMessageNotEditableField = _scheduleExecutionResultMessageService.GetByInternalName("NotEditableField");
            _scheduleMessageRightField = _scheduleExecutionResultMessageService.GetByInternalName("NoRightField");
        }

        public DataTable ReadFile(Stream stream, Encoding encoding, FileParsingSettings fileParsingSettings)
        {
            // The old table is cleared before reading. If ReadStreamToDataTable throws, no table
            // from an earlier file is left behind, and LoadLines refuses to run.
            _dataTable = null;
            _dataTable = (_fileReaderService.ReadStreamToDataTable(stream, fileParsingSettings, encoding));
            return _dataTable;
        }

        /// <summary>
        /// Drives one import. It sets the helper contexts, resolves the ancestry types, loads the
        /// user's rights and the mapping chain, and fills the column map. If no error was recorded,
        /// it runs either the translation pass or the normal read. Finally it adds a statistics
        /// message and returns the shared result object. forTranslation only updates existing
        /// instances and never creates any.
        /// </summary>
        public StatisticalImportResult LoadLines(ILanguage targetLanguage, MetadataType metadataType, IDomain defaultDomain, List<DomainRoleMetadataRights> domainRoleMetadataRights, IUserExtendedInfos actingUser, List<RoleAndDomain> rights, FileParsingSettings fileParsingSettings, bool forTranslation = false, long? scheduleExecutionId = null)
        {
            Logger.Info("Loading lines");
            if (_dataTable == null)
            {
                throw new InvalidOperationException("ReadFile must be called before LoadLines");
            }
            // The helpers must receive the language, the user, the shared container and the
            // statistics before mapping starts, because the mapping helper writes its messages and
            // counts into them.
            _importFileProcessing.SetContext(targetLanguage, actingUser);
            _importMappingHelper.SetMessageContainer(_messageContainer);
            _importMappingHelper.SetStatisticalImportResult(_statisticalImport);
            // The ancestry setting is a dash-separated list of metadata type ids. When it is
            // empty, it becomes just the imported type's id, for example "12". The updated value
            // is written back into the settings object, so LoadMappingRules reads the same string
            // again.
            fileParsingSettings.MetadataTypeAncestrySelected = string.IsNullOrEmpty(fileParsingSettings.MetadataTypeAncestrySelected) ? metadataType.Id.ToString() : fileParsingSettings.MetadataTypeAncestrySelected;
            // For example, "12-7-3" yields the types with ids 12, 7 and 3, in that order. The
            // first becomes the head of the mapping chain and the others become its parents. A
            // part that is not a number makes Convert.ToInt64 throw.
            List<MetadataType> ancestryMetadataTypes = fileParsingSettings.MetadataTypeAncestrySelected.Split('-')
                .Select(id => _metadataTypeService.GetById(Convert.ToInt64(id))).ToList();
            //Creating a list of metadataType to avoid altering the list of metadataType already queried by _metadataTypeService
            var ancestryMetadataTypesToTreat = new List<MetadataType>(ancestryMetadataTypes);

            Prepare(ancestryMetadataTypesToTreat);

            // Rights get the untouched list because the copy passed to the mapping methods is
            // emptied from the front as each level is mapped.
            _userMetadataTypeRights = _importFileProcessing.LoadingUserRights(domainRoleMetadataRights, ancestryMetadataTypes, metadataType, fileParsingSettings.CreateParentMetadataOption);


            if(forTranslation)
            {
                Logger.Info("Initialization of mapping rules for translation csv");
                _mappingRule = LoadMappingRulesForTranslation(fileParsingSettings, ancestryMetadataTypesToTreat, metadataType, targetLanguage);
            }
            else
            {
                Logger.Info("Initialization of mapping rules");
                _mappingRule = LoadMappingRules(fileParsingSettings, ancestryMetadataTypesToTreat, metadataType);
            }

            // Rebuilt from scratch each call, walking from the head rule up through every parent.
            // If two levels map the same column index, Dictionary.Add throws ArgumentException.
            _columnFieldMapping.Clear();
            for (MetadataMappingRule metadataMappingRule = _mappingRule; metadataMappingRule != null; metadataMappingRule = metadataMappingRule.ParentStructure)
            {
                foreach (var field in metadataMappingRule.Fields)
                {
                    _columnFieldMapping.Add(field.ColumnIndex, field.Field);
                }
            }

            if (IsValidFile())
            {
                if (forTranslation)
                {
                    Logger.Info("Searching for the metadata to translate field values");
                    SearchAndTranslateMetadata(actingUser, rights, targetLanguage, metadataType, defaultDomain, fileParsingSettings.CreateParentMetadataOption, fileParsingSettings.FirstLineIsHeader, scheduleExecutionId);
                }
                else
                {
                    Logger.Info("Reading metadata");
                    ReadMetadata(actingUser, rights, targetLanguage, metadataType, defaultDomain, fileParsingSettings.CreateParentMetadataOption, fileParsingSettings.FirstLineIsHeader, scheduleExecutionId);
                }
            }
            else
            {
                // Counts the failed mapping once. No row is read, so the result holds no per-row
                // counts for this call.
                _statisticalImport.AddErrorMapping();
            }
            // The table includes the raw-content column that rows are read through. The reported
            // column count is one less than the table's.
            string statisticsMessage = _translationProvider.GetLabelFormat("Metadata.Import", "ImportStatistics", _dataTable.Rows.Count, _dataTable.Columns.Count - 1);
            _messageContainer.Add(new FileImportMessage(MessageLevelEnum.INFORMATION, statisticsMessage));
            return _statisticalImport;
        }

        /// <summary>
        /// Translation pass. Each row's values are loaded without the mandatory-field check at the
        /// first level, and the single existing instance is matched by composite key and ancestry.
        /// The row's values are merged into that instance and queued as an update when something
        /// changed. Rows with no match, several matches, an ambiguous or missing parent, or no edit
        /// rights only add messages and counts.
        /// </summary>
        private void SearchAndTranslateMetadata(IUserExtendedInfos actingUser, List<RoleAndDomain> rights,
            ILanguage targetLanguage, MetadataType metadataType, IDomain defaultDomain, bool createParentMetadataOption,
            bool firstLineHeader, long? scheduleExecutionId)
        {

            for (int rowIndex = 0; rowIndex < _dataTable.Rows.Count; rowIndex++)
            {
                _statisticalImport.AddTreatLine();
                DataRow row = _dataTable.Rows[rowIndex];
                // Row numbers are 1-based for messages: row index 0 is shown as 1, or as 2 when
                // the file's first line is a header.
                var displayedRowId = rowIndex + 1;
                if (firstLineHeader)
                {
                    displayedRowId++;
                }
                var rowLine = row[FlatFileToDataTableReaderService.RawContentColumnName].ToString();

                var metadataInfos = new Dictionary<string, MetadataInstanceInfos>();
                // A false result means a check already recorded its own message and counts. The
                // row is then dropped without more output.
                if (LoadFieldValueCollections(_mappingRule, metadataInfos, actingUser, rights, targetLanguage, defaultDomain, metadataType, row, rowLine, displayedRowId, createParentMetadataOption, scheduleExecutionId, true))
                {
                    // Empty means the first level loaded no values, because
                    // LoadFieldValueCollections still returns true when LoadFieldValues returns
                    // null for that level.
                    if (!metadataInfos.Any())
                    {
                        var errorMessage = $"An error occurred when loading the values on line {displayedRowId} : {rowLine}";
                        Logger.Warn(errorMessage);
                        _messageContainer.Add(new MetadataImportMessage(MessageLevelEnum.ERROR, errorMessage, rowLine, displayedRowId, null));
                        _statisticalImport.AddError();
                        _statisticalImport.WarningMetadata.Add(new ScheduleExecutionResultsManagementService.ScheduleExecutionResultBase(displayedRowId.ToString(), _scheduleMessageErrorLoadingFieldValue.Id.Value));
                    }
                    else
                    {
                        var potentialExistingParentMetadataInstance = new List<MetadataInstance>();
                        if (_mappingRule.ParentStructure != null)
                        {
                            //existing metadata instance that could be the parents (depends of the design of the Csv)
                            potentialExistingParentMetadataInstance = FindPotentialExistingParents(metadataInfos);
                        }

                        var metadataInstances = new List<MetadataInstance>();
                        // Expects the head level of the mapping chain to be the imported type,
                        // since its entry must be present in the row's infos.
                        var compositeKey = metadataInfos[metadataType.InternalName].CompositeKey;
                        Logger.Trace("Find existing metadata instance by compositekey");

                        metadataInstances = FindExistingMetadataInstances(metadataType, compositeKey, metadataInfos, metadataInstances, potentialExistingParentMetadataInstance);

                        // Several candidates make the row ambiguous, so nothing is translated and
                        // only a warning with the conflicting ids is recorded.
                        if (metadataInstances.Count > 1)
                        {
                            LogMultipleMatchingMetadataFound(displayedRowId, rowLine, compositeKey, metadataInstances);
                            _statisticalImport.AddWarning();
                            _statisticalImport.WarningMetadata.Add(new ScheduleExecutionResultsManagementService.ScheduleExecutionResultBase(displayedRowId.ToString(), _scheduleMessageMultiMatchingMetadata.Id.Value));
                        }
                        else
                        {
                            MetadataInstance metadataInstance = metadataInstances.FirstOrDefault();

                            // Translation never creates instances, so a row without a match only
                            // counts as not found.
                            if (metadataInstance == null)
                            {
                                _statisticalImport.AddNotFound();
                                var infosMessage = "The metadata was not found for translation";
                                var message = new MetadataImportMessage(MessageLevelEnum.INFORMATION,
                                    infosMessage,
                                    rowLine, displayedRowId, null);
                                _messageContainer.Add(message);
                                Logger.Info(infosMessage);
                                _statisticalImport.WarningMetadata.Add(new ScheduleExecutionResultsManagementService.ScheduleExecutionResultBase(displayedRowId.ToString(), _scheduleMessageNoFoundMetadata.Id.Value));
                            }
                            else if (_metadataInstancesImportCsvToSaveorToUpdate.Any(m => m.Metadata == metadataInstance))
                            {
                                var infosMessage = "The metadata was already treated in the same import";
                                var message = new MetadataImportMessage(MessageLevelEnum.INFORMATION,
                                    infosMessage,
                                    rowLine, displayedRowId, null);
                                _messageContainer.Add(message);
                                Logger.Info(infosMessage);
                                var warningMetadata = new ScheduleExecutionResultsManagementService.ScheduleExecutionResultBase(displayedRowId.ToString(), _scheduleMessageDuplicateLine.Id.Value);
                                _statisticalImport.WarningMessages.Add(warningMetadata);
                            }
                            else
                            {
                                Logger.Debug("Translation of existing metadata instance " + metadataInstance.PrintableIdentifier + " for row " + displayedRowId.ToString());
                                // Keeps each candidate parent that CheckParentChildRelation
                                // accepts for this instance, checked one parent at a time against
                                // the associations built so far.
                                List<MetadataInstance> parentsCompatible = potentialExistingParentMetadataInstance.Where(p => _importFileProcessing.CheckParentChildRelation(metadataInstance, _associationInstances.ToList(), new List<MetadataInstance> { p })).ToList();
                                if (parentsCompatible.Count > 1)
                                {
                                    _importFileProcessing.LogMultipleAncestryFound(displayedRowId, rowLine, parentsCompatible, _messageContainer);
                                    _statisticalImport.WarningMetadata.Add(new ScheduleExecutionResultsManagementService.ScheduleExecutionResultBase(displayedRowId.ToString(), _scheduleMessageMultiAncestryFound.Id.Value));
                                    _statisticalImport.AddWarning();

                                }
                                else if (parentsCompatible.FirstOrDefault() == null && metadataInfos.Count > 1)
                                {
                                    LogAncestryNotFound(displayedRowId, rowLine);
                                    _statisticalImport.AddWarning();
                                    _statisticalImport.WarningMetadata.Add(new ScheduleExecutionResultsManagementService.ScheduleExecutionResultBase(displayedRowId.ToString(), _scheduleMessageAncestryNotfound.Id.Value));
                                }
                                else
                                {
                                    // The domain id comes from the row's own values and selects
                                    // the rights entry used to check every filled field.
                                    long domainId = Convert.ToInt64(_importFileProcessing.GetDomainFieldValue(metadataInfos[metadataType.InternalName].FieldValueCollection, rowLine, displayedRowId, _messageContainer, _statisticalImport, _scheduleMessageRightMetadata.Id.GetValueOrThrow()).Value);
                                    if (CheckEditionRightsOnFields(domainId, rowLine, displayedRowId, metadataInfos[metadataType.InternalName].FieldValueCollection, metadataType))
                                    {
                                        // GetStatus after the merge tells whether the row changed
                                        // anything. Only a change queues the instance for saving.
                                        metadataInstance.FieldValues.MergeFromCollection(metadataInfos[metadataType.InternalName].FieldValueCollection);
                                        metadataInstance.MetadataTypeId = metadataType.Id;

                                        if (metadataInstance.FieldValues.GetStatus() != CalreVik.BLL.Core.Collections.Fields.FieldValueUpdateStatus.NoChangeDetected)
                                        {
                                            Logger.Debug("Translating field values for the existing metadata " + metadataInstance.PrintableIdentifier + " with content of row " + rowIndex.ToString());
                                            _messageContainer.Add(new MetadataImportMessage(MessageLevelEnum.INFORMATION,
                                                "The existing metadata will be translated with row content", rowLine, displayedRowId, metadataInstance));
                                            //Update composite key in db (Used for import) 
                                            metadataInstance.CompositeKey = compositeKey;
                                            // UpdateUserId takes acting user Id.Value, which
                                            // throws if the user has no id.
                                            metadataInstance.UpdateUserId = actingUser.Id.Value;
                                            _metadataInstancesImportCsvToSaveorToUpdate.Add(new MetadataInstanceImportCsv()
                                            {
                                                Metadata = metadataInstance,
                                                CompositeKey = compositeKey,
                                                MetadataTypeId = metadataInstance.MetadataTypeId.Value,
                                                MetadataTypeInternalName = metadataInstance.MetadataType.InternalName,
                                                DomainId = (long)metadataInstance.GetDomainId(),
                                                Ancestry = GetAncestryDefinied(metadataInfos, _mappingRule.ParentStructure)
                                            });

                                            _statisticalImport.UpdateSuccessMetadataInstance.Add(metadataInstance);
                                            _statisticalImport.AddUpdate();
                                        }
                                        else
                                        {
                                            // Unchanged instances are only recorded as not changed
                                            // and are not queued, so they are not returned by
                                            // GetMetadataInstances.
                                            Logger.Debug("The existing metadata " + metadataInstance.PrintableIdentifier + " have been updated with row content but the values before and after update seems to be the same. " + displayedRowId.ToString());
                                            _messageContainer.Add(new MetadataImportMessage(MessageLevelEnum.DEBUG,
                                                "The existing metadata seems to have exactly the same content as row content : no update will be applied.", rowLine, displayedRowId, metadataInstance));
                                            _statisticalImport.AddNoChange();
                                            _statisticalImport.NotChangeMetadata.Add(metadataInstance);
                                        }
                                    }
                                }
                            }    
                        }
                          
                    }
                    
                }
            }
            Logger.Debug("End of file reading, " + _metadataInstancesImportCsvToSaveorToUpdate.Count.ToString() + " metadata loaded.");
        }

        /// <summary>
        /// Builds one mapping rule per ancestry type, recursing from the front of the list, and
        /// links each rule to the next through ParentStructure. The first type whose rule is null
        /// ends the chain, and types after it are never examined. For example, with types Product,
        /// Family and Division, if Family maps no column, then Product.ParentStructure is null.
        /// </summary>
        private MetadataMappingRule LoadMappingRulesForTranslation(FileParsingSettings fileParsingSettings, List<MetadataType> metadataTypes, MetadataType importedMetadataType, ILanguage targetLanguage)
        {
            if (metadataTypes.Any())
            {
                MetadataType metadataType = metadataTypes[0];
                // The structure is requested with every field and category visible and an empty id
                // list, so all of the type's fields can be matched to columns.
                MetadataStructure clusterStructure = _structureService.GetMetadataStructureForRights(new MetadataStructureParameters(metadataType, true, FieldVisibilityFilter.ShowAll, CategoryVisibilityFilter.ShowAll), new List<long>());
                MetadataMappingRule rule;

                if (fileParsingSettings.AutoMapping)
                {
                    // The prefix is the type's internal name followed by "->", and the helper
                    // receives it for automatic column matching. Translation uses the target
                    // language here.
                    var autoMappingPrefix = fileParsingSettings.AutoMapping ? metadataType.InternalName + "->" : null;
                    rule = _importMappingHelper.InitializeMetadataFieldMapping(_dataTable, clusterStructure, false, targetLanguage, autoMappingPrefix);
                }
                else
                {
                    rule = _importMappingHelper.GenerateMetadataFieldMappingWithTranslationForManualMapping(_dataTable, clusterStructure, false, fileParsingSettings.Mapping);
                }

                //test if the mapping is invalid: at least one column must be mapped
                if (rule == null)
                {
                    Logger.Debug("End of ancestry search.");
                    return null;
                }
                // Removing the first type lets the recursive call map the next one. The list is
                // the copy made in LoadLines, so the ancestry list loaded from the service is not
                // changed.
                metadataTypes.RemoveAt(0);
                rule.ParentStructure = LoadMappingRulesForTranslation(fileParsingSettings, metadataTypes, importedMetadataType, targetLanguage);
                return rule;
            }
            Logger.Debug("End of ancestry search.");
            return null;
        }

        /// <summary>
        /// Same recursion as the translation variant, but each level also learns whether its
        /// instances may be created and whether creation is mandatory. The default language is used
        /// for automatic matching.
        /// </summary>
        private MetadataMappingRule LoadMappingRules(FileParsingSettings fileParsingSettings, List<MetadataType> metadataTypes, MetadataType importedMetadataType)
        {
            if (metadataTypes.Any())
            {
                MetadataType metadataType = metadataTypes[0];
                MetadataStructure clusterStructure = _structureService.GetMetadataStructureForRights(new MetadataStructureParameters(metadataType, true, FieldVisibilityFilter.ShowAll, CategoryVisibilityFilter.ShowAll), new List<long>());
                MetadataMappingRule rule;

                // With the create-parent option on, every level may be created; otherwise only the
                // imported type's level. For example, with the option off, ancestry "12-7" and
                // imported type 12, level 12 gives true and level 7 gives false.
                bool createParent = fileParsingSettings.CreateParentMetadataOption ? true : metadataType.Id == importedMetadataType.Id;
                // The full id list is re-read from the setting at each level, so every level sees
                // the whole ancestry, not just what remains of the list.
                var type = fileParsingSettings.MetadataTypeAncestrySelected.Split('-').Select(id => Convert.ToInt64(id)).ToList();

                // True when the option is on and there is more than one type. With more than one
                // type but the option off, it is true only at the imported type's level. With a
                // single type it is always false. For example, "12" alone gives false even with
                // the option on.
                bool mandatoryCreateParent = fileParsingSettings.CreateParentMetadataOption && type.Count > 1 ? true : (type.Count > 1 ? (metadataType.Id == importedMetadataType.Id) : false);
                if (fileParsingSettings.AutoMapping)
                {
                    var autoMappingPrefix = fileParsingSettings.AutoMapping ? metadataType.InternalName + "->" : null;
                    Language language = _languageService.GetDefaultLanguage();
                    rule = _importMappingHelper.InitializeMetadataFieldMapping(_dataTable, clusterStructure, createParent, language, autoMappingPrefix, mandatoryCreateParent, type);
                }
                else
                {
                    rule = _importMappingHelper.GenerateMetadataFieldMappingForManualMapping(_dataTable, clusterStructure, createParent, fileParsingSettings.Mapping, null, mandatoryCreateParent, type);
                }

                //test if the mapping is invalid: at least one column must be mapped
                if (rule == null)
                {
                    Logger.Debug("End of ancestry search.");
                    return null;
                }
                metadataTypes.RemoveAt(0);
                rule.ParentStructure = LoadMappingRules(fileParsingSettings, metadataTypes, importedMetadataType);
                return rule;
            }
            Logger.Debug("End of ancestry search.");
            return null;
        }

        /// <summary>
        /// Normal import pass. Each row's values are loaded level by level, and the instance is
        /// matched by composite key and ancestry. A row with no match becomes a new instance: under
        /// its single existing parent, or together with newly created ancestors. A row with one
        /// match updates it when something changed. The other outcomes are warnings. Rows go
        /// strictly in file order, because later rows search the instances and associations queued
        /// by earlier ones.
        /// </summary>
        private void ReadMetadata(IUserExtendedInfos actingUser, List<RoleAndDomain> rights,
            ILanguage targetLanguage, MetadataType metadataType, IDomain defaultDomain, bool createParentMetadataOption, bool firstLineHeader, long? scheduleExecutionId = null)
        {
            // Computed once per file. It decides whether updated instances get the update trigger
            // and have their StateId cleared.
            bool doesMetadataTypeHaveEnabledUpdateWorkflow = _metadataTypesWorkflowService.DoesMetadataTypeHaveEnabledWorkflow((long)metadataType.Id, "Update");
            // The "Child" link termination is fetched once and used for every association created
            // between a new instance and an existing parent.
            AssociationLinkTermination parentLinkTerminationChild = _associationLinkTerminationService.GetByName("Child");

            for (int rowIndex = 0; rowIndex < _dataTable.Rows.Count; rowIndex++)
            {
                _statisticalImport.AddTreatLine();
                DataRow row = _dataTable.Rows[rowIndex];

                // Rows the reader flagged are skipped. The warning entry uses the row's error text
                // as its name instead of a row number.
                if (row.HasErrors)
                {
                    _statisticalImport.AddWarning();
                    _statisticalImport.WarningMessages.Add(new ScheduleExecutionResultsManagementService.ScheduleExecutionResultBase(row.RowError, _scheduleMessageErrorParsingRow.Id.Value));
                    continue;
                }

                var displayedRowId = rowIndex + 1;

                if (firstLineHeader)
                {
                    displayedRowId++;
                }

                var rowLine = row[FlatFileToDataTableReaderService.RawContentColumnName].ToString();
                Logger.Trace($"Read rows {rowIndex} : {rowLine}");
                Logger.Trace("Loading fields value for metadata and its ancestry");
                var metadataInfos = new Dictionary<string, MetadataInstanceInfos>();
                // A false result means a rights, mandatory-field, temporary-metadata or
                // association check already logged the row. Only the skip happens here.
                if (!LoadFieldValueCollections(_mappingRule, metadataInfos, actingUser, rights, targetLanguage, defaultDomain, metadataType, row, rowLine, displayedRowId, createParentMetadataOption, scheduleExecutionId))
                {
                    continue;
                }

                // Reached when the imported level itself loaded nothing: no domain could be
                // resolved, a field failed to load, or no value was read.
                if (!metadataInfos.Any())
                {
                    var errorMessage = $"An error occurred when loading the values on line {displayedRowId} : {rowLine}";
                    Logger.Warn(errorMessage);
                    _messageContainer.Add(new MetadataImportMessage(MessageLevelEnum.ERROR, errorMessage, rowLine, displayedRowId, null));
                    _statisticalImport.AddError();
                    _statisticalImport.WarningMetadata.Add(new ScheduleExecutionResultsManagementService.ScheduleExecutionResultBase(displayedRowId.ToString(), _scheduleMessageErrorLoadingFieldValue.Id.Value));
                    continue;
                }

                var potentialExistingParentMetadataInstance = new List<MetadataInstance>();
                if (_mappingRule.ParentStructure != null)
                {
                    //existing metadata instance that could be the parents (depends of the design of the Csv)
                    Logger.Trace("searching potential existing parent.");
                    potentialExistingParentMetadataInstance = FindPotentialExistingParents(metadataInfos);
                }
                var metadataInstances = new List<MetadataInstance>();
                var compositeKey = metadataInfos[metadataType.InternalName].CompositeKey;
                Logger.Trace("searching potential existing metadata instance");
                metadataInstances = FindExistingMetadataInstances(metadataType, compositeKey, metadataInfos, metadataInstances, potentialExistingParentMetadataInstance);

                // Several matches make the row ambiguous. It is skipped with a warning listing the
                // candidate ids.
                if (metadataInstances.Count > 1)
                {
                    LogMultipleMatchingMetadataFound(displayedRowId, rowLine, compositeKey, metadataInstances);
                    _statisticalImport.AddWarning();
                    _statisticalImport.WarningMetadata.Add(new ScheduleExecutionResultsManagementService.ScheduleExecutionResultBase(displayedRowId.ToString(), _scheduleMessageMultiMatchingMetadata.Id.Value));
                    continue;
                }

                MetadataInstance metadataInstance = metadataInstances.FirstOrDefault();

                // Any instance already queued, including every in-memory match, is turned away
                // here. An instance that gets past this check is therefore not yet in the queue.
                if (_metadataInstancesImportCsvToSaveorToUpdate.Any(m => m.Metadata == metadataInstance))
                {
                    var infosMessage = "The metadata was already treated in the same import";
                    var message = new MetadataImportMessage(MessageLevelEnum.INFORMATION,
                        infosMessage,
                        rowLine, displayedRowId, null);
                    _messageContainer.Add(message);
                    var warningMetadata = new ScheduleExecutionResultsManagementService.ScheduleExecutionResultBase(displayedRowId.ToString(), _scheduleMessageDuplicateLine.Id.Value);
                    _statisticalImport.WarningMessages.Add(warningMetadata);
                    Logger.Info(infosMessage);
                    continue;
                }

                if (metadataInstance == null)
                {
                    Logger.Debug("Creating new metadata instance for row " + displayedRowId);
                    // No existing parent was found for the row's parent values, or the chain has
                    // no parent level.
                    if (!potentialExistingParentMetadataInstance.Any())
                    {
                        // Creation goes ahead when the option is on, when the mapping has no
                        // parent level, or when the row carries values only for its own type
                        // (count 1). Otherwise the row names parents that do not exist and the
                        // option forbids creating them.
                        if (createParentMetadataOption || _mappingRule.ParentStructure == null || (!createParentMetadataOption && metadataInfos.Count == 1))
                        {
                            // Any exception while creating the row's instance and ancestors is
                            // logged as a warning and the row is skipped.
                            try
                            {
                                CreateMetadataAndItsAncestry(metadataInfos, actingUser, displayedRowId, rowLine, targetLanguage);
                            }
                            catch (Exception e)
                            {
                                Logger.Warn(e,$"Error while trying to create metadataInstance and its ancestry for row {displayedRowId} row line : {rowLine}");
                                continue;
                            }
                            
                        }
                        else
                        {
                            LogAncestryNotFound(displayedRowId, rowLine);
                            _statisticalImport.AddWarning();
                            _statisticalImport.WarningMetadata.Add(new ScheduleExecutionResultsManagementService.ScheduleExecutionResultBase(displayedRowId.ToString(), _scheduleMessageAncestryNotfound.Id.Value));
                        }
                        continue;
                    }

                    // Several existing instances qualify as the parent, so the new instance cannot
                    // be placed and the row is skipped.
                    if (potentialExistingParentMetadataInstance.Count > 1)
                    {
                        _importFileProcessing.LogMultipleAncestryFound(displayedRowId, rowLine, potentialExistingParentMetadataInstance, _messageContainer);
                        _statisticalImport.AddWarning();
                        _statisticalImport.WarningMetadata.Add(new ScheduleExecutionResultsManagementService.ScheduleExecutionResultBase(displayedRowId.ToString(), _scheduleMessageMultiAncestryFound.Id.Value));
                        continue;
                    }
                    var parentInstance = potentialExistingParentMetadataInstance.FirstOrDefault();
                    // The association definition linking the parent's type to the imported type is
                    // used both for the mandatory-field check and for creating the link.
                    var associationDefinition = _importFileProcessing.GetParentChildAssociationDefinitionBetween(parentInstance.MetadataType, metadataType);

                    // Checks the row's association values against the definition's mandatory
                    // fields. When no association values were loaded, the collection is null and
                    // every mandatory field counts as missing.
                    if (!CheckAssociationMandatoryFields(metadataInfos[metadataType.InternalName].AssociationInstanceAncestryInfos?.FieldValueCollection, associationDefinition, rowLine, displayedRowId))
                    {
                        _statisticalImport.AddWarning();
                        _statisticalImport.WarningMetadata.Add(new ScheduleExecutionResultsManagementService.ScheduleExecutionResultBase(displayedRowId.ToString(), _scheduleMessageMultiAncestryFound.Id.Value));
                        continue;
                    }

                    Logger.Info("Creating new metadata instance for row " + displayedRowId);
                    var domainIdFieldValue = Convert.ToInt64(_importFileProcessing.GetDomainFieldValue(metadataInfos[metadataType.InternalName].FieldValueCollection, rowLine, displayedRowId, _messageContainer, _statisticalImport, _scheduleMessageRightMetadata.Id.GetValueOrThrow()).Value);

                    // Values for automatic fields are added first and values for non-editable
                    // fields removed, both with the new-instance flag set. The rights check then
                    // sees exactly what will be merged.
                    var fieldValueCollection = _importFileProcessing.AddingValuesForAutomaticFields(metadataType, metadataInfos[metadataType.InternalName].FieldValueCollection, _mappingRule, true, _userMetadataTypeRights, domainIdFieldValue, targetLanguage);
                    fieldValueCollection = _importFileProcessing.RemovingValuesForNonEditableFields(fieldValueCollection, true, displayedRowId, _statisticalImport, _scheduleMessageNotEditableField.Id.Value, metadataInstance);

                    if (CheckEditionRightsOnFields(domainIdFieldValue, rowLine, displayedRowId, fieldValueCollection, metadataType))
                    {
                        metadataInstance = new MetadataInstance(_translationContext, _fieldService, _metadataTypeService, _stateService, _domainService);

                        metadataInstance.MetadataTypeId = metadataType.Id;
                        // The adjusted collection that was checked above is merged.
                        metadataInstance.FieldValues.MergeFromCollection(fieldValueCollection);
                        metadataInstance.CompositeKey = compositeKey;
                        // The creation trigger is set on every instance created from the file.
                        // CreationUserId keeps the acting user's id.
                        metadataInstance.EventTriggerId = _creationFromCsvEventTrigger.Id;
                        metadataInstance.CreationUserId = actingUser.Id;
                        _statisticalImport.AddSuccessMetadataInstance.Add(metadataInstance);

                        var metadataInstanceImportCsv = new MetadataInstanceImportCsv()
                        {
                            Metadata = metadataInstance,
                            CompositeKey = metadataInstance.CompositeKey,
                            MetadataTypeId = metadataType.Id.Value,
                            MetadataTypeInternalName = metadataType.InternalName,
                            DomainId = (long)metadataInstance.GetDomainId(),
                            Ancestry = GetAncestryDefinied(metadataInfos, _mappingRule.ParentStructure)
                        };
                        _metadataInstancesImportCsvToSaveorToUpdate.Add(metadataInstanceImportCsv);

                        //create Association
                        var associationInstance = _associationInstanceManagementService.CreateNewAssociation(metadataInstance, parentInstance, associationDefinition, parentLinkTerminationChild.Id, actingUser.Id);
                        //add association fields values
                        if (metadataInfos[metadataType.InternalName].AssociationInstanceAncestryInfos != null)
                        {
                            associationInstance.FieldValues.MergeFromCollection(metadataInfos[metadataType.InternalName].AssociationInstanceAncestryInfos.FieldValueCollection);
                        }
                        _associationInstances.Add(associationInstance);

                        _statisticalImport.AddSuccessAssociationInstance.Add(associationInstance);

                        _messageContainer.Add(new MetadataImportMessage(MessageLevelEnum.INFORMATION,
                                                    "Creating a new metadata with row content", rowLine, displayedRowId, metadataInstance));
                        _statisticalImport.AddInsert();
                    }
                    continue;
                }
                // Update branch. The single match is an instance that is not yet queued.
                Logger.Debug("Updating existing metadata instance " + metadataInstance.PrintableIdentifier + " for row " + displayedRowId.ToString());
                // Candidate parents are narrowed to those that CheckParentChildRelation accepts
                // for the matched instance, each tested on its own.
                List<MetadataInstance> compatibleParents = potentialExistingParentMetadataInstance.Where(p => _importFileProcessing.CheckParentChildRelation(metadataInstance, _associationInstances.ToList(), new List<MetadataInstance> { p })).ToList();

                if (compatibleParents.Count > 1)
                {
                    _importFileProcessing.LogMultipleAncestryFound(displayedRowId, rowLine, compatibleParents, _messageContainer);
                    _statisticalImport.AddWarning();
                    _statisticalImport.WarningMetadata.Add(new ScheduleExecutionResultsManagementService.ScheduleExecutionResultBase(displayedRowId.ToString(), _scheduleMessageMultiAncestryFound.Id.Value));
                    continue;
                }

                // The row gives parent values, but none of the candidates is a compatible parent.
                // With the option on, the matched instance is left as is, and a new instance is
                // built together with its ancestry.
                if (compatibleParents.FirstOrDefault() == null && metadataInfos.Count > 1)
                {
                    if (createParentMetadataOption)
                    {
                        try
                        {
                            CreateMetadataAndItsAncestry(metadataInfos, actingUser, displayedRowId, rowLine, targetLanguage);
                        }
                        catch (Exception e)
                        {
                            Logger.Warn(e,$"Error while trying to create metadataInstance and its ancestry for row {displayedRowId} row line : {rowLine}");
                            continue;
                        }
                        continue;
                    }
                    LogAncestryNotFound(displayedRowId, rowLine);
                    _statisticalImport.AddWarning();
                    _statisticalImport.WarningMetadata.Add(new ScheduleExecutionResultsManagementService.ScheduleExecutionResultBase(displayedRowId.ToString(), _scheduleMessageAncestryNotfound.Id.Value));
                    continue;
                }

                var domainId = Convert.ToInt64(_importFileProcessing.GetDomainFieldValue(metadataInfos[metadataType.InternalName].FieldValueCollection, rowLine, displayedRowId, _messageContainer, _statisticalImport, _scheduleMessageRightMetadata.Id.GetValueOrThrow()).Value);
                // Automatic-field values and the removal of non-editable fields depend on IsNew,
                // so they follow whether the matched instance is new.
                var outputFieldValueCollection = _importFileProcessing.AddingValuesForAutomaticFields(metadataType, metadataInfos[metadataType.InternalName].FieldValueCollection, _mappingRule, metadataInstance.IsNew, _userMetadataTypeRights, domainId, targetLanguage);
                outputFieldValueCollection = _importFileProcessing.RemovingValuesForNonEditableFields(outputFieldValueCollection, metadataInstance.IsNew, displayedRowId, _statisticalImport, _scheduleMessageNotEditableField.Id.Value, metadataInstance);

                if (CheckEditionRightsOnFields(domainId, rowLine, displayedRowId, outputFieldValueCollection, metadataType))
                {
                    metadataInstance.FieldValues.MergeFromCollection(outputFieldValueCollection);
                    metadataInstance.MetadataTypeId = metadataType.Id;
                    // Only a merge that changed something queues the instance. An unchanged
                    // instance is recorded in NotChangeMetadata instead.
                    if (metadataInstance.FieldValues.GetStatus() != CalreVik.BLL.Core.Collections.Fields.FieldValueUpdateStatus.NoChangeDetected)
                    {
                        Logger.Debug("Updating existing metadata " + metadataInstance.PrintableIdentifier + " with content of row " + rowIndex.ToString());
                        _messageContainer.Add(new MetadataImportMessage(MessageLevelEnum.INFORMATION,
                            "The existing metadata will be updated with row content", rowLine, displayedRowId, metadataInstance));
                        //Update composite key in db (Used for import) 
                        metadataInstance.CompositeKey = compositeKey;
                        // Under an enabled update workflow, when the engine reports an update
                        // event, the instance gets the update trigger and its StateId is cleared.
                        if (doesMetadataTypeHaveEnabledUpdateWorkflow && _workflowEngine.IsEventOnMetadataAnUpdate(metadataInstance))
                        {
                            metadataInstance.EventTriggerId = _updateFromCsvEventTrigger.Id;
                            metadataInstance.StateId = null;
                        }
                        metadataInstance.UpdateUserId = actingUser.Id.Value;
                        //Update
                        _metadataInstancesImportCsvToSaveorToUpdate.Add(new MetadataInstanceImportCsv()
                        {
                            Metadata = metadataInstance,
                            CompositeKey = metadataInstance.CompositeKey,
                            MetadataTypeId = metadataType.Id.Value,
                            MetadataTypeInternalName = metadataType.InternalName,
                            DomainId = (long)metadataInstance.GetDomainId(),
                            Ancestry = GetAncestryDefinied(metadataInfos, _mappingRule.ParentStructure)
                        });

                        _statisticalImport.UpdateSuccessMetadataInstance.Add(metadataInstance);
                        _statisticalImport.AddUpdate();
                    }
                    else
                    {
                        Logger.Debug("The existing metadata " + metadataInstance.PrintableIdentifier + " have been updated with row content but the values before and after update seems to be the same. " + displayedRowId.ToString());
                        _messageContainer.Add(new MetadataImportMessage(MessageLevelEnum.DEBUG,
                                "The existing metadata seems to have exactly the same content as row content : no update will be applied.", rowLine, displayedRowId, metadataInstance));
                        _statisticalImport.NotChangeMetadata.Add(metadataInstance);
                        _statisticalImport.AddNoChange();
                    }
                }
            }
            Logger.Debug("End of file reading, " + _metadataInstancesImportCsvToSaveorToUpdate.Count.ToString() + " metadata loaded.");
        }

        /// <summary>
        /// Builds the ancestry record for a row from the given level upward, each record pointing
        /// to its parent. It stops at the first level the row has no values for. For example, a row
        /// with values for Product and Family but not Division, called with Family's rule, gives a
        /// Family record whose Parent is null.
        /// </summary>
        private MetadataInstanceAncestry GetAncestryDefinied(Dictionary<string, MetadataInstanceInfos> metadataInfos, MetadataMappingRule parentStructure)
        {
            if (parentStructure == null)
            {
                return null;
            }
            MetadataType metadataType = parentStructure.MetadataStructure.MetadataType;
            if (metadataInfos.ContainsKey(metadataType.InternalName))
            {
                var parentAncestry = GetAncestryDefinied(metadataInfos, parentStructure.ParentStructure);
                return new MetadataInstanceAncestry
                {
                    MetadataTypeId = metadataType.Id.Value,
                    MetadataTypeInternalName = metadataType.InternalName,
                    CompositeKey = metadataInfos[metadataType.InternalName].CompositeKey,
                    Parent = parentAncestry
                };
            }
            return null;
        }

        /// <summary>
        /// Collects candidate matches for the row's own level. It combines database hits, through
        /// the shared cache, with unsaved instances queued earlier in this run that have the same
        /// composite key, domain and type. When the row also carries parent values, only candidates
        /// whose ancestry CheckAncestry confirms are kept.
        /// </summary>
        private List<MetadataInstance> FindExistingMetadataInstances(MetadataType metadataType, string compositeKey, Dictionary<string, MetadataInstanceInfos> metadataInfos, List<MetadataInstance> metadataInstances, List<MetadataInstance> potentialParents)
        {
            // SingleOrDefault throws when the collection holds more than one domain-id field
            // value.
            var domainId = metadataInfos[metadataType.InternalName].FieldValueCollection.GetList().SingleOrDefault(f => f.Field.IsDomainIdField);

            var metadataInstanceImportCsvsInDatabase = _importFileProcessing.GetExistingMetadata(compositeKey, domainId, metadataType, _mappingRule, ref _metadataInstanceFoundByCompositeKey);
            var metadataInstanceImportCsvsInMemory = _metadataInstancesImportCsvToSaveorToUpdate.Where(m => m.Metadata.Id == null && m.CompositeKey == compositeKey && m.DomainId == domainId.GetValueAs<long>(true) && m.MetadataTypeId == metadataType.Id).ToList();

            //We need to check the existing item in case of multi creation
            var metadataInstanceImportCsvs = metadataInstanceImportCsvsInDatabase.Union(metadataInstanceImportCsvsInMemory).ToList();
            // With only the row's own level (count 1), there is no ancestry to compare, so every
            // candidate is kept.
            if (metadataInfos.Count > 1)
            {
                metadataInstances = metadataInstanceImportCsvs.Where(m => _importFileProcessing.CheckAncestry(metadataInfos, m, _mappingRule, _metadataInstancesImportCsvToSaveorToUpdate, _associationInstances.ToList(), _metadataInstanceFoundByCompositeKey)).Select(m => m.Metadata).ToList();
            }
            else
            {
                metadataInstances = metadataInstanceImportCsvs.Select(m => m.Metadata).ToList();
            }

            return metadataInstances;
        }

        /// <summary>
        /// Finds existing or already-queued instances that match the row's values for the first
        /// parent level. CheckAncestry then filters them against that level's own ancestry. It
        /// returns an empty list when the row carries no values for the parent type.
        /// </summary>
        private List<MetadataInstance> FindPotentialExistingParents(Dictionary<string, MetadataInstanceInfos> metadataInfos)
        {
            Logger.Trace("find parents metadata instance already existing");
            List<MetadataInstance> potentialExistingParentMetadataInstance = new List<MetadataInstance>();
            var parentAncestry = GetAncestryDefinied(metadataInfos, _mappingRule.ParentStructure);

            MetadataType parentMetadataType = _mappingRule.ParentStructure.MetadataStructure.MetadataType;
            if (metadataInfos.ContainsKey(parentMetadataType.InternalName))
            {
                var compositeKeyParent = metadataInfos[parentMetadataType.InternalName].CompositeKey;
                var domainId = metadataInfos[parentMetadataType.InternalName].FieldValueCollection.GetList().SingleOrDefault(f => f.Field.IsDomainIdField);

                var metadataInstanceImportCsvsInDatabase = _importFileProcessing.GetExistingMetadata(compositeKeyParent, domainId, parentMetadataType, _mappingRule.ParentStructure, ref _metadataInstanceFoundByCompositeKey);
                var metadataInstanceImportCsvsInMemory = _metadataInstancesImportCsvToSaveorToUpdate.Where(m => m.Metadata.Id == null && m.CompositeKey == compositeKeyParent && m.DomainId == domainId.GetValueAs<long>(true) && m.MetadataTypeId == parentMetadataType.Id).ToList();
                //We need to check the existing item in case of multi creation
                var metadataInstanceImportCsvs = metadataInstanceImportCsvsInDatabase.Union(metadataInstanceImportCsvsInMemory).ToList();
                // Candidates are filtered with the parent level's rule, so the ancestry check
                // starts at the parent rather than at the row's own type.
                potentialExistingParentMetadataInstance = metadataInstanceImportCsvs.Where(m => _importFileProcessing.CheckAncestry(metadataInfos, m, _mappingRule.ParentStructure, _metadataInstancesImportCsvToSaveorToUpdate, _associationInstances.ToList(), _metadataInstanceFoundByCompositeKey)).Select(m => m.Metadata).ToList();
            }
            return potentialExistingParentMetadataInstance;
        }

        /// <summary>
        /// Lists the ids of all conflicting instances in the message and attaches the instances
        /// themselves, so whoever reads the container can show them. Counting is left to the
        /// caller.
        /// </summary>
        private void LogMultipleMatchingMetadataFound(int displayedRowId, string rawLine, string compositeKey, List<MetadataInstance> conflictingObjects)
        {
            var text = string.Join(", ", conflictingObjects.Select(m => m.Id));
            var message = "There is more than one existing row that can match with the row content : this line will be ignored. The metadata that could match with updated line are : " + text;
            Logger.Debug("More than one metadata found with key " + compositeKey + ", " + message + ", rowIndex : " + displayedRowId.ToString() + ", raw line : " + rawLine);
            var importMessage = new MetadataImportMessage(MessageLevelEnum.WARNING, message, rawLine, displayedRowId, null);
            importMessage.ConflictingObjects = conflictingObjects;
            _messageContainer.Add(importMessage);
        }

        /// <summary>
        /// Records only the warning message. Callers add the warning count and the schedule entry
        /// themselves.
        /// </summary>
        private void LogAncestryNotFound(int displayedRowId, string rawLine)
        {
            var message = "The ancestry was not found in CalreVik: this line will be ignored.";
            Logger.Debug("Ancestry not found, " + message + ", rowIndex : " + displayedRowId.ToString() + ", raw line : " + rawLine);
            var importMessage = new MetadataImportMessage(MessageLevelEnum.WARNING, message, rawLine, displayedRowId, null);
            _messageContainer.Add(importMessage);
        }

        /// <summary>
        /// Creates the row's instance, then climbs the mapping chain. At each parent level it
        /// either links to the single existing parent and stops, or creates the parent, links the
        /// child to it, and moves up. Instances and links created in one call are tracked so that
        /// an ambiguous parent, missing rights or missing association fields can remove them from
        /// the queues again. Insert counts are added only on the successful exits.
        /// </summary>
        private void CreateMetadataAndItsAncestry(Dictionary<string, MetadataInstanceInfos> metadataInfos, IUserInfos actingUser, int displayedRowId, string rawLine, ILanguage targetLanguage)
        {
            var structure = _mappingRule;
            string message;
            AssociationLinkTermination parentLinkTerminationChild = _associationLinkTerminationService.GetByName("Child");
            //For manage rollback there are two lists, which will contain, metadata to create and association to create
            List<MetadataInstance> metadataListToReverse = new List<MetadataInstance>();
            List<AssociationInstance> associationList = new List<AssociationInstance>();
            //Create metadata
            MetadataType metadataType = structure.MetadataStructure.MetadataType;

            // The row's own instance gets automatic-field values added and non-editable values
            // removed as a new instance, before rights are checked.
            long domainId = Convert.ToInt64(_importFileProcessing.GetDomainFieldValue(metadataInfos[metadataType.InternalName].FieldValueCollection, rawLine, displayedRowId, _messageContainer, _statisticalImport, _scheduleMessageRightMetadata.Id.GetValueOrThrow()).Value);
            FieldValueCollection fieldValueCollection = _importFileProcessing.AddingValuesForAutomaticFields(metadataType, metadataInfos[metadataType.InternalName].FieldValueCollection, _mappingRule, true, _userMetadataTypeRights, domainId, targetLanguage);
            fieldValueCollection = _importFileProcessing.RemovingValuesForNonEditableFields(fieldValueCollection, true, displayedRowId, _statisticalImport, _scheduleMessageNotEditableField.Id.Value);

            //right checking
            if (!CheckEditionRightsOnFields(domainId, rawLine, displayedRowId, fieldValueCollection, metadataType))
            {
                // Returning here leaves nothing to undo, since nothing has been queued yet.
                return;
            }

            MetadataInstance metadata = new MetadataInstance(_translationContext, _fieldService, _metadataTypeService, _stateService, _domainService);
            metadata.MetadataTypeId = metadataType.Id;
            metadata.FieldValues.MergeFromCollection(fieldValueCollection);
            metadata.CompositeKey = metadataInfos[metadataType.InternalName].CompositeKey;
            metadata.EventTriggerId = _creationFromCsvEventTrigger.Id;
            metadata.CreationUserId = actingUser.Id;
            // Every instance created in this call goes into this list. It drives both the rollback
            // and the final insert counts.
            metadataListToReverse.Add(metadata);

            MetadataInstanceImportCsv metadataInstanceCSV = new MetadataInstanceImportCsv()
            {
                Metadata = metadata,
                CompositeKey = metadata.CompositeKey
            };
            metadataInstanceCSV.MetadataTypeId = metadataType.Id.Value;
            metadataInstanceCSV.MetadataTypeInternalName = metadataType.InternalName;
            metadataInstanceCSV.DomainId = (long)metadata.GetDomainId();
            metadataInstanceCSV.Ancestry = GetAncestryDefinied(metadataInfos, structure.ParentStructure);

            // The row's instance is queued before climbing, so the in-memory lookups during this
            // and later rows can see it.
            _metadataInstancesImportCsvToSaveorToUpdate.Add(metadataInstanceCSV);

            while (structure.ParentStructure != null)
            {
                // parent metadata type
                MetadataType parentMetadataType = structure.ParentStructure.MetadataStructure.MetadataType;
                // The row has no values for this parent level. The climb stops and only the
                // current instance is counted as inserted.
                if (!metadataInfos.ContainsKey(parentMetadataType.InternalName))
                {
                    // The message says ancestry was created only when the chain has a parent level
                    // and the row carried values for more than its own type.
                    message = _mappingRule.ParentStructure != null && metadataInfos.Count > 1 ? "Creating new metadata instance and its ancestry for row " : "Creating a new metadata with row content";
                    _messageContainer.Add(new MetadataImportMessage(MessageLevelEnum.INFORMATION, message, rawLine, displayedRowId, null));
                    _statisticalImport.AddInsert();
                    _statisticalImport.AddSuccessMetadataInstance.Add(metadata);
                    return;
                }
                var parentDomainId = metadataInfos[parentMetadataType.InternalName].FieldValueCollection.GetList().SingleOrDefault(f => f.Field.IsDomainIdField);
                var parentCompositeKey = metadataInfos[parentMetadataType.InternalName].CompositeKey;

                // Looks for the parent the same way as FindPotentialExistingParents does, but at
                // the level currently reached in the climb.
                var existingMetadataDatabase = _importFileProcessing.GetExistingMetadata(parentCompositeKey, parentDomainId, parentMetadataType, structure.ParentStructure, ref _metadataInstanceFoundByCompositeKey);
                var existingMetadataImportCsvInMemory = _metadataInstancesImportCsvToSaveorToUpdate.Where(m => m.Metadata.Id == null && m.CompositeKey == parentCompositeKey && m.DomainId == parentDomainId.GetValueAs<long>(true) && m.MetadataTypeId == parentMetadataType.Id).ToList();
                //We need to check the existing item in case of multi creation
                var allExistingMetadatas = existingMetadataDatabase.Union(existingMetadataImportCsvInMemory).ToList();

                var potentialExistingParentMetadataInstance = allExistingMetadatas.Where(m => _importFileProcessing.CheckAncestry(metadataInfos, m, structure.ParentStructure, _metadataInstancesImportCsvToSaveorToUpdate, _associationInstances.ToList(), _metadataInstanceFoundByCompositeKey)).Select(m => m.Metadata).ToList();

                // Several possible parents: everything created in this call is removed from the
                // queues and the row ends with a multiple-ancestry warning.
                if (potentialExistingParentMetadataInstance.Count > 1)
                {
                    RevertAddedMetadataAndAssociation(metadataListToReverse, associationList);

                    message = "Multiple ancestry found during create ancestry at metadataType with ID : " + parentMetadataType.Id + ". This line will be ignored";
                    Logger.Info(message);
                    _importFileProcessing.LogMultipleAncestryFound(displayedRowId, rawLine, potentialExistingParentMetadataInstance, _messageContainer);
                    _statisticalImport.AddWarning();
                    _statisticalImport.WarningMetadata.Add(new ScheduleExecutionResultsManagementService.ScheduleExecutionResultBase(displayedRowId.ToString(), _scheduleMessageMultiAncestryFound.Id.Value));
                    return;
                }

                MetadataInstance parent = potentialExistingParentMetadataInstance.SingleOrDefault();
                //Association creattion
                var associationDefinition = _importFileProcessing.GetParentChildAssociationDefinitionBetween(parentMetadataType, metadata.MetadataType);

                //If parent already exists
                if (parent != null)
                {
                    // A link is created only when CheckParentChildRelation does not accept the
                    // existing parent for this instance. An existing relation is not duplicated.
                    if (!_importFileProcessing.CheckParentChildRelation(metadata, _associationInstances.ToList(), new List<MetadataInstance> { parent }))
                    {
                        //create association
                        var association = _associationInstanceManagementService.CreateNewAssociation(metadata, parent, associationDefinition, parentLinkTerminationChild.Id, actingUser.Id);
                        _associationInstances.Add(association);
                        _statisticalImport.AddSuccessAssociationInstance.Add(association);
                    }
                    //log multi insert
                    message = "Ancestry found : creating new metadata instance and its ancestry for row ";
                    _messageContainer.Add(new MetadataImportMessage(MessageLevelEnum.INFORMATION,
                        message, rawLine, displayedRowId, null));
                    // All instances created in this call are counted as inserted here, since the
                    // climb ends at the first existing parent.
                    foreach (MetadataInstance metadataToReverse in metadataListToReverse)
                    {
                        _statisticalImport.AddInsert();
                        _statisticalImport.AddSuccessMetadataInstance.Add(metadataToReverse);
                    }
                    return;
                }

                //creation of the new parent metadata 
                domainId = (long)parentDomainId.GetValueAs<long>(true);

                // Rights are checked on the parent level's values as loaded. Unlike the row's own
                // instance, no automatic fields are added and no non-editable values are removed
                // for parents.
                if (!CheckEditionRightsOnFields(domainId, rawLine, displayedRowId, metadataInfos[parentMetadataType.InternalName].FieldValueCollection, parentMetadataType))
                {
                    RevertAddedMetadataAndAssociation(metadataListToReverse, associationList);
                    return;
                }

                // parent values
                var parentFieldValueCollection = metadataInfos[parentMetadataType.InternalName].FieldValueCollection;


                MetadataInstance parentMetadataInstance = new MetadataInstance(_translationContext, _fieldService, _metadataTypeService, _stateService, _domainService);
                parentMetadataInstance.MetadataTypeId = parentMetadataType.Id;
                parentMetadataInstance.FieldValues.MergeFromCollection(parentFieldValueCollection);
                parentMetadataInstance.CompositeKey = parentCompositeKey;
                parentMetadataInstance.EventTriggerId = _creationFromCsvEventTrigger.Id;
                parentMetadataInstance.CreationUserId = actingUser.Id;
                metadataListToReverse.Add(parentMetadataInstance);
                //Create metadataImportCsv

                var metadataImportCsv = new MetadataInstanceImportCsv()
                {
                    Metadata = parentMetadataInstance,
                    CompositeKey = parentMetadataInstance.CompositeKey
                };
                metadataImportCsv.MetadataTypeId = parentMetadataType.Id.Value;
                metadataImportCsv.MetadataTypeInternalName = parentMetadataType.InternalName;
                metadataImportCsv.DomainId = (long)parentMetadataInstance.GetDomainId();
                // The parent's ancestry record starts at the grandparent level, one level above
                // the parent.
                metadataImportCsv.Ancestry = GetAncestryDefinied(metadataInfos, structure.ParentStructure.ParentStructure);

                _metadataInstancesImportCsvToSaveorToUpdate.Add(metadataImportCsv);

                //Association creattion

                if (!CheckAssociationMandatoryFields(metadataInfos[metadata.MetadataType.InternalName].AssociationInstanceAncestryInfos?.FieldValueCollection, associationDefinition, rawLine, displayedRowId))
                {
                    RevertAddedMetadataAndAssociation(metadataListToReverse, associationList);
                    return;
                }
                //create association
                var associationinstanceAncestry = _associationInstanceManagementService.CreateNewAssociation(metadata, parentMetadataInstance, associationDefinition, parentLinkTerminationChild.Id, actingUser.Id);
                //add association fields values
                if (metadataInfos[metadata.MetadataType.InternalName].AssociationInstanceAncestryInfos != null)
                {
                    associationinstanceAncestry.FieldValues.MergeFromCollection(metadataInfos[metadata.MetadataType.InternalName].AssociationInstanceAncestryInfos.FieldValueCollection);
                }
                _associationInstances.Add(associationinstanceAncestry);
                associationList.Add(associationinstanceAncestry);

                _statisticalImport.AddSuccessAssociationInstance.Add(associationinstanceAncestry);
                // Moving up makes the new parent the child for the next level, so the next link
                // connects it to its own parent.
                structure = structure.ParentStructure;
                metadata = parentMetadataInstance;
            }

            // The loop ended because the chain has no more parent levels, so every level was
            // created.
            message = _mappingRule.ParentStructure != null ? "Creating new metadata instance and its ancestry for row " : "Creating a new metadata with row content";
            _messageContainer.Add(new MetadataImportMessage(MessageLevelEnum.INFORMATION, message, rawLine, displayedRowId, null));

            foreach (MetadataInstance metadataToReverse in metadataListToReverse)
            {
                _statisticalImport.AddInsert();
                _statisticalImport.AddSuccessMetadataInstance.Add(metadataToReverse);
            }
            return;
        }

        private void RevertAddedMetadataAndAssociation(List<MetadataInstance> metadataToRemove, List<AssociationInstance> associationToRemove)
        {
            // Removes every queue entry whose instance is one of the listed objects, compared by
            // reference, with a matching type id. Listed associations are removed from the shared
            // association list.
            metadataToRemove.ForEach(m => _metadataInstancesImportCsvToSaveorToUpdate.Where(x => x.Metadata == m && x.MetadataTypeId == m.MetadataTypeId).ToList().ForEach(x => _metadataInstancesImportCsvToSaveorToUpdate.Remove(x)));
            associationToRemove.ForEach(m => _associationInstances.Remove(m));
        }

        /// <summary>
        /// Loads one level's values, runs its checks, and adds its infos under the type's internal
        /// name, then recurses into the parent rule. It returns true when the chain ends or a level
        /// has no values, and that level and everything above it are simply left out. It returns
        /// false when any check fails, after that check recorded its message.
        /// </summary>
        private bool LoadFieldValueCollections(MetadataMappingRule mappingRule,
            Dictionary<string, MetadataInstanceInfos> metadataInfos, IUserExtendedInfos actingUser, List<RoleAndDomain> rights,
            ILanguage targetLanguage, IDomain defaultDomain, MetadataType importedMetadataType, DataRow row, string rowLine, int displayedRowId, bool createParentOption, 
            long? scheduleExecutionId = null, bool toTranslate = false)
        {
            if (mappingRule != null)
            {
                var metadataType = mappingRule.MetadataStructure.MetadataType;
                // Decides together with the create-parent option whether the mandatory-field check
                // applies to this level.
                bool isImportedMetadataType = importedMetadataType.InternalName == metadataType.InternalName;
                FieldValueCollection fieldValueCollection = new FieldValueCollection(_fieldService, metadataType);

                Logger.Trace("Loading fields value for metadata of type " + metadataType.InternalName);
                fieldValueCollection = LoadFieldValues(fieldValueCollection, targetLanguage, metadataType, defaultDomain, actingUser, rights, mappingRule, row, rowLine, displayedRowId, scheduleExecutionId);
                // A level without values is not an error: the row just carries no data for that
                // ancestor. Any levels already added remain.
                if (fieldValueCollection == null)
                {
                    Logger.Info("The ascendance of the metadata is stopped from the type " + metadataType.GetLabel(targetLanguage) + " because none of its fields are filled in.");
                    return true;
                }

                // Composite-key fields that are unmapped and optional get empty values before the
                // access check and the temporary metadata are built.
                AddEmptyFieldValueToFieldValueCollection(mappingRule, metadataType, fieldValueCollection);
                var domainId = Convert.ToInt64(_importFileProcessing.GetDomainFieldValue(fieldValueCollection, rowLine, displayedRowId, _messageContainer, _statisticalImport, _scheduleMessageRightMetadata.Id.GetValueOrThrow()).Value);

                // Stops the row when the user may not access the composite-key fields of this type
                // in the row's domain.
                if (!_importFileProcessing.CheckCompositeKeyFieldAccess(_userMetadataTypeRights, domainId, rowLine, displayedRowId, fieldValueCollection, metadataType, _messageContainer, _statisticalImport, _scheduleMessageRightMetadata.Id.GetValueOrThrow()))
                {
                    return false;
                }

                // In translation the imported level skips the mandatory-field check, because
                // instances are only updated and never created.
                if (!toTranslate && !CheckMandatoryFields(mappingRule, rowLine, displayedRowId, createParentOption, isImportedMetadataType, fieldValueCollection, metadataType))
                {
                    return false;
                }

                MetadataInstanceInfos metadataInfo;

                if (!_importFileProcessing.TryToCreateTemporaryMetadata(fieldValueCollection, metadataType, out metadataInfo))
                {
                    return false;
                }

                // When the level's rule carries an association mapping, the link's values are
                // loaded and checked before this level's infos are stored.
                if (mappingRule.AssociationAncestryMappingRule != null && !LoadFieldValueCollectionsFromAssociation(ref metadataInfo, mappingRule.AssociationAncestryMappingRule, targetLanguage, mappingRule.AssociationAncestryMappingRule.AssociationDefinition, actingUser, row, rowLine, displayedRowId, scheduleExecutionId))
                {
                    return false;
                }

                // Dictionary.Add throws ArgumentException if the same type appears twice in the
                // chain.
                metadataInfos.Add(metadataType.InternalName, metadataInfo);

                return LoadFieldValueCollections(mappingRule.ParentStructure, metadataInfos, actingUser, rights, targetLanguage, defaultDomain, importedMetadataType, row, rowLine,displayedRowId, createParentOption, scheduleExecutionId);
            }
            return true;
        }

        /// <summary>
        /// Loads the values mapped for the association between this level and its parent, checks
        /// the definition's mandatory fields, and attaches both to the level's infos. A null result
        /// from the loader counts as a warning and stops the row.
        /// </summary>
        private bool LoadFieldValueCollectionsFromAssociation(ref MetadataInstanceInfos metadata, AssociationDefinitionMappingRule associationDefinitionMappingRule,
            ILanguage targetLanguage, AssociationDefinition associationDefinition, IUserExtendedInfos actingUser, DataRow row, string rawLine, int displayedRowId, long? scheduleExecutionId = null)
        {
            var associationFieldValues = _associationFileProcessing.LoadAssociatioFieldValuesForAncestry(_dataTable, associationDefinitionMappingRule, targetLanguage, associationDefinition, actingUser, row, rawLine, displayedRowId, scheduleExecutionId);
            if (associationFieldValues == null)
            {
                var errorMessage = $"An error occurred when loading the field values on line {displayedRowId} : {rawLine}";
                _messageContainer.Add(new AssociationImportMessage(MessageLevelEnum.WARNING, errorMessage, rawLine, displayedRowId, null));
                _statisticalImport.AddWarning();
                _statisticalImport.WarningMetadata.Add(new ScheduleExecutionResultsManagementService.ScheduleExecutionResultBase(displayedRowId.ToString(), _scheduleMessageErrorLoadingFieldValue.Id.Value));
                return false;
            }

            if(!CheckAssociationMandatoryFields(associationFieldValues, associationDefinition, rawLine, displayedRowId))
            {
                return false;
            }

            metadata.AssociationInstanceAncestryInfos = new AssociationInstanceInfos
            {
                AssociationDefinitionId = associationDefinition.Id.Value,
                FieldValueCollection = associationFieldValues
            };

            return true;
        }

        /// <summary>
        /// Compares the definition's mandatory fields with the filled ones, where a field counts as
        /// filled only with a non-empty value. For example, mandatory fields A and B with only A
        /// filled on row 5 give a warning entry named "5 - B(label)". A null collection means
        /// nothing is filled.
        /// </summary>
        private bool CheckAssociationMandatoryFields(FieldValueCollection fieldValueCollection, AssociationDefinition associationDefinition, string rawLine, int displayedRowId)
        {
            var mandatoryFields = LoadMandatoryFieldForAssociationDefinition(associationDefinition);

            var filledFieldIds = fieldValueCollection == null ? new List<long?>() : fieldValueCollection.GetList().Where(fv => !string.IsNullOrEmpty(fv.Value)).Select(fv => fv.FieldId).ToList();
            var missingFieldsMandatory = mandatoryFields.Where(f => !filledFieldIds.Contains(f.Id)).ToList();
            if (missingFieldsMandatory.Any())
            {
                var mandatoryFieldNames = string.Join(",", missingFieldsMandatory.Select(f => f.InternalName));
                // The message names the metadata types of the first and last element definitions
                // of the association.
                var firstMetadataTypeName = associationDefinition.ElementDefinitions.Select(ed => ed.MetadataType.InternalName).First();
                var secondMetadataTypeName = associationDefinition.ElementDefinitions.Select(ed => ed.MetadataType.InternalName).Last();
                var errorMessage = $"The mandatory field(s) {mandatoryFieldNames} of the imported association between {firstMetadataTypeName} and {secondMetadataTypeName} is/are not filled";
                var message = new AssociationImportMessage(MessageLevelEnum.WARNING, errorMessage,
                    rawLine, displayedRowId, null);
                var rowName = $"{displayedRowId.ToString()} - {mandatoryFieldNames}({associationDefinition.GetLabel()})";
                Logger.Warn(message);
                _messageContainer.Add(message);
                _statisticalImport.AddWarning();
                _statisticalImport.WarningMetadata.Add(new ScheduleExecutionResultsManagementService.ScheduleExecutionResultBase(rowName, _scheduleMessageMissingMandatoryField.Id.Value));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Mandatory fields are queried once per association definition id for each LoadLines call,
        /// since Prepare recreates the cache.
        /// </summary>
        private List<Field> LoadMandatoryFieldForAssociationDefinition(AssociationDefinition associationDefinition)
        {
            if (_mandatoryFieldsForAssociationDefinition.ContainsKey(associationDefinition.Id.Value))
            {
                return _mandatoryFieldsForAssociationDefinition[associationDefinition.Id.Value];
            }

            var mandatoryFields =  _fieldService.GetByFilter(new FieldCriteria() { FieldAssociable = associationDefinition, IsMandatory = true },false).ToList();
            _mandatoryFieldsForAssociationDefinition.Add(associationDefinition.Id.Value, mandatoryFields);
            return mandatoryFields;
        }

        /// <summary>
        /// Checks every mandatory field of the level's structure for a non-empty value. Parent
        /// levels are created only when the option is set, so without the option only the imported
        /// type's level is held to this rule.
        /// </summary>
        private bool CheckMandatoryFields(MetadataMappingRule mappingRule, string rowLine, int displayedRowId, bool createParentOption, bool isImportedMetadataType, FieldValueCollection fieldValueCollection, MetadataType metadataType)
        {
            if (createParentOption || isImportedMetadataType)
            {
                var filledFieldIds = fieldValueCollection.GetList().Where(fv => !string.IsNullOrEmpty(fv.Value)).Select(fv => fv.FieldId).ToList();

                var missingFieldsMandatory = mappingRule.MetadataStructure.AllFields().Where(f => f.IsMandatory && !filledFieldIds.Contains(f.Id)).ToList();

                if (missingFieldsMandatory.Any())
                {
                    var mandatoryFieldNames = string.Join(",", missingFieldsMandatory.Select(f => f.InternalName));
                    var errorMessage = $"The mandatory field(s) {mandatoryFieldNames} of metadata type {metadataType.InternalName} is/are not filled";
                    var message = new MetadataImportMessage(MessageLevelEnum.WARNING, errorMessage, rowLine, displayedRowId, null);
                    var rowName = $"{displayedRowId.ToString()} - {mandatoryFieldNames}({metadataType.GetLabel()})";
                    Logger.Warn(message);
                    _messageContainer.Add(message);
                    _statisticalImport.AddWarning();
                    _statisticalImport.WarningMetadata.Add(new ScheduleExecutionResultsManagementService.ScheduleExecutionResultBase(rowName, _scheduleMessageMissingMandatoryField.Id.Value));
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Adds an empty value for each composite-key field of the structure that is neither mapped
        /// to a column nor mandatory. Every such field then has a value before the composite key is
        /// built. Mandatory unmapped fields are left for CheckMandatoryFields to report.
        /// </summary>
        private void AddEmptyFieldValueToFieldValueCollection(MetadataMappingRule mappingRule, MetadataType metadataType, FieldValueCollection fieldValueCollection)
        {
            var metadataFieldsIsCompositeKeyInfos = mappingRule.MetadataStructure.AllFields().Where(f => f.IsPartOfCompositeKey).ToList();
            var metadataFieldsInDataTable = mappingRule.Fields.Select(fm => fm.Field).ToList();
            //List of field part of the composite key that are not mandatory and not present in the mapping
            foreach (var field in metadataFieldsIsCompositeKeyInfos)
            {
                if (!metadataFieldsInDataTable.Contains(field) && !field.IsMandatory)
                {
                    var fieldValue = _fieldValueFactory.Create(metadataType, field, string.Empty);
                    fieldValueCollection.AddOrUpdate(fieldValue);
                }
            }
        }

        /// <summary>
        /// Reads every mapped column of one level into the collection. It returns null when no
        /// domain can be resolved, when any field fails to load, or when nothing was read, and
        /// callers treat null as "no data for this level". The domain field value is added when no
        /// column supplied it.
        /// </summary>
        private FieldValueCollection LoadFieldValues(FieldValueCollection fieldValueCollection, ILanguage targetLanguage, MetadataType metadataType, IDomain defaultDomain, IUserInfos actingUser, List<RoleAndDomain> rights, MetadataMappingRule metadataMappingRule, DataRow row, string rawLine, int displayedRowId, long? scheduleExecutionId = null)
        {
            _fieldValueFactory.SetContext(targetLanguage, actingUser);
            _importFileProcessing.SetFieldValueFactoryLanguage(targetLanguage);
            object locker = new object();
            bool isKo = false;

            // The domain comes from the row's columns, with the default domain passed in. Without
            // one, the whole level counts as empty.
            var domainId = _importFileProcessing.RetrieveDomainIdFromMetadataMapping(row, rawLine, displayedRowId, defaultDomain, metadataMappingRule);
            if (!domainId.HasValue)
            {
                return null;
            }

            foreach (FieldColumnMappingRule fieldColumnMappingRule in metadataMappingRule.Fields)
            {
                Logger.Trace($"Loading fields value for field name {fieldColumnMappingRule.Field.InternalName} and field id : {fieldColumnMappingRule.Field.Id}");
                DataColumn column = _dataTable.Columns[fieldColumnMappingRule.ColumnIndex];
                // A column tagged with a language id is read in that language. Otherwise the
                // target language is looked up by id, which throws when the target language has no
                // id.
                Language language = fieldColumnMappingRule.LanguageId != 0 ? _languageService.GetById(fieldColumnMappingRule.LanguageId) : _languageService.GetById(targetLanguage.Id.GetValueOrThrow("target language Id was null in LoadFieldValues"));

                fieldValueCollection = _importFileProcessing.ReadAndLoadFieldValue(fieldValueCollection, fieldColumnMappingRule.Field, column, row, rawLine, displayedRowId, domainId, rights, metadataType, null, language ?? targetLanguage, scheduleExecutionId);
                if (fieldValueCollection == null)
                {
                    lock (locker)
                    {
                        isKo = true;
                    }
                    Logger.Trace("An error occurred during loading field value collection");
                }
            }
            // A single failed field empties the whole level. So does a level whose columns loaded
            // no values (CountAll zero).
            if (isKo || fieldValueCollection.CountAll == 0)
            {
                return null;
            }
            // The type's domain field must exist; GetValueOrThrow throws with the given message
            // otherwise.
            var domainFieldId = _fieldService.GetDomainField(metadataType, false).Id.GetValueOrThrow("Metadata type does not have domain field");

            //domain is not in the loaded columns: need to add it now.
            if (fieldValueCollection.GetList().All(f => f.FieldId != domainFieldId))
            {
                // A separate factory with the same language and user builds the domain value from
                // the resolved domain id. It is tagged with the schedule execution id.
                var factory = new FieldValueFactory(_fieldService);
                factory.SetContext(targetLanguage, actingUser);
                var domainField = _fieldService.GetDomainField(metadataType, false);
                var domainFieldValue = factory.Create(metadataType, domainField, domainId);
                domainFieldValue.ScheduleExecutionId = scheduleExecutionId;
                fieldValueCollection.AddOrUpdate(domainFieldValue, actingUser?.Id);
            }

            return fieldValueCollection;
        }


        /// <summary>
        /// Must be called before LoadLines, which hands the container to the helpers, and before
        /// IsValidFile.
        /// </summary>
        public void SetMessageContainer(IMessageList messageContainer)
        {
            _messageContainer = messageContainer;
        }


        /// <summary>
        /// Takes every field in the collection except the domain-id field and subtracts the fields
        /// the rights entry allows writing. Anything left is an error. For example, filled fields
        /// Name and Code with only Name writable report Code. Except also removes duplicates from
        /// the remaining set.
        /// </summary>
        private bool CheckUserEditionRightsOnFilledFields(string rowLine, int displayedRowId, FieldValueCollection fieldValueCollection, MetadataType metadataType, IMessageList messageContainer, StatisticalImportResult statisticalImportResult, long scheduleMessageRightMetadata, ImportMetadataTypeRights userRightForMetadataDomain, long domainId)
        {
            var withoutRightWrite = fieldValueCollection
                .GetList()
                .Select(fv => fv.Field)
                .Where(f => !f.IsDomainIdField)
                .Except(userRightForMetadataDomain.WritableFields).ToList();

            if (withoutRightWrite.Any())
            {
                var fieldNames = string.Join(",", withoutRightWrite.Select(f => f.InternalName));
                var errorMessage = $"User Doesn't have edition right on field(s) {fieldNames} for metadata type : {metadataType.InternalName} in the domain : {domainId}";
                messageContainer.Add(new MetadataImportMessage(MessageLevelEnum.ERROR, errorMessage, rowLine, displayedRowId, null));
                statisticalImportResult.AddError();
                statisticalImportResult.ErrorMetadataInstance.Add(new ScheduleExecutionResultsManagementService.ScheduleExecutionResultBase($"{fieldNames};{metadataType.InternalName};{displayedRowId}", scheduleMessageRightMetadata));
                Logger.Trace(errorMessage);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Finds the first rights entry loaded for this metadata type and domain, then checks every
        /// filled field against it. Errors go to the shared container and statistics under the
        /// no-field-right message.
        /// </summary>
        public bool CheckEditionRightsOnFields(long domainId, string rowLine, int displayedRowId, FieldValueCollection fieldValueCollection, MetadataType metadataType)
        {
            var userRightForMetadataDomain = _userMetadataTypeRights.FirstOrDefault(ur => ur.MetadataTypeId == metadataType.Id && ur.DomainId == domainId);
            if (!CheckUserEditionRightsOnFilledFields(rowLine, displayedRowId, fieldValueCollection, metadataType, _messageContainer, _statisticalImport, _scheduleMessageRightField.Id.GetValueOrThrow(), userRightForMetadataDomain, domainId))
            {
                return false;
            }
            return true;
        }
    }
}
