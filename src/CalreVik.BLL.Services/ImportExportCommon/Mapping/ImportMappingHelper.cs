/*
 * Turns the columns of an imported DataTable into mapping rules that pair column indices with
 * metadata fields. Columns are matched either by header name against a metadata structure or
 * through a caller-supplied dictionary of column index to field id. When ancestry is requested,
 * the columns for the mandatory fields of the parent-child association to the next metadata type
 * in an ordered id list go into a separate rule. Each public builder then checks mandatory fields,
 * writing errors into a shared message list and a statistical result, so both should be set
 * through the setters before a builder runs.
 */
using CalreVik.BLL.Core.Criteria.Meta;
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Core.Services.Scheduler;
using CalreVik.BLL.Services.Associations.DefinitionSearch;
using CalreVik.BLL.Services.Associations.Structure;
using CalreVik.BLL.Services.ImportExportCommon.Mapping.GenericMapping;
using CalreVik.BLL.Services.Meta.Structure;
using CalreVik.BLL.Services.Scheduling.Management;
using ScheduleExecutionResultsManagementService = CalreVik.BLL.Services.Scheduling.Management.ScheduleExecutionResultsManagementService;
using CalreVik.Framework.ExecutionMessages;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.FileSystem.FileImport.Message;
using CalreVik.Framework.Helpers;
using NLog;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace CalreVik.BLL.Services.ImportExportCommon.Mapping
{
    /// <summary>
    /// Holds per-import state in its message list and statistical result, so one instance reports
    /// into whichever sinks were last set.
    /// </summary>
    public class ImportMappingHelper : IImportMappingHelper
    {
        private readonly IUITranslationProvider _translationProvider;
        /// <summary>
        /// Receives Info messages for unknown columns and Error messages for unmapped mandatory
        /// fields.
        /// </summary>
        private IMessageList _messageContainer;
        /// <summary>
        /// Starts null and is only assigned by SetStatisticalImportResult; the validation methods
        /// call AddError on it whenever a mandatory field is unmapped.
        /// </summary>
        private StatisticalImportResult _statisticalImportResult;
        private readonly IDataTypeService _dataTypeService;
        private readonly IFieldService _fieldService;
        private readonly ILanguageService _languageService;
        private readonly IAssociationDefinitionService _associationDefinitionService;
        private readonly IAssociationDefinitionSearchService _associationDefinitionSearchService;
        private readonly IAssociationDefinitionStructureService _associationDefinitionStructureService;
        private readonly IAssociationLinkTypeService _associationLinkTypeService;
        private readonly IMetadataTypeService _metadataTypeService;
        private readonly IScheduleExecutionResultMessageService _scheduleExecutionResultMessageService;

        public ImportMappingHelper(
                IUITranslationProvider translationProvider,
                IDataTypeService dataTypeService,
                IFieldService fieldService,
                ILanguageService languageService,
                IAssociationDefinitionService associationDefinitionService,
                IAssociationDefinitionSearchService associationDefinitionSearch,
                IAssociationDefinitionStructureService associationDefinitionStructureService,
                IAssociationLinkTypeService associationLinkTypeService,
                IMetadataTypeService metadataTypeService,
                IScheduleExecutionResultMessageService scheduleExecutionResultMessageService
            )
        {
            _translationProvider = translationProvider;
            _dataTypeService = dataTypeService;
            _fieldService = fieldService;
            _languageService = languageService;
            // Default sink, so messages can be collected even if SetMessageContainer is never
            // called.
            _messageContainer = new MessageList();
            _associationDefinitionService = associationDefinitionService;
            _associationDefinitionSearchService = associationDefinitionSearch;
            _associationDefinitionStructureService = associationDefinitionStructureService;
            _associationLinkTypeService = associationLinkTypeService;
            _metadataTypeService = metadataTypeService;
            _scheduleExecutionResultMessageService = scheduleExecutionResultMessageService;
        }

        /// <summary>
        /// Auto-mapping: each column header, minus the optional prefix and an optional
        /// "-&gt;Translation" suffix, is looked up by name in the structure. Returns null when no
        /// column maps to anything but the DomainId field. Otherwise it returns the field rules,
        /// plus the ancestry association rule when ancestry is on and that rule collected columns.
        /// </summary>
        public MetadataMappingRule InitializeMetadataFieldMapping(DataTable dataTable, MetadataStructure structure, bool checkMandatoryFields, ILanguage targetLanguage, string prefix = null, bool withAssociationFromAncestry = false, List<long> metadataTypeIds = null)
        {
            var generatedFieldMappingRule = new List<FieldColumnMappingRule>();
            AssociationDefinitionMappingRule generatedAssociationOfAncestryMappingRule = null;

            var mandatoryFieldsForAssociationOfAncestry = new List<Field>();
            var prefixAssociation = string.Empty;

            if (withAssociationFromAncestry)
            {
                // The association rule is created only when a ParentChild association to the next
                // metadata type exists. The returned mandatory fields are the only fields that
                // columns can be auto-mapped to for that association.
                mandatoryFieldsForAssociationOfAncestry = PrepareAssociationOfAncestryMappingRules(metadataTypeIds, structure.MetadataType.Id.Value, out generatedAssociationOfAncestryMappingRule);

                // Association columns must carry a prefix such as "Region_Site->" built from the
                // parent and child type names. With no association the prefix is empty, and no
                // column is taken for it.
                prefixAssociation = DefinePrefixForAssociationOfAncestry(generatedAssociationOfAncestryMappingRule?.AssociationDefinition);
            }

            for (var i = 0; i < dataTable.Columns.Count; i++)
            {
                var column = dataTable.Columns[i];

                var columnName = column.ColumnName;
                var columnNameWithoutPrefix = columnName;
                Language language = null;

                // A column claimed by the ancestry association is not also mapped to a metadata
                // field. Without ancestry, the short-circuit skips the call entirely.
                if (!withAssociationFromAncestry || !AddingAutoMappingForAssociationOfAncestry(column, i, prefixAssociation, mandatoryFieldsForAssociationOfAncestry, ref generatedAssociationOfAncestryMappingRule))
                {
                    if (prefix != null)
                    {
                        // With a prefix, columns lacking it are ignored rather than reported.
                        if (!columnName.StartsWith(prefix)) continue;

                        // Replace removes every occurrence of the prefix, not only the leading
                        // one; for prefix "Site_" the header "Site_Code" becomes "Code".
                        columnNameWithoutPrefix = columnName.Replace(prefix, null);
                    }

                    // Strips a "->Translation" suffix and picks the language that the column's
                    // values belong to.
                    ParseFieldNameAndLanguage(targetLanguage, ref columnNameWithoutPrefix, ref language);

                    // The flat-file reader's raw content column is not a field, so it is skipped
                    // without a message.
                    if (columnNameWithoutPrefix == Framework.FileSystem.FileImport.FlatFile.FlatFileToDataTableReaderService.RawContentColumnName)
                    {
                        continue;
                    }

                    var field = structure.FindField(columnNameWithoutPrefix);

                    if (field == null)
                    {
                        // Unknown headers only produce an Info message with the header and its
                        // 1-based position (column index 0 is reported as 1). They do not fail the
                        // mapping.
                        string format = _translationProvider.GetLabelFormat("Metadata.Import.Errors", "FieldNotFound", column.ColumnName, i + 1);
                        _messageContainer.Add(new FileImportMessage(MessageLevelEnum.Info, format));
                        continue;
                    }

                    // Attaches the data type to the field object taken from the structure, and the
                    // new rule references that same object.
                    field.DataType = _dataTypeService.GetById(field.DataTypeId.GetValueOrThrow(), false, false);

                    // ParseFieldNameAndLanguage assigns language on every path. GetValueOrThrow
                    // throws with this text when that language has no id.
                    generatedFieldMappingRule.Add(new FieldColumnMappingRule(field, i, language.Id.GetValueOrThrow("Impossible to retrieve the import language")));
                }
            }

            // All is true on an empty list, so null is returned both when no column matched and
            // when DomainId is the only matched field; validation is then skipped.
            if (generatedFieldMappingRule.All(f => f.Field.InternalName == "DomainId")) return null;

            ValidMapping(structure, generatedFieldMappingRule, checkMandatoryFields);

            if (withAssociationFromAncestry)
            {
                ValidMappingForAssociationofAncestry(generatedAssociationOfAncestryMappingRule, mandatoryFieldsForAssociationOfAncestry);
            }

            // The ancestry rule exists whenever the association was found, but it is attached only
            // if at least one column was mapped to it; an empty rule becomes null.
            if (generatedAssociationOfAncestryMappingRule != null)
            {
                return new MetadataMappingRule(structure, generatedFieldMappingRule)
                {
                    AssociationAncestryMappingRule = generatedAssociationOfAncestryMappingRule.Fields.Any() ? generatedAssociationOfAncestryMappingRule : null
                };
            }

            return new MetadataMappingRule(structure, generatedFieldMappingRule);
        }

        /// <summary>
        /// Splits on "-&gt;". With exactly two parts, the name becomes the first part, and the
        /// language is the import's target language only when the second part is "Translation".
        /// Examples: "Title-&gt;Translation" gives "Title" and the target language; "Title-&gt;fr"
        /// gives "Title" and the default language; "Title" and "A-&gt;B-&gt;C" stay unchanged with
        /// the default language.
        /// </summary>
        private void ParseFieldNameAndLanguage(ILanguage targetLanguage, ref string columnNameWithoutPrefix, ref Language language)
        {
            var columnNameWithoutPrefixWithTranslationSplit = columnNameWithoutPrefix.Split(new string[] { "->" }, StringSplitOptions.None);

            if (columnNameWithoutPrefixWithTranslationSplit.Length == 2)
            {
                columnNameWithoutPrefix = columnNameWithoutPrefixWithTranslationSplit.FirstOrDefault();
                var language_IdentifierInColumnHeader = columnNameWithoutPrefixWithTranslationSplit.LastOrDefault();

                if (language_IdentifierInColumnHeader == "Translation")
                {
                    // The language is loaded by id because the ref parameter is typed Language
                    // while targetLanguage is only an ILanguage.
                    language = _languageService.GetById(targetLanguage.Id.GetValueOrThrow("Impossible to retrieve the import language"), false);
                    return;
                }
            }
            language = _languageService.GetDefaultLanguage();
        }

        /// <summary>
        /// Manual mapping: each dictionary entry maps a column index to "fieldId" or
        /// "fieldId-elementDefinitionId". Fields are loaded by id rather than matched by header. A
        /// field is kept only if it belongs to the structure's metadata type and, when
        /// elementDefinitionId is given, its suffix matches.
        /// </summary>
        public MetadataMappingRule GenerateMetadataFieldMappingForManualMapping(DataTable dataTable, MetadataStructure structure, bool checkMandatoryFields, Dictionary<int, string> mapping, long? elementDefinitionId = null, bool withAssociationFromAncestry = false, List<long> metadataTypeIds = null)
        {
            var generatedFieldMappingRule = new List<FieldColumnMappingRule>();
            AssociationDefinitionMappingRule generatedAssociationOfAncestryMappingRule = null;
            var mandatoryFieldsForAssociationOfAncestry = new List<Field>();

            if (withAssociationFromAncestry)
            {
                mandatoryFieldsForAssociationOfAncestry = PrepareAssociationOfAncestryMappingRules(metadataTypeIds, structure.MetadataType.Id.Value, out generatedAssociationOfAncestryMappingRule);
            }

            foreach (var map in mapping)
            {
                // For "42-7" the field id is "42" and the definition id "7"; for "42" the
                // definition id is null. With more dashes, the first and last segments are used.
                var fieldId = map.Value.Split('-').FirstOrDefault();
                var definitionId = map.Value.Contains("-") ? map.Value.Split('-').LastOrDefault() : null;

                var field = _fieldService.GetById(LongTools.LongParseFast(fieldId), false);

                // Fields that belong to an association are first offered to the ancestry rule, and
                // a claimed field is not considered as a metadata field.
                if (withAssociationFromAncestry && field.AssociationDefinitionId.HasValue)
                {
                    if (AddingMappingForAssociationOfAncestry(map, field, structure, ref generatedAssociationOfAncestryMappingRule)) continue;
                }

                // elementDefinitionId is compared as text: with elementDefinitionId 7, "42-7"
                // passes, while "42" (definition id null) and "42-8" are dropped.
                if (field.MetadataTypeId == structure.MetadataType.Id && (!elementDefinitionId.HasValue || elementDefinitionId.ToString() == definitionId))
                {
                    generatedFieldMappingRule.Add(new FieldColumnMappingRule(field, map.Key));
                }
            }

            // The same empty or DomainId-only rule as in auto-mapping applies, so an empty
            // dictionary also yields null.
            if (generatedFieldMappingRule.All(f => f.Field.InternalName == "DomainId")) return null;

            ValidMapping(structure, generatedFieldMappingRule, checkMandatoryFields);

            if (withAssociationFromAncestry)
            {
                ValidMappingForAssociationofAncestry(generatedAssociationOfAncestryMappingRule, mandatoryFieldsForAssociationOfAncestry);
            }

            if (generatedAssociationOfAncestryMappingRule != null)
            {
                return new MetadataMappingRule(structure, generatedFieldMappingRule)
                {
                    AssociationAncestryMappingRule = generatedAssociationOfAncestryMappingRule.Fields.Any() ? generatedAssociationOfAncestryMappingRule : null
                };
            }

            return new MetadataMappingRule(structure, generatedFieldMappingRule);
        }

        /// <summary>
        /// The block runs only when mandatory association fields were found.
        /// PrepareAssociationOfAncestryMappingRules returns those only together with a created
        /// rule, so associationForAncestryMapping is non-null inside it. Each mandatory field,
        /// other than the DomainId field, that no rule references (compared with ==) adds one Error
        /// message, one error count and one result entry.
        /// </summary>
        private void ValidMappingForAssociationofAncestry(AssociationDefinitionMappingRule associationForAncestryMapping, List<Field> mandatoryFields)
        {
            if (mandatoryFields.Any())
            {
                Logger.Debug(
                    "Start of structure verification for " + associationForAncestryMapping.AssociationDefinition.PrintableIdentifier);

                var scheduleExecutionResultMessage = _scheduleExecutionResultMessageService.GetByInternalName("MissingAssociationMandatoryFieldInMapping");
                var associationLabel = associationForAncestryMapping.AssociationDefinition.GetLabel(null);

                foreach (var field in mandatoryFields)
                {
                    if (!field.IsDomainIdField && !associationForAncestryMapping.Fields.Any(f => f.Field == field))
                    {
                        string fieldLabel = field.GetLabel(null);
                        // The template is formatted with the field label first and the association
                        // label second; the result entry key uses the same "field;association"
                        // order.
                        var exceptionMessage = string.Format(scheduleExecutionResultMessage.GetLabel(null), fieldLabel, associationLabel);
                        _messageContainer.Add(new FileImportMessage(MessageLevelEnum.Error, exceptionMessage));
                        _statisticalImportResult.AddError();
                        _statisticalImportResult.ErrorMessages.Add(new ScheduleExecutionResultsManagementService.ScheduleExecutionResultBase($"{fieldLabel};{associationLabel}",
                            scheduleExecutionResultMessage.Id.Value));
                    }
                }

                Logger.Debug(
                    "End of structure verification for " + associationForAncestryMapping.AssociationDefinition.PrintableIdentifier);
            }
        }

        /// <summary>
        /// metadataTypeIds is an ordered chain, and the entry after the current type is taken as
        /// the parent. For ids [10, 20, 30] and current 20, the search is for a ParentChild
        /// association with source type 30 and target type 20. For current 30 there is no next
        /// entry, so the out rule stays null and an empty list is returned.
        /// </summary>
        private List<Field> PrepareAssociationOfAncestryMappingRules(List<long> metadataTypeIds, long currentMetadataTypeId, out AssociationDefinitionMappingRule associationForAncestryMapping)
        {
            associationForAncestryMapping = null;

            var indexOfCurrentMetadataTypeId = metadataTypeIds.IndexOf(currentMetadataTypeId);

            if (indexOfCurrentMetadataTypeId + 1 < metadataTypeIds.Count)
            {
                var nextMetadataTypeId = metadataTypeIds[indexOfCurrentMetadataTypeId + 1];

                // search association definition
                var sourceMetadataType = _metadataTypeService.GetById(nextMetadataTypeId);
                var targetFromMetadataType = _metadataTypeService.GetById(currentMetadataTypeId);
                var linkType = _associationLinkTypeService.GetByName("ParentChild");

                var foundAssociationDefinition = _associationDefinitionSearchService.FindAssociationDefinitionByMetadataTypesAndLinkType(sourceMetadataType, targetFromMetadataType, linkType);

                if (foundAssociationDefinition != null)
                {
                    // The rule starts with an empty Fields list, so columns can be added to it
                    // while scanning.
                    associationForAncestryMapping = new AssociationDefinitionMappingRule()
                    {
                        AssociationDefinition = foundAssociationDefinition,
                        Fields = new List<FieldColumnMappingRule>()
                    };

                    // The returned list drives both the auto-mapping of columns and the later
                    // mandatory check.
                    return FindMandatoryFieldsForAutoMappingForAssociationOfAncestry(foundAssociationDefinition);
                }
            }

            return new List<Field>();
        }

        /// <summary>
        /// Returns true only when the header starts with the association prefix and the remainder
        /// equals the internal name of one of the association's mandatory fields; the column is
        /// then added to the association rule. Any other column, including a prefixed one naming a
        /// non-mandatory field, returns false and falls through to normal field matching.
        /// </summary>
        private bool AddingAutoMappingForAssociationOfAncestry(DataColumn column, int indexColumn, string prefixAssociation, List<Field> mandatoryFieldsForAssociationOfAncestry, ref AssociationDefinitionMappingRule associationForAncestryMapping)
        {
            if (associationForAncestryMapping != null && associationForAncestryMapping.AssociationDefinition != null && mandatoryFieldsForAssociationOfAncestry.Any())
            {
                var columnName = column.ColumnName;
                var columnNameWithoutPrefix = string.Empty;

                if (!string.IsNullOrEmpty(prefixAssociation))
                {
                    if (!columnName.StartsWith(prefixAssociation)) return false;

                    // For prefix "Region_Site->" the header "Region_Site->Code" becomes "Code".
                    columnNameWithoutPrefix = columnName.Replace(prefixAssociation, null);

                    var field = mandatoryFieldsForAssociationOfAncestry.Where(f => f.InternalName == columnNameWithoutPrefix)
                                                                       .FirstOrDefault();

                    if (field == null) return false;

                    associationForAncestryMapping.Fields.Add(new FieldColumnMappingRule(field, indexColumn));

                    return true;
                }

                return false;
            }

            return false;
        }

        /// <summary>
        /// Takes the parent (or source) element and the other element of the association and joins
        /// their metadata type internal names as "parent_child-&gt;". For types "Region" and "Site"
        /// this gives "Region_Site-&gt;", and a null association yields an empty prefix.
        /// </summary>
        private string DefinePrefixForAssociationOfAncestry(AssociationDefinition associationDefinition)
        {
            if (associationDefinition == null) return string.Empty;

            var parentElement = associationDefinition.ElementDefinitions.Where(ed => ed.IsParentOrSource).FirstOrDefault();
            var child = associationDefinition.ElementDefinitions.Where(ed => ed.Id != parentElement.Id).FirstOrDefault();

            return $"{parentElement?.MetadataType.InternalName}_{child?.MetadataType.InternalName}->";
        }

        /// <summary>
        /// Loads the association's structure with only non-deleted fields and categories, and
        /// gathers the mandatory fields of all its categories in category order.
        /// </summary>
        private List<Field> FindMandatoryFieldsForAutoMappingForAssociationOfAncestry(AssociationDefinition associationDefinition)
        {
            var mandatoryFields = new List<Field>();

            var structure = _associationDefinitionStructureService.GetAssociationDefinitionStructure(new AssociationDefinitionStructureParameters(associationDefinition, true, FieldVisibilityFilter.ShowOnlyNotDeleted, CategoryVisibilityFilter.ShowOnlyNotDeleted));

            foreach (var fieldCategory in structure.FieldCategories)
            {
                var scopeFields = fieldCategory.Fields.Where(f => f.IsMandatory);

                if (scopeFields.Any())
                    mandatoryFields.AddRange(scopeFields);
            }

            return mandatoryFields;
        }

        /// <summary>
        /// The field's association definition decides: if one of its elements has the "Child"
        /// termination and the structure's metadata type, the column goes into the ancestry rule
        /// and true is returned. When no rule was prepared, one is created from this definition, so
        /// manual mapping can build an ancestry rule without a match from the metadata type list.
        /// </summary>
        private bool AddingMappingForAssociationOfAncestry(KeyValuePair<int, string> map, Field field, MetadataStructure structure, ref AssociationDefinitionMappingRule associationForAncestryMapping)
        {
            var associationDefinition = _associationDefinitionService.GetById(field.AssociationDefinitionId.Value, false, false);

            if (associationDefinition.ElementDefinitions.Any(ed => ed.AssociationLinkTermination.InternalName == "Child" && ed.MetadataTypeId == structure.MetadataType.Id))
            {
                if (associationForAncestryMapping == null)
                {
                    associationForAncestryMapping = new AssociationDefinitionMappingRule()
                    {
                        AssociationDefinition = associationDefinition,
                        Fields = new List<FieldColumnMappingRule>()
                    };
                }

                associationForAncestryMapping.Fields.Add(new FieldColumnMappingRule(field, map.Key));
                return true;
            }

            return false;
        }

        /// <summary>
        /// Manual mapping where each value is "fieldId" or "fieldId-order", and the optional suffix
        /// is passed to each rule as its order. No ancestry handling is done here.
        /// </summary>
        public MetadataMappingRule GenerateMetadataFieldMappingWithTranslationForManualMapping(DataTable dataTable, MetadataStructure structure, bool checkMandatoryFields, Dictionary<int, string> mapping)
        {
            var generatedFieldMappingRule = new List<FieldColumnMappingRule>();

            foreach (var map in mapping)
            {
                // For "42-3" the field id is 42 and the order 3; for "42" the order stays 1. The
                // field id is trimmed before parsing, but the order is not.
                var fieldName = map.Value.Split('-').FirstOrDefault();
                var rowPosition = map.Value.Contains("-") ? map.Value.Split('-').LastOrDefault() : null;
                long order = 1;

                if (!string.IsNullOrEmpty(rowPosition))
                    order = LongTools.LongParseFast(rowPosition);

                var field = _fieldService.GetById(LongTools.LongParseFast(fieldName.Trim()), false);

                if (field.MetadataTypeId == structure.MetadataType.Id)
                {
                    generatedFieldMappingRule.Add(new FieldColumnMappingRule(field, map.Key, order));
                }
            }

            if (generatedFieldMappingRule.All(f => f.Field.InternalName == "DomainId")) return null;

            ValidMapping(structure, generatedFieldMappingRule, checkMandatoryFields);
            return new MetadataMappingRule(structure, generatedFieldMappingRule);
        }

        /// <summary>
        /// Loads all fields of the structure. When checkMandatoryFields is set, it reports each
        /// mandatory field, other than the DomainId field, that no rule references (compared with
        /// !=). Each miss adds an Error message formatted with the metadata type label then the
        /// field label, one error count, and a result entry keyed "type;field".
        /// </summary>
        private void ValidMapping(MetadataStructure structure, List<FieldColumnMappingRule> fieldMapping, bool checkMandatoryFields)
        {
            List<Field> allFields = structure.AllFields().ToList();

            Logger.Debug("Start of structure verification for " + structure.MetadataType.PrintableIdentifier);

            if (!fieldMapping.Any())
            {
                string metadataTypelabel = structure.MetadataType.GetLabel();
                var warningMessage = new ExecutionMessage(
                    MessageLevelEnum.Warn,
                    $"No column matching with metadata type {metadataTypelabel}. The search of ancestry was stopped on this metadata type."
                );
                Logger.Warn(warningMessage);
            }

            var scheduleExecutionResultMessage = _scheduleExecutionResultMessageService.GetByInternalName("MissingMetadataMandatoryFieldInMapping");

            if (checkMandatoryFields)
            {
                var metadataTypelabel = structure.MetadataType.GetLabel();

                foreach (var field in allFields.Where(f => f.IsMandatory).ToList())
                {
                    if (!field.IsDomainIdField && fieldMapping.All(fm => fm.Field != field))
                    {
                        string fieldLabel = field.GetLabel(null);
                        var exceptionMessage = string.Format(scheduleExecutionResultMessage.GetLabel(null), metadataTypelabel, fieldLabel);
                        _messageContainer.Add(new FileImportMessage(MessageLevelEnum.Error, exceptionMessage));
                        _statisticalImportResult.AddError();
                        _statisticalImportResult.ErrorMessages.Add(new ScheduleExecutionResultsManagementService.ScheduleExecutionResultBase($"{metadataTypelabel};{fieldLabel}",
                            scheduleExecutionResultMessage.Id.Value));
                    }
                }
            }

            Logger.Debug("End of structure verification for " + structure.MetadataType.PrintableIdentifier);
        }

        /// <summary>
        /// Messages added before the swap stay in the previous list, so call this before building a
        /// mapping to collect that mapping's messages.
        /// </summary>
        public void SetMessageContainer(IMessageList messageContainer)
        {
            _messageContainer = messageContainer;
        }

        /// <summary>
        /// Needed before any builder runs a mandatory check that can fail, since the field has no
        /// default.
        /// </summary>
        public void SetStatisticalImportResult(StatisticalImportResult statisticalImportResult)
        {
            _statisticalImportResult = statisticalImportResult;
        }

        /// <summary>
        /// Static NLog logger shared by all instances, used for the start and end debug traces
        /// around each structure check.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
    }

}
