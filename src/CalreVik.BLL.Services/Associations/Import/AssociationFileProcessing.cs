/*
 * Imports association instances from a flat file, one association per row, between metadata that
 * already exist. ReadFile stores the parsed DataTable on the instance, and SetMessageContainer
 * must supply the message list before LoadLines runs. LoadLines builds one mapping rule per
 * element (with optional ancestor levels) and one for the association's own fields, loads the
 * user's rights, then resolves each row to one existing metadata per element and either creates or
 * updates an instance. Matches, counters and pending instances accumulate in instance fields
 * across rows, and nothing is persisted until SaveChanges.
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
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Core.Services.Abstractions.Workflows;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Core.Services.Scheduler;
using CalreVik.BLL.Services.Associations.InstanceSearch;
using CalreVik.BLL.Services.ImportExportCommon;
using CalreVik.BLL.Services.ImportExportCommon.Mapping;
using CalreVik.BLL.Services.ImportExportCommon.Mapping.AssociationMapping;
using CalreVik.BLL.Services.ImportExportCommon.Mapping.GenericMapping;
using CalreVik.BLL.Services.Meta.CompositeKey;
using CalreVik.BLL.Services.Meta.Import;
using CalreVik.BLL.Services.Meta.Structure;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.Framework.ExecutionMessages;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.FileSystem.FileImport.FlatFile;
using CalreVik.Framework.FileSystem.FileImport.Message;
using CalreVik.Framework.Helpers;
using ScheduleExecutionResultBase = CalreVik.BLL.Services.Scheduling.Management.ScheduleExecutionResultsManagementService.ScheduleExecutionResultBase;

namespace CalreVik.BLL.Services.Associations.Import
{
    /// <summary>
    /// Turns the rows of an association file into association instances between existing
    /// metadata. Each element of the definition is read from the columns
    /// "Type-&gt;Termination-&gt;Field" (auto mapping) or from the manual mapping "fieldId-elementId";
    /// association fields from "Association-&gt;Field" or "fieldId". One instance serves one import.
    /// </summary>
    public class AssociationFileProcessing : IAssociationFileProcessing
    {
        /// <summary>
        /// Shared by all instances; AddRowMessage logs every row message at warning level, whatever
        /// the message level.
        /// </summary>
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

        private readonly IFileToDataTableReaderService _fileReaderService;
        private readonly IImportFileProcessing _importFileProcessing;
        private readonly IImportMappingHelper _importMappingHelper;
        private readonly IMetadataStructureWithRightsService _structureService;
        private readonly IMetadataTypeService _metadataTypeService;
        private readonly ILanguageService _languageService;
        private readonly IFieldService _fieldService;
        private readonly IDataTypeService _dataTypeService;
        private readonly ITranslationContext _translationContext;
        private readonly IAssociationDefinitionService _associationDefinitionService;
        private readonly IAssociationElementDefinitionService _associationElementDefinitionService;
        private readonly IStateService _stateService;
        private readonly IMetadataInstanceService _metadataInstanceService;
        private readonly IAssociationInstanceSearchService _associationInstanceSearchService;
        private readonly AssociationInstanceManagement.IAssociationInstanceManagementService _associationInstanceManagementService;
        private readonly IScheduleExecutionResultMessageService _scheduleExecutionResultMessageService;
        private readonly ICompositeKeyComputationService _compositeKeyComputationService;

        /// <summary>
        /// Counters and result lists returned by LoadLines; never reset, so they accumulate for the
        /// lifetime of the instance.
        /// </summary>
        private readonly StatisticalImportResult _statisticalImport = new();
        private readonly AssociationImportColumnNameHelper _columnNameHelper = new();
        /// <summary>
        /// Supplied by SetMessageContainer; every phase adds to it, and IsValidFile judges validity
        /// from it, so errors added before LoadLines also block the rows.
        /// </summary>
        private IMessageList _messageContainer;
        /// <summary>
        /// Set by ReadFile; mapping rules store column indexes into this table, and LoadLines
        /// refuses to run while it is null.
        /// </summary>
        private DataTable _dataTable;
        /// <summary>
        /// Filled in LoadLines for every metadata type on any level of any element, then checked
        /// per row in FindElementMetadata.
        /// </summary>
        private List<ImportMetadataTypeRights> _userMetadataTypeRights = new();
        /// <summary>
        /// Cache of composite-key lookups, passed by ref to GetExistingMetadata and also handed to
        /// CheckAncestry, so lookups from earlier rows are reused.
        /// </summary>
        private Dictionary<string, List<MetadataInstanceImportCsv>> _metadataFoundByCompositeKey = new();
        /// <summary>
        /// Instances created or changed by this import; used for duplicate detection across rows,
        /// passed to ancestry checks and saved by SaveChanges.
        /// </summary>
        private readonly List<AssociationInstance> _associationInstances = new();

        public AssociationFileProcessing(IFileToDataTableReaderService fileReaderService, IImportFileProcessing importFileProcessing,
            IImportMappingHelper importMappingHelper, IMetadataStructureWithRightsService structureService, IMetadataTypeService metadataTypeService,
            ILanguageService languageService, IFieldService fieldService, IDataTypeService dataTypeService, ITranslationContext translationContext,
            IAssociationDefinitionService associationDefinitionService, IAssociationElementDefinitionService associationElementDefinitionService,
            IStateService stateService, IMetadataInstanceService metadataInstanceService, IAssociationInstanceSearchService associationInstanceSearchService,
            AssociationInstanceManagement.IAssociationInstanceManagementService associationInstanceManagementService,
            IScheduleExecutionResultMessageService scheduleExecutionResultMessageService, ICompositeKeyComputationService compositeKeyComputationService)
        {
            _fileReaderService = fileReaderService;
            _importFileProcessing = importFileProcessing;
            _importMappingHelper = importMappingHelper;
            _structureService = structureService;
            _metadataTypeService = metadataTypeService;
            _languageService = languageService;
            _fieldService = fieldService;
            _dataTypeService = dataTypeService;
            _translationContext = translationContext;
            _associationDefinitionService = associationDefinitionService;
            _associationElementDefinitionService = associationElementDefinitionService;
            _stateService = stateService;
            _metadataInstanceService = metadataInstanceService;
            _associationInstanceSearchService = associationInstanceSearchService;
            _associationInstanceManagementService = associationInstanceManagementService;
            _scheduleExecutionResultMessageService = scheduleExecutionResultMessageService;
            _compositeKeyComputationService = compositeKeyComputationService;
        }

        /// <summary>
        /// True while the container holds no error, counting errors from any earlier step that used
        /// the same container.
        /// </summary>
        public bool IsValidFile() => !_messageContainer.ContainsErrors();

        public DataTable ReadFile(Stream stream, Encoding encoding, FileParsingSettings fileParsingSettings)
        {
            // Cleared first so that, if the reader throws, the table stays null and LoadLines
            // refuses to run instead of reusing the previous file.
            _dataTable = null;
            _dataTable = _fileReaderService.ReadStreamToDataTable(stream, fileParsingSettings, encoding);
            return _dataTable;
        }

        /// <summary>
        /// Must be called before LoadLines and IsValidFile, which both read the container without
        /// setting it.
        /// </summary>
        public void SetMessageContainer(IMessageList messageContainer) => _messageContainer = messageContainer;

        /// <summary>
        /// Maps columns, validates the mapping, then loads each row; returns the shared statistics,
        /// with a mapping error and no row processed when any error is present.
        /// </summary>
        public StatisticalImportResult LoadLines(ILanguage targetLanguage, AssociationDefinition associationDefinition, List<DomainRoleMetadataRights> domainRoleMetadataRights,
            IDomain domain, IUserExtendedInfos actingUser, FileParsingSettings fileParsingSettings, long? ScheduleExecutionId = null)
        {
            if (_dataTable == null)
            {
                throw new InvalidOperationException("ReadFile must be called before LoadLines");
            }
            // Context and shared message/statistics targets are set before any helper reads or
            // reports, since the mapping helpers below add messages too.
            _importFileProcessing.SetContext(targetLanguage, actingUser);
            _importMappingHelper.SetMessageContainer(_messageContainer);
            _importMappingHelper.SetStatisticalImportResult(_statisticalImport);

            // Kept as a list so index i lines up across elementDefinitions, elementRules and the
            // per-row metadata list.
            var elementDefinitions = associationDefinition.ElementDefinitions.ToList();
            // The index feeds the column prefix of neutral ends; a null rule means no column was
            // mapped for that element's own type.
            var elementRules = elementDefinitions.Select((e, i) => LoadElementMappingRule(fileParsingSettings, e, i)).ToList();
            var associationRule = LoadAssociationMappingRule(fileParsingSettings, associationDefinition);
            // Rights are loaded once for every distinct type on every level, including ancestors
            // reached through ParentStructure.
            var metadataTypes = elementRules.Where(r => r != null).SelectMany(AllLevels).Select(r => r.MetadataStructure.MetadataType).Distinct().ToList();
            _userMetadataTypeRights = _importFileProcessing.LoadingUserRights(domainRoleMetadataRights, metadataTypes);

            // Each unmapped element gets its own error, so all are reported before stopping.
            for (int i = 0; i < elementRules.Count; i++)
            {
                if (elementRules[i] == null)
                {
                    _messageContainer.Add(new FileImportMessage(MessageLevelEnum.Error,
                        $"No column matches the element {elementDefinitions[i].MetadataType.InternalName} ({elementDefinitions[i].AssociationLinkTermination.InternalName}) of the association"));
                }
            }

            if (!IsValidFile())
            {
                // An error stops the import before any row is read, so no line is counted as
                // treated.
                _statisticalImport.AddErrorMapping();
                return _statisticalImport;
            }

            for (int rowIndex = 0; rowIndex < _dataTable.Rows.Count; rowIndex++)
            {
                _statisticalImport.AddTreatLine();
                DataRow row = _dataTable.Rows[rowIndex];
                var displayedRowId = rowIndex + (fileParsingSettings.FirstLineIsHeader ? 2 : 1);
                // The reader keeps the unparsed line in a dedicated column, quoted back in every
                // row message.
                var rawLine = row[FlatFileToDataTableReaderService.RawContentColumnName].ToString();
                LoadLine(targetLanguage, associationDefinition, domain, actingUser, elementDefinitions, elementRules, associationRule, row, rawLine, displayedRowId, ScheduleExecutionId);
            }
            return _statisticalImport;
        }

        private void LoadLine(ILanguage targetLanguage, AssociationDefinition associationDefinition, IDomain domain, IUserExtendedInfos actingUser,
            List<AssociationElementDefinition> elementDefinitions, List<MetadataMappingRule> elementRules, AssociationDefinitionMappingRule associationRule,
            DataRow row, string rawLine, int displayedRowId, long? scheduleExecutionId)
        {
            // Filled in element order so that entry i belongs to elementDefinitions[i].
            var metadataByElement = new List<MetadataInstance>();
            foreach (var rule in elementRules)
            {
                var metadata = FindElementMetadata(rule, targetLanguage, domain, row, rawLine, displayedRowId, scheduleExecutionId);
                if (metadata == null)
                {
                    // FindElementMetadata has already reported why; the whole row is skipped and
                    // no association is touched.
                    return;
                }
                metadataByElement.Add(metadata);
            }

            // A null collection means one mapped association field could not be read.
            var associationFieldValues = LoadAssociatioFieldValuesForAncestry(_dataTable, associationRule, targetLanguage, associationDefinition, actingUser, row, rawLine, displayedRowId, scheduleExecutionId);
            if (associationFieldValues == null)
            {
                AddRowMessage(MessageLevelEnum.WARNING, $"An error occurred when loading the field values on line {displayedRowId} : {rawLine}", rawLine, displayedRowId, "ErrorLoadingFieldValue", false);
                return;
            }

            // Pairs each element definition with the metadata resolved for it, by position.
            var elements = elementDefinitions.Select((e, i) => new AssociationInstanceElement(_associationElementDefinitionService, _metadataInstanceService)
            {
                AssociationElementDefinitionId = e.Id,
                Metadata = metadataByElement[i]
            }).ToList();
            // A line names one association by its composite key, as its save computes it: its elements and its key fields
            // (a data quality readout's date), so that readouts of other dates are other associations.
            var compositeKey = _compositeKeyComputationService.ComputeKey(associationFieldValues, elements, false).HashedKey;
            // When the key cannot be computed the duplicate check is skipped; otherwise the first
            // line with a given key wins and later ones only warn.
            if (compositeKey != null && _associationInstances.Any(a => a.CompositeKey == compositeKey))
            {
                AddRowMessage(MessageLevelEnum.WARNING, "The association was already treated in the same import", rawLine, displayedRowId, "DuplicateLineWarn", false);
                return;
            }

            // The stored-instance search runs only when every element metadata has an Id; an
            // instance found under the key is reused only if it belongs to this definition.
            var associationInstance = compositeKey != null && metadataByElement.All(m => m.Id.HasValue)
                ? _associationInstanceSearchService.GetByCompositeKey(compositeKey).FirstOrDefault(a => a.AssociationDefinitionId == associationDefinition.Id)
                : null;
            if (associationInstance == null)
            {
                // The computed key is stored on the new instance so later rows with the same key
                // are caught by the duplicate check above.
                associationInstance = new AssociationInstance(_translationContext, _associationDefinitionService, _fieldService, _stateService) { AssociationDefinitionId = associationDefinition.Id, CompositeKey = compositeKey };
                associationInstance.InstanceElements.AddRange(elements);
                associationInstance.FieldValues.MergeFromCollection(associationFieldValues);
                _statisticalImport.AddInsert();
                _statisticalImport.AddSuccessAssociationInstance.Add(associationInstance);
                _messageContainer.Add(new AssociationImportMessage(MessageLevelEnum.INFORMATION, "A new association will be created with row content", rawLine, displayedRowId, associationInstance));
            }
            else
            {
                // Row values are merged into the stored values; the collection's status then tells
                // whether anything differs.
                associationInstance.FieldValues.MergeFromCollection(associationFieldValues);
                if (associationInstance.FieldValues.GetStatus() == FieldValueUpdateStatus.NoChangeDetected)
                {
                    _statisticalImport.AddNoChange();
                    _statisticalImport.NotChangeAssociation.Add(associationInstance);
                    // Unchanged instances leave here, before being added to _associationInstances,
                    // so SaveChanges does not write them.
                    return;
                }
                _statisticalImport.AddUpdate();
                _statisticalImport.UpdateSuccessAssociationInstance.Add(associationInstance);
                _messageContainer.Add(new AssociationImportMessage(MessageLevelEnum.INFORMATION, "The existing association will be updated with row content", rawLine, displayedRowId, associationInstance));
            }
            // Only new or changed instances reach this list and therefore the save.
            _associationInstances.Add(associationInstance);
        }

        /// <summary>
        /// The single existing metadata that the element's columns name (its ancestors checked
        /// through the parent levels), or null with a row message.
        /// </summary>
        private MetadataInstance FindElementMetadata(MetadataMappingRule rule, ILanguage targetLanguage, IDomain domain, DataRow row, string rawLine, int displayedRowId, long? scheduleExecutionId)
        {
            // Temporary metadata per level, keyed by type internal name; CheckAncestry compares
            // candidates against these.
            var metadataInfos = new Dictionary<string, MetadataInstanceInfos>();
            // Walks from the element's own level up through its ancestor levels.
            foreach (var level in AllLevels(rule))
            {
                var metadataType = level.MetadataStructure.MetadataType;
                var fieldValues = LoadMetadataFieldValues(level, targetLanguage, domain, row, rawLine, displayedRowId, scheduleExecutionId);
                if (fieldValues == null)
                {
                    // Failure on the element level rejects the row; failure on an ancestor level
                    // just ends the climb, leaving higher ancestors unchecked.
                    if (level == rule)
                    {
                        AddRowMessage(MessageLevelEnum.WARNING, $"An error occurred when loading the values on line {displayedRowId} : {rawLine}", rawLine, displayedRowId, "ErrorLoadingFieldValue", false);
                        return null;
                    }
                    break;
                }
                // The domain is taken from the loaded values, where LoadMetadataFieldValues always
                // puts a domain field.
                var domainId = Convert.ToInt64(_importFileProcessing.GetDomainFieldValue(fieldValues, rawLine, displayedRowId, _messageContainer, _statisticalImport, MessageId("NotRightMetdataType")).Value);
                if (!_importFileProcessing.CheckCompositeKeyFieldAccess(_userMetadataTypeRights, domainId, rawLine, displayedRowId, fieldValues, metadataType, _messageContainer, _statisticalImport, MessageId("NotRightMetdataType"))
                    || !_importFileProcessing.TryToCreateTemporaryMetadata(fieldValues, metadataType, out var infos))
                {
                    // The helpers are given the container and statistics to report the reason
                    // themselves.
                    return null;
                }
                metadataInfos[metadataType.InternalName] = infos;
            }

            var elementType = rule.MetadataStructure.MetadataType;
            var elementInfos = metadataInfos[elementType.InternalName];
            // Exactly one domain field is expected because LoadMetadataFieldValues adds it when no
            // column supplied it.
            var domainFieldValue = elementInfos.FieldValueCollection.GetList().Single(f => f.Field.IsDomainIdField);
            // Candidates share the element's composite key; only those whose ancestors agree with
            // the row's ancestor levels are kept.
            var found = _importFileProcessing.GetExistingMetadata(elementInfos.CompositeKey, domainFieldValue, elementType, rule, ref _metadataFoundByCompositeKey)
                .Where(m => _importFileProcessing.CheckAncestry(metadataInfos, m, rule, new(), _associationInstances, _metadataFoundByCompositeKey))
                .Select(m => m.Metadata).ToList();

            // Only a single match is accepted; several matches warn and none is counted as an
            // error.
            if (found.Count == 1)
            {
                return found[0];
            }
            if (found.Count > 1)
            {
                AddRowMessage(MessageLevelEnum.WARNING, $"Several metadata of type {elementType.InternalName} match the line", rawLine, displayedRowId, "MultiMatchingMetadataFound", false);
            }
            else
            {
                AddRowMessage(MessageLevelEnum.ERROR, $"No metadata of type {elementType.InternalName} matches the line", rawLine, displayedRowId, "MetadataNotFound", true);
            }
            return null;
        }

        /// <summary>
        /// Builds the field values one level names on the row, or null when the domain, a value or
        /// every value is missing.
        /// </summary>
        private FieldValueCollection LoadMetadataFieldValues(MetadataMappingRule rule, ILanguage targetLanguage, IDomain domain, DataRow row, string rawLine, int displayedRowId, long? scheduleExecutionId)
        {
            var metadataType = rule.MetadataStructure.MetadataType;
            // No domain id for the level means the level cannot be placed, so null is returned.
            var domainId = _importFileProcessing.RetrieveDomainIdFromMetadataMapping(row, rawLine, displayedRowId, domain, rule);
            if (!domainId.HasValue)
            {
                return null;
            }
            _importFileProcessing.SetFieldValueFactoryLanguage(targetLanguage);
            FieldValueCollection fieldValues = new FieldValueCollection(_fieldService, metadataType);
            foreach (var mapping in rule.Fields)
            {
                // Each mapped column is read into the collection; the helper returns null when a
                // value fails, which aborts the level.
                fieldValues = _importFileProcessing.ReadAndLoadFieldValue(fieldValues, mapping.Field, _dataTable.Columns[mapping.ColumnIndex], row, rawLine, displayedRowId, domainId, null, metadataType, null, targetLanguage, scheduleExecutionId);
                if (fieldValues == null)
                {
                    return null;
                }
            }
            // A level with no values at all yields null; for an ancestor level this ends the climb
            // in FindElementMetadata.
            if (fieldValues.CountAll == 0)
            {
                return null;
            }
            var domainField = _fieldService.GetDomainField(metadataType);
            // When no column gave the domain, the id resolved above is added as the domain field
            // value.
            if (fieldValues.GetList().All(f => f.FieldId != domainField.Id))
            {
                var factory = new BLL.Core.Factories.Meta.FieldValueFactory(_fieldService);
                factory.SetContext(targetLanguage, null);
                fieldValues.AddOrUpdate(factory.Create(metadataType, domainField, domainId));
            }
            return fieldValues;
        }

        /// <summary>
        /// Public, so it sets the context itself; reads the association's own fields, returning an
        /// empty collection when none are mapped and null as soon as one value fails.
        /// </summary>
        public FieldValueCollection LoadAssociatioFieldValuesForAncestry(DataTable dataTable, AssociationDefinitionMappingRule associationDefinitionMappingRule, ILanguage targetLanguage,
            AssociationDefinition associationDefinition, IUserExtendedInfos actingUser, DataRow row, string rawLine, int displayedRowId, long? scheduleExecutionId = null)
        {
            _importFileProcessing.SetContext(targetLanguage, actingUser);
            FieldValueCollection fieldValues = new FieldValueCollection(_fieldService, associationDefinition);
            foreach (var mapping in associationDefinitionMappingRule.Fields)
            {
                // No domain or metadata type applies here; the association definition is passed
                // instead so values are built against its fields.
                fieldValues = _importFileProcessing.ReadAndLoadFieldValue(fieldValues, mapping.Field, dataTable.Columns[mapping.ColumnIndex], row, rawLine, displayedRowId, null, null, null, associationDefinition, targetLanguage, scheduleExecutionId);
                if (fieldValues == null)
                {
                    return null;
                }
            }
            return fieldValues;
        }

        public void SaveChanges(long? userId)
        {
            // One call persists every collected instance, both new and updated; before this
            // nothing is written.
            _associationInstanceManagementService.SaveList(_associationInstances, userId);
        }

        /// <summary>
        /// The element's own type, then (data quality) the ancestors chosen for it, each level
        /// mapped from its own columns.
        /// </summary>
        private MetadataMappingRule LoadElementMappingRule(FileParsingSettings fileParsingSettings, AssociationElementDefinition element, int elementIndex)
        {
            // Ancestry ids are taken from the settings by element id; the first id is the element
            // level and each following id the parent of the previous one; with no entry the
            // element's own type is the single level.
            var ancestry = fileParsingSettings.AssociationElementAncestries.TryGetValue(element.Id.GetValueOrThrow(), out var ids) ? ids : new List<long> { element.MetadataTypeId.GetValueOrThrow() };
            MetadataMappingRule first = null, last = null;
            foreach (var metadataType in ancestry.Select(id => _metadataTypeService.GetById(id)))
            {
                // The full structure with every field and category is requested, so any field of
                // the type can be mapped.
                var structure = _structureService.GetMetadataStructureForRights(new MetadataStructureParameters(metadataType, true, FieldVisibilityFilter.ShowAll, CategoryVisibilityFilter.ShowAll), new List<long>());
                // Auto mapping matches column names carrying the level prefix; manual mapping uses
                // the settings mapping filtered by element id.
                var rule = fileParsingSettings.AutoMapping
                    ? _importMappingHelper.InitializeMetadataFieldMapping(_dataTable, structure, false, _languageService.GetDefaultLanguage(), ElementPrefix(metadataType, element, elementIndex))
                    : _importMappingHelper.GenerateMetadataFieldMappingForManualMapping(_dataTable, structure, false, fileParsingSettings.Mapping, element.Id);
                if (rule == null)
                {
                    // The first type without a mapped column ends the chain; if it is the
                    // element's own type the result is null and LoadLines reports the element.
                    break;
                }
                // Links levels as a parent chain: for ancestry [A, B, C], A.ParentStructure is B
                // and B.ParentStructure is C, and A is returned.
                if (first == null) first = rule; else last.ParentStructure = rule;
                last = rule;
            }
            return first;
        }

        private AssociationDefinitionMappingRule LoadAssociationMappingRule(FileParsingSettings fileParsingSettings, AssociationDefinition associationDefinition)
        {
            var rule = new AssociationDefinitionMappingRule { AssociationDefinition = associationDefinition };
            // Every field defined on the association definition is a mapping candidate.
            var fields = _fieldService.GetByFilter(new FieldCriteria(associationDefinition)).ToList();
            if (fileParsingSettings.AutoMapping)
            {
                var prefix = _columnNameHelper.GetAssociationPrefix(associationDefinition);
                for (int i = 0; i < _dataTable.Columns.Count; i++)
                {
                    var columnName = _dataTable.Columns[i].ColumnName;
                    // A column maps when it starts with the prefix and the rest equals a field's
                    // internal name; with prefix P, column "P" + "Amount" maps to field Amount.
                    var field = columnName.StartsWith(prefix) ? fields.FirstOrDefault(f => f.InternalName == columnName.Substring(prefix.Length)) : null;
                    if (field != null)
                    {
                        rule.Fields.Add(new FieldColumnMappingRule(field, i));
                    }
                }
            }
            else
            {
                // Values containing '-' are element mappings ("fieldId-elementId"); the rest are
                // association field ids, keyed by column index.
                foreach (var map in fileParsingSettings.Mapping.Where(m => !m.Value.Contains('-')))
                {
                    // The value is parsed as a field id; ids that are not fields of this
                    // definition are ignored.
                    var field = fields.FirstOrDefault(f => f.Id == LongTools.LongParseFast(map.Value));
                    if (field != null)
                    {
                        rule.Fields.Add(new FieldColumnMappingRule(field, map.Key));
                    }
                }
            }
            // Value conversion reads the data type from the mapped field.
            rule.Fields.ForEach(f => f.Field.DataType = _dataTypeService.GetById(f.Field.DataTypeId.GetValueOrThrow(), false, false));
            return rule;
        }

        /// <summary>
        /// The prefix the CSV template writes for a level of an element: a neutral end carries
        /// the element index, since both ends of a neutral link may have the same type.
        /// </summary>
        private static string ElementPrefix(MetadataType metadataType, AssociationElementDefinition element, int elementIndex)
        {
            // With type Asset and end Source the prefix is "Asset->Source->"; a neutral end at
            // index 1 gives "Asset->Neutral_1->".
            var termination = element.AssociationLinkTermination.InternalName;
            return termination == "Neutral" ? $"{metadataType.InternalName}->{termination}_{elementIndex}->" : $"{metadataType.InternalName}->{termination}->";
        }

        /// <summary>
        /// Lazily yields the rule, then its parents in order; a null rule yields nothing.
        /// </summary>
        private static IEnumerable<MetadataMappingRule> AllLevels(MetadataMappingRule rule)
        {
            for (var level = rule; level != null; level = level.ParentStructure)
            {
                yield return level;
            }
        }

        /// <summary>
        /// Logs, adds a row message and records a schedule result keyed by the displayed line and
        /// the named message's id; isError picks the error or warning counters.
        /// </summary>
        private void AddRowMessage(MessageLevelEnum level, string message, string rawLine, int displayedRowId, string scheduleMessageName, bool isError)
        {
            Logger.Warn(message);
            _messageContainer.Add(new AssociationImportMessage(level, message, rawLine, displayedRowId));
            var result = new ScheduleExecutionResultBase(displayedRowId.ToString(), MessageId(scheduleMessageName));
            if (isError)
            {
                _statisticalImport.AddError();
                _statisticalImport.ErrorAssociation.Add(result);
            }
            else
            {
                _statisticalImport.AddWarning();
                _statisticalImport.WarningAssociation.Add(result);
            }
        }

        /// <summary>
        /// Resolves a schedule message by internal name; GetValueOrThrow throws when the found
        /// message has no Id.
        /// </summary>
        private long MessageId(string internalName) => _scheduleExecutionResultMessageService.GetByInternalName(internalName).Id.GetValueOrThrow();
    }
}
