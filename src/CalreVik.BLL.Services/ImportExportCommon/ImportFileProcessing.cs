/*
 * Converts the cells of an imported table row into typed field values and supplies the row-level
 * checks an import runs before saving: domain resolution, composite keys, lookup of existing
 * instances, ancestry matching, access rights and automatic values. SetContext must run first,
 * because it stores the language and acting user and builds the field value factory that the
 * loading and defaulting methods use. ReadAndLoadFieldValue handles one cell by data type and
 * sends predefined-list cells through ImportToServer, which may add list choices. Ancestry checks
 * walk up a mapping rule's ParentStructure chain, combining database associations, cached on the
 * instance, with associations added earlier in the same import.
 */
using CalreVik.BLL.Core.Collections.Fields;
using CalreVik.BLL.Core.Entities.ValueLists;
using CalreVik.BLL.Core.Factories.Meta;
using CalreVik.BLL.Services.ValueLists.Choices;
using CalreVik.Framework.ExecutionMessages;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Framework.Extensions;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using NLog;
using System.Globalization;
using CalreVik.Framework.Helpers;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.BLL.Services.Meta.Import;
using CalreVik.BLL.Services.Meta;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.BLL.Services.Meta.Structure;
using CalreVik.BLL.Services.Meta.InstanceSearch;
using CalreVik.BLL.Services.ValueLists;
using CalreVik.BLL.Services.Meta.CompositeKey;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta.Abstractions;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Criteria.Meta;
using CalreVik.Framework.CustomType;
using CalreVik.BLL.Services.Scheduling.Management;
using ScheduleExecutionResultsManagementService = CalreVik.BLL.Services.Scheduling.Management.ScheduleExecutionResultsManagementService;
using CalreVik.BLL.Services.Associations;
using CalreVik.BLL.Services.Associations.InstanceSearch;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Services.Abstractions.TagTransformationManager;
using CalreVik.BLL.Services.Associations.DefinitionSearch;
using CalreVik.BLL.Core.Services.Abstractions.ValueList;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.ImportExportCommon;
using CalreVik.BLL.Services.ImportExportCommon.Mapping.GenericMapping;
using CalreVik.Framework.Logging;
using System.Collections.Concurrent;
using CalreVik.Contracts.Constants.Fields;

namespace CalreVik.BLL.Services.ImportExportCommon
{
    /// <summary>
    /// Besides its injected services it keeps state across calls: the context from SetContext and a
    /// cache of child ids read from the database, so later calls on one instance can depend on
    /// earlier ones.
    /// </summary>
    public class ImportFileProcessing : ServiceWithContextBase, IImportFileProcessing
    {
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Matches placeholders of the form {{X:123}} in an initial value: one ASCII letter, a
        /// colon and a decimal id inside double braces. The group "data" is the whole placeholder
        /// and "id" is the number that gets rendered.
        /// </summary>
        private static readonly Regex RegexReplaceStoredValue = new Regex(@"(?<data>\{\{(?<designation>[A-Za-z])\:(?<id>\d+)\}\})", RegexOptions.Compiled);

        private readonly IFieldDomainPropertiesService _fieldDomainPropertiesService;
        private readonly IValueListService _valueListService;
        private readonly IValueListChoiceService _valueListChoiceService;
        private readonly IValueListChoicesManagementService _valueListChoicesManagementService;
        private readonly IFieldValueTransformation _fieldValueTransformation;
        private readonly IValueListsReadoutService _valueListsReadoutService;
        private readonly IDataTypeService _dataTypeService;
        private readonly IFieldService _fieldService;
        private readonly IDomainService _domainService;
        private readonly IMetadataInstanceSearchService _metadataInstanceSearchService;
        private readonly IAssociationInstanceSearchService _associationInstanceSearchService;
        private readonly IAssociationDefinitionSearchService _associationDefinitionSearchService;
        private readonly ICompositeKeyComputationService _compositeKeyComputationService;
        private readonly IMetadataStructureWithRightsService _structureService;
        private readonly IAssociationLinkTerminationService _associationLinkTerminationService;
        private readonly ITagTransformationManager _tagTransformationManager;
        /// <summary>
        /// Created in SetContext and null until then, so every path that builds a field value needs
        /// SetContext to have run first.
        /// </summary>
        private FieldValueFactory _fieldValueFactory;
        /// <summary>
        /// Supplies the date-parsing culture in ReadAndLoadFieldValue, whatever targetLanguage
        /// argument that method receives.
        /// </summary>
        private ILanguage _targetLanguage;
        /// <summary>
        /// Used as the creator of new list choices, as the user for value transformations and as
        /// the user id passed to collection updates.
        /// </summary>
        private IUserExtendedInfos _actingUser;
        /// <summary>
        /// Cache for CheckParentChildRelation, keyed "associationDefinitionId@parentId", holding
        /// the ids of that parent's children in the database; each key is filled once and reused by
        /// later calls on this instance.
        /// </summary>
        private Dictionary<string, List<long>> _parentAssociationInstancesFromDatabase;

        public ImportFileProcessing(IFieldDomainPropertiesService fieldDomainPropertiesService, IValueListService valueListService, IValueListChoiceService valueListChoiceService,
            IValueListChoicesManagementService valueListChoicesManagementService, IFieldValueTransformation fieldValueTransformation, IValueListsReadoutService valueListsReadoutService,
            IDataTypeService dataTypeService, IFieldService fieldService, IDomainService domainService, IMetadataInstanceSearchService metadataInstanceSearchService, IAssociationInstanceSearchService associationInstanceSearchService,
            IAssociationDefinitionSearchService associationDefinitionSearchService, ICompositeKeyComputationService compositeKeyComputationService,
            IMetadataStructureWithRightsService structureService, IAssociationLinkTerminationService associationLinkTerminationService, ITagTransformationManager tagTransformationManager)
        {
            _fieldDomainPropertiesService = fieldDomainPropertiesService;
            _valueListService = valueListService;
            _valueListChoiceService = valueListChoiceService;
            _valueListChoicesManagementService = valueListChoicesManagementService;
            _fieldValueTransformation = fieldValueTransformation;
            _valueListsReadoutService = valueListsReadoutService;
            _dataTypeService = dataTypeService;
            _fieldService = fieldService;
            _domainService = domainService;
            _metadataInstanceSearchService = metadataInstanceSearchService;
            _associationInstanceSearchService = associationInstanceSearchService;
            _associationDefinitionSearchService = associationDefinitionSearchService;
            _compositeKeyComputationService = compositeKeyComputationService;
            _structureService = structureService;
            // Created here rather than in SetContext, so cached child lists stay in place when
            // SetContext is called again.
            _parentAssociationInstancesFromDatabase = new Dictionary<string, List<long>>();
            _associationLinkTerminationService = associationLinkTerminationService;
            _tagTransformationManager = tagTransformationManager;
        }

        /// <summary>
        /// Marks the context as set, stores language and user, and builds a new field value factory
        /// bound to them, replacing any earlier one.
        /// </summary>
        public void SetContext(ILanguage targetLanguage, IUserExtendedInfos actingUser)
        {
            IsContextSet = true;
            _targetLanguage = targetLanguage;
            _actingUser = actingUser;
            _fieldValueFactory = new FieldValueFactory(_fieldService);
            _fieldValueFactory.SetContext(targetLanguage, actingUser);
            // The tag manager receives the acting user so placeholders in initial values are
            // rendered for that user in AddingValuesForAutomaticFields.
            _tagTransformationManager.SetContext(MetadataConsultationModes.AdvancedModule, null, actingUser);
        }
        /// <summary>
        /// Changes only the factory's language; _targetLanguage, and with it the date culture,
        /// stays as SetContext left it.
        /// </summary>
        public void SetFieldValueFactoryLanguage(ILanguage targetLanguage)
        {
            _fieldValueFactory.SetContext(targetLanguage, _actingUser);
        }

        /// <summary>
        /// Maps the labels of one cell to value-list choice ids for a predefined-list field and
        /// returns them in server form. Each label must equal a choice label in targetLanguage; an
        /// unknown label becomes a new choice when the field is editable and the list lets users
        /// add values, otherwise InvalidValueListChoiceException stops the whole cell. Example:
        /// labels "Red" and "Teal" where only Red exists and adding is allowed: Teal is saved, and
        /// both ids go to ClientToServer.
        /// </summary>
        public string ImportToServer(Field field, List<string> listFieldValue, ILanguage targetLanguage, long? importDomainId)
        {
            CheckContextInitialization();

            // Field properties for the import domain take precedence; when there are none, the
            // domain-independent entry (null domain) supplies the value list.
            var valueId = _fieldDomainPropertiesService.FindBy((field.Id.Value), importDomainId, true);
            if (valueId == null) valueId = _fieldDomainPropertiesService.FindBy((field.Id.Value), null, true);
            var valueListId = valueId.ValueListId.Value;
            var valueList = _valueListService.GetById(valueListId, false, false);
            // Choices are loaded once before the loop, and every label is matched against this
            // snapshot.
            var valueListChoices = _valueListChoiceService.GetAllByValueListId((valueListId));

            List<long> selectedValueListChoiceIds = new List<long>();
            // The comparison is ordinal string equality, so case and surrounding spaces must match
            // the stored label exactly.
            foreach (var choiceLabel in listFieldValue)
            {
                // find the valueList from the valueList associated to the field

                ValueListChoice foundValueListChoice = valueListChoices.FirstOrDefault(c => c.GetLabel(targetLanguage) == choiceLabel);

                if (foundValueListChoice != null)
                {
                    selectedValueListChoiceIds.Add(foundValueListChoice.Id.Value);
                }
                else if (field.IsEditable && valueList.UserCanAddValues)
                {
                    // we have to create a new valueListChoice

                    var choice = new ListChoice
                    {
                        InternalName = choiceLabel,
                        Name = choiceLabel,
                        CreateUserId = _actingUser.Id.Value
                    };

                    // The raw label serves as both the internal name and the name of the new
                    // choice.
                    var result = _valueListChoicesManagementService.Save(choice, valueListId, _actingUser, false, targetLanguage);
                    // A save that returns no choice raises the same exception type as an unknown
                    // label, so callers handle both alike.
                    if (result.ValueListChoice == null)
                    {
                        throw new InvalidValueListChoiceException(valueListId, "Unable to add value \"" + choiceLabel + "\" to the valueList with ID : " + valueListId + " and field with ID : " + field.Id);
                    }
                    // and add it to the list of choices

                    selectedValueListChoiceIds.Add(result.ValueListChoice.Id.Value);
                }
                else
                {
                    // Reached when the label is unknown and either the field is not editable or
                    // the list does not accept user values.
                    throw new InvalidValueListChoiceException(valueList.Id.GetValueOrThrow("Impossible to retrieve the valueListId for field: " + field.Id.ToString()), "Invalid value \"" + choiceLabel + "\" selected for the valueList with ID : " + valueListId + " and field with ID : " + field.Id);
                }
            }

            // When targetLanguage is null a null language id is passed on.
            return _fieldValueTransformation.ClientToServer(field, selectedValueListChoiceIds, _actingUser, targetLanguage?.Id, null, null).ToString();
        }

        /// <summary>
        /// True only for predefined-list fields whose choices for the domain include one with an
        /// empty Name; ReadAndLoadFieldValue uses this to let a blank cell through to loading.
        /// </summary>
        private bool IsPredefinedListWithEmptyChoice(Field field, long domainId, ILanguage language = null)
        {
            if (field.DataType.InternalName == DataTypeKeys.PredefinedList)
            {
                var availableValuesResult = _valueListsReadoutService.GetValuesListFor(domainId, field.Id.GetValueOrThrow("Impossible to retrieve fieldId for field " + field.InternalName), language);
                return availableValuesResult.ListChoices.Any(c => c.Name == string.Empty);
            }

            return false;
        }

        /// <summary>
        /// Rejoins the pieces of a value split on the "{{@}}" marker in the form the data type
        /// expects. For "a{{@}}b{{@}}c": MultilineText gives "a\rb\rc", RichMultilineText gives
        /// "&lt;p&gt;a&lt;/p&gt;&lt;p&gt;b&lt;/p&gt;&lt;p&gt;c&lt;/p&gt;", and any other type gives
        /// "a b c".
        /// </summary>
        private string ParseValueMultiLine(string value, long dataTypeId)
        {
            // Both data type ids are looked up by name on every call.
            var multilineDataTypeId = _dataTypeService.GetByName("MultilineText").Id.Value;
            var richMultilineDataTypeId = _dataTypeService.GetByName("RichMultilineText").Id.Value;
            var splits = Regex.Split(value, "{{@}}");

            if (dataTypeId == multilineDataTypeId)
            {
                Logger.Trace("replace multiline for datatype multiline");
                // Stops before the last piece so no separator trails the result.
                for (int i = 0; i < splits.Length - 1; i++)
                {
                    splits[i] = splits[i] + "\r";
                }
            } else if (dataTypeId == richMultilineDataTypeId)
            {
                Logger.Trace("replace multiline for datatype rich editor");
                // Every piece, the last included, is wrapped in a paragraph, unlike the other two
                // branches.
                for (int i = 0; i <= splits.Length -1 ; i++)
                {
                    splits[i] = "<p>" + splits[i] + "</p>";
                }
            } else 
            { 
                Logger.Trace("replace multiline for datatype text");
                for (int i = 0; i < splits.Length - 1; i++)
                {
                    splits[i] = splits[i] + " ";
                }
            }
            return string.Join("", splits);
        }

        /// <summary>
        /// Loads one cell into fieldValueCollection and returns that same collection, or returns
        /// null after a warning when the value is rejected: unknown domain, unmatched list label,
        /// too many selections or any parse failure. A blank cell is skipped and the collection
        /// returned unchanged, unless the field's list offers an empty choice or the field is an
        /// optional composite-key field; then the empty value is loaded too.
        /// </summary>
        public FieldValueCollection ReadAndLoadFieldValue(FieldValueCollection fieldValueCollection, Field field, DataColumn column,
            DataRow row, string rawLine, int rowId, long? domainId, List<RoleAndDomain> rights, MetadataType metadataType = null,
            AssociationDefinition associationDefinition = null, ILanguage targetLanguage = null, long? scheduleExecutionId = null)
        {
            CheckContextInitialization();

            // Convert.ToString turns DBNull into an empty string, so a missing cell is treated as
            // blank.
            string convertedValue = Convert.ToString(row[column]);

            // Since && binds tighter than ||, the last clause is IsPartOfCompositeKey &&
            // !IsMandatory. The predefined-list lookup only runs when the value is blank and a
            // domain is known.
            if (!string.IsNullOrWhiteSpace(convertedValue) || (domainId != null && IsPredefinedListWithEmptyChoice(field, (long)domainId, targetLanguage)) || field.IsPartOfCompositeKey && !field.IsMandatory)
            {
                // The catch below takes every exception from this block, including
                // ValueListSelectionOverflowException thrown inside it, so callers get null rather
                // than an exception.
                try
                {
                    if (convertedValue.Contains("{{@}}"))
                    {
                        Logger.Trace("field value contains multiline");
                        // Runs before the data type branches, so multiline markers are resolved
                        // for every type.
                        convertedValue = ParseValueMultiLine(convertedValue, (long)field.DataTypeId);
                    }

                    FieldValue fieldValue;
                    // The domain column is matched by label, and the domain's id becomes the
                    // stored value.
                    if (field.InternalName == "DomainId")
                    {
                        Logger.Trace("loading domain field value");
                        // When several domains share the label, the first one returned is used.
                        var domain = _domainService.GetByLabel(convertedValue, targetLanguage).FirstOrDefault();

                        if (domain == null)
                        {
                            Logger.Warn(new MetadataImportMessage(MessageLevelEnum.WarningError, "Unable to find the domain with the value \"" + convertedValue + "\" of column " + column.ColumnName, rawLine, rowId));
                            return null;
                        }

                        // A non-null metadataType selects a metadata field value; otherwise the
                        // value is built for associationDefinition.
                        if (metadataType != null)
                        {
                            fieldValue = _fieldValueFactory.Create(metadataType, field, domain.Id.Value, null, null, null);
                        }
                        else
                        {
                            fieldValue = _fieldValueFactory.Create(associationDefinition, field, domain.Id.Value, null, null, null);
                        }
                        Logger.Trace("end loading domain field value");
                    }
                    else
                    {
                        object addFieldValue;
                        var computedValue = string.Empty;
                        if (field.DataTypeId == _dataTypeService.GetByName(DataTypeKeys.PredefinedList).Id)
                        {
                            Logger.Trace("loading predefined list field value");
                            var availableValuesResult = _valueListsReadoutService.GetValuesListFor(domainId, field.Id.GetValueOrThrow("Impossible to retrieve fieldId for field " + field.InternalName), targetLanguage);
                            // Labels are split on commas with escaped commas kept and duplicates
                            // removed before counting.
                            var valueListChoices = SplitValueListChoice(convertedValue);

                            var valueCounts = valueListChoices.Count();
                            Logger.Trace($"find {valueCounts} value list choice: {string.Join("||", valueListChoices)}");

                            // Example: MaxSelectionCount 1 with the cell "A,B" gives 2 values,
                            // more than 1, so the cell is rejected.
                            if (availableValuesResult.MaxSelectionCount < valueCounts)
                            {
                                var errorMessage = new MetadataImportMessage(MessageLevelEnum.Warning, "The predefined list " + column.ColumnName + " is limited to " + availableValuesResult.MaxSelectionCount + " but " + valueCounts + " values are selected.", rawLine, rowId);
                                Logger.Warn(errorMessage);

                                throw new ValueListSelectionOverflowException(availableValuesResult.Id.GetValueOrThrow("Impossible to retrieve the valueListId for field: " + field.Id.ToString()), errorMessage.Message);
                            }

                            Logger.Trace("formatting predefined list field value");

                            // Null here means a label was unknown and could not be added; the
                            // warning is already logged.
                            addFieldValue = FormatFieldValueForPredefinedList(field, valueListChoices, rawLine, rowId, domainId, targetLanguage);
                            if (addFieldValue == null)
                            {
                                Logger.Trace("Not value found");
                                return null;
                            }
                        }
                        else if (field.DataTypeId == _dataTypeService.GetByName(DataTypeKeys.DateTime).Id || field.DataTypeId == _dataTypeService.GetByName(DataTypeKeys.Date).Id)
                        {
                            Logger.Trace("loading datetime or date field value");

                            if (!string.IsNullOrWhiteSpace(convertedValue))
                            {
                                // The culture comes from the SetContext language's ISO name; an
                                // unknown name makes GetCultureInfo throw, and the cell ends in
                                // the catch below.
                                var targetCulture = CultureInfo.GetCultureInfo(_targetLanguage.ISOName);
                                var convertedDateTime = DateTimeTools.ParseDateTime(convertedValue, targetCulture);
                                addFieldValue = convertedDateTime;
                            }
                            else
                            {
                                // A blank date is stored as an empty string; this happens only
                                // when the entry condition let a blank value through.
                                addFieldValue = convertedValue;
                            }
                        }
                        else
                        {
                            Logger.Trace("loading other datatype field value");

                            // The normalized text feeds both the stored value and the full-text
                            // computed value below.
                            convertedValue = convertedValue.NormalizeUnnecessarySpaces();
                            addFieldValue = _fieldValueTransformation.ClientToServer(field, convertedValue, _actingUser, targetLanguage?.Id, rights);

                            // Only this branch sets a computed value; lists and dates keep the
                            // empty string.
                            computedValue = _fieldValueTransformation.GetFullTextComputedValue(convertedValue, field);
                        }

                        if (metadataType != null)
                        {
                            fieldValue = _fieldValueFactory.Create(metadataType, field, addFieldValue, computedValue, targetLanguage, null);
                        }
                        else
                        {
                            // Association field values are built without computed value or
                            // language.
                            fieldValue = _fieldValueFactory.Create(associationDefinition, field, addFieldValue);
                        }
                    }

                    // Links the value to the schedule execution when one is given.
                    if (scheduleExecutionId != null && fieldValue != null) { Logger.Trace("affected schedule execution id for field value"); fieldValue.ScheduleExecutionId = scheduleExecutionId; }
                    fieldValueCollection.AddOrUpdate(fieldValue, _actingUser?.Id);
                    return fieldValueCollection;
                }
                catch
                {
                    Logger.Warn(new MetadataImportMessage(MessageLevelEnum.Warning, "Unable to parse value \"" + convertedValue + "\" of column " + column.ColumnName, rawLine, rowId));
                    return null;
                }
            }
            // Blank values that did not meet the entry condition leave the collection untouched.
            Logger.Debug("Empty value for column " + column.ColumnName + " at row " + rowId);
            return fieldValueCollection;
        }

        /// <summary>
        /// Returns the default domain's id unless the mapping has a DomainId column with a
        /// non-empty cell; that label must then match a domain, looked up with no language, or null
        /// is returned after a warning.
        /// </summary>
        public long? RetrieveDomainIdFromMetadataMapping(DataRow row, string rawLine, int rowId, IDomain defaultDomain, MetadataMappingRule metadataMappingRule)
        {
            long domainId = defaultDomain.Id.Value;
            if (metadataMappingRule.Fields.Any(x => x.Field.InternalName == "DomainId"))
            {
                var fieldColumnMapping = metadataMappingRule.Fields.Where(x => x.Field.InternalName == "DomainId").FirstOrDefault();
                if (fieldColumnMapping != null)
                {
                    // The cell is read by the mapping's column index, not by column name.
                    var convertedValue = Convert.ToString(row[fieldColumnMapping.ColumnIndex]);
                    if (!string.IsNullOrEmpty(convertedValue))
                    {
                        var domain = _domainService.GetByLabel(convertedValue, null).FirstOrDefault();

                        if (domain == null)
                        {
                            Logger.Warn(new MetadataImportMessage(MessageLevelEnum.WarningError, "Unable to find the domain with the value \"" + convertedValue + "\"", rawLine, rowId));
                            return null;
                        }
                        domainId = domain.Id.Value;
                    }
                }
            }
            else
            {
                // Without a DomainId mapping every row of this rule falls into the default domain.
                Logger.Debug("Domain not detected, use default domain");
            }

            return domainId;
        }

        /// <summary>
        /// Wraps the row's values and their hashed composite key into a new MetadataInstanceInfos.
        /// When key computation fails it logs a warning, sets the output to null and returns false.
        /// </summary>
        public bool TryToCreateTemporaryMetadata(FieldValueCollection fieldValueCollection, MetadataType metadataType, out MetadataInstanceInfos metadataInfos)
        {
            var compositeKeyResult = _compositeKeyComputationService.ComputeKey(fieldValueCollection, null, true);
            if (!compositeKeyResult.ComputationSuccess)
            {
                Logger.Warn("Impossible to compute composite key for instance of metadata type " + metadataType.GetLabel());
                metadataInfos = null;
                return false;
            }
            metadataInfos = new MetadataInstanceInfos();
            metadataInfos.FieldValueCollection = fieldValueCollection;
            metadataInfos.CompositeKey = compositeKeyResult.HashedKey;
            return true;
        }

        /// <summary>
        /// Splits a cell into choice labels on commas while "\," keeps a literal comma. Example:
        /// "red,blue\,green,red" gives "red" and "blue,green"; Distinct keeps the first occurrence
        /// of each. Labels are not trimmed, so " blue" and "blue" remain different.
        /// </summary>
        private List<string> SplitValueListChoice(string value)
        {
            string commaSeparator = "<comma>";

            var valueSplit = value.Replace(@"\,", commaSeparator).Split(',').Select(v => v.Replace(commaSeparator, ",")).Distinct().ToList();
            return valueSplit;
        }

        /// <summary>
        /// Turns only InvalidValueListChoiceException into a logged warning and null; any other
        /// exception goes up to the catch in ReadAndLoadFieldValue.
        /// </summary>
        private string FormatFieldValueForPredefinedList(Field field, List<string> valueListChoices, string rawLine, int rowId, long? domainId, ILanguage targetLanguage)
        {
            try
            {
                return ImportToServer(field, valueListChoices, targetLanguage, domainId);
            }
            catch (InvalidValueListChoiceException e)
            {
                var infoMessage = new MetadataImportMessage(MessageLevelEnum.Warning, e.Message, rawLine, rowId);
                Logger.Warn(infoMessage);
                return null;
            }
        }

        /// <summary>
        /// Cache key for existing-metadata lookups, type@compositeKey@domain; type 12, key "abc"
        /// and domain 3 give "12@abc@3".
        /// </summary>
        public string ComputeKey(string metadataTypeId, string compositeKey, long domaineId)
        {
            return metadataTypeId + "@" + compositeKey + "@" + domaineId;
        }

        /// <summary>
        /// Builds the ancestry chain of a stored instance by following the mapping rule's
        /// ParentStructure chain upward. At each level it searches associations where the instance
        /// sits at the "Child" termination, takes the first one with an element of the parent
        /// rule's type and recurses from that parent. It returns null when the rule has no parent
        /// or no such association exists, so a chain can be shorter than the rule chain.
        /// </summary>
        private MetadataInstanceAncestry GetAncestryFromMetadata(MetadataInstance metadata, MetadataMappingRule parentStructure)
        {
            if (parentStructure == null) return null;

            var parentMetadataType = parentStructure.MetadataStructure.MetadataType;

            // The termination is looked up on every call, once per level of the recursion.
            var linkTermintation = _associationLinkTerminationService.GetByName("Child");

            var searchCriteria = new AssociationInstanceSearchCriteria
            {
                MetadataInstances = new List<MetadataInstance> { metadata },
                AssociationLinkTerminations = new List<AssociationLinkTermination> { linkTermintation }
            };

            // The first matching association wins and other parents are ignored. The parent's
            // composite key is recorded so CheckAncestryParent can compare keys without loading
            // the parent again.
            var parent = _associationInstanceSearchService.GetAllForCriteria(searchCriteria).Where(a => a.InstanceElements.Any(ie => ie.ElementDefinition.MetadataTypeId == parentMetadataType.Id)).Select(a => a.InstanceElements.FirstOrDefault(ie => ie.Metadata.MetadataTypeId == parentMetadataType.Id)?.Metadata).FirstOrDefault();
            if (parent == null) return null;

            var parentAncestry = GetAncestryFromMetadata(parent, parentStructure.ParentStructure);

            return new MetadataInstanceAncestry()
            {
                MetadataTypeId = parentMetadataType.Id.Value,
                MetadataTypeInternalName = parentMetadataType.InternalName,
                CompositeKey = parent.CompositeKey,
                Parent = parentAncestry
            };
        }

        /// <summary>
        /// Fills the caller's cache entry for searchKey. On first sight it loads instances by
        /// composite key, keeps those of the given type and domain, and records their ancestry as
        /// seen from this mapping rule. On a later visit with another rule, only entries without
        /// ancestry that were not yet searched for that rule's AncestryKey are searched again;
        /// AllSearchedMappingRuleAncestryKeys prevents repeating a search for the same rule.
        /// </summary>
        private void FeedExistingMetadata(string searchKey, string compositeKey, FieldValue domainId, MetadataType metadataType, MetadataMappingRule structure, ref Dictionary<string, List<MetadataInstanceImportCsv>> metadataInstanceFoundByCompositeKey)
        {
            if (!metadataInstanceFoundByCompositeKey.ContainsKey(searchKey))
            {

                // Each loaded instance costs one association search per ancestry level through
                // GetAncestryFromMetadata.
                var fromDb = _metadataInstanceSearchService.GetByCompositeKey(compositeKey, null, false).Where(m => m.GetDomainId() == domainId.GetValueAs<long>(true) && m.MetadataTypeId == metadataType.Id.Value).Select(m => new MetadataInstanceImportCsv()
                {
                    Metadata = m,
                    CompositeKey = compositeKey,
                    MetadataTypeId = m.MetadataTypeId.Value,
                    MetadataTypeInternalName = m.MetadataType.InternalName,
                    DomainId = domainId.GetValueAs<long>(true).Value,
                    Ancestry = GetAncestryFromMetadata(m, structure.ParentStructure),
                    AllSearchedMappingRuleAncestryKeys = new List<string> { structure.AncestryKey }
                }).ToList();

                // An empty list is cached as well, so a key with no database match is not queried
                // again.
                metadataInstanceFoundByCompositeKey.Add(searchKey, fromDb);
            }
            else
            {
                var metadataNotSearched = metadataInstanceFoundByCompositeKey[searchKey].Where(m => m.Ancestry == null && !m.AllSearchedMappingRuleAncestryKeys.Contains(structure.AncestryKey)).ToList();
                // get missing ancestry from db

                if (metadataNotSearched.Any())
                {
                    var metadataWithAncestry = metadataInstanceFoundByCompositeKey[searchKey].Where(m => m.Ancestry != null).ToList();
                    foreach (var m in metadataNotSearched)
                    {
                        m.Ancestry = GetAncestryFromMetadata(m.Metadata, structure.ParentStructure);
                        // Recording the rule's key means this entry is skipped the next time the
                        // same rule is checked, even if its ancestry is still null.
                        m.AllSearchedMappingRuleAncestryKeys.Add(structure.AncestryKey);
                        metadataWithAncestry.Add(m);
                    }

                    metadataInstanceFoundByCompositeKey[searchKey] = metadataWithAncestry;

                }
            }
        }
        /// <summary>
        /// Returns the cached list for the type, key and domain triple, filling it first. The
        /// domain field value must hold a value, because .Value is read on it to build the key.
        /// </summary>
        public List<MetadataInstanceImportCsv> GetExistingMetadata(string compositeKey, FieldValue domainId, MetadataType metadataType, MetadataMappingRule structure, ref Dictionary<string, List<MetadataInstanceImportCsv>> metadataInstanceFoundByCompositeKey)
        {
            var searchKey = ComputeKey(metadataType.Id.ToString(), compositeKey, domainId.GetValueAs<long>(true).Value);
            FeedExistingMetadata(searchKey, compositeKey, domainId, metadataType, structure, ref metadataInstanceFoundByCompositeKey);
            return metadataInstanceFoundByCompositeKey[searchKey];
        }

        /// <summary>
        /// Decides whether an existing instance can be the row's target given the row's parent
        /// columns. It accepts when the rule has no parent or the row holds no values for the
        /// parent type (metadataInfos is keyed by metadata type internal name); otherwise the
        /// instance's recorded ancestry must match the row level by level.
        /// </summary>
        public bool CheckAncestry(Dictionary<string, MetadataInstanceInfos> metadataInfos, MetadataInstanceImportCsv potentialChildren,
            MetadataMappingRule mappingRule, ThreadSafeList<MetadataInstanceImportCsv> alreadyAddedMetadata, List<AssociationInstance> alreadyAddedAssociation, Dictionary<string, List<MetadataInstanceImportCsv>> metadataInstanceFoundByCompositeKey)
        {
            if (mappingRule.ParentStructure == null || !metadataInfos.ContainsKey(mappingRule.ParentStructure.MetadataStructure.MetadataType.InternalName)) return true;

            return CheckAncestryParent(metadataInfos, mappingRule, potentialChildren.Ancestry, alreadyAddedMetadata, potentialChildren.Metadata, alreadyAddedAssociation, metadataInstanceFoundByCompositeKey);
        }

        /// <summary>
        /// Checks one ancestry level and recurses upward. The row's composite key for the parent
        /// type must equal the recorded one. Candidates are the stored parents with that key, type
        /// and domain plus parents added earlier in this import without an id, and at least one
        /// must be linked to potentialChildren and pass the same check one level up with
        /// ancestry.Parent. Example: row parent key "P1" against recorded key "P2" returns false at
        /// once.
        /// </summary>
        private bool CheckAncestryParent(Dictionary<string, MetadataInstanceInfos> metadataInfos, MetadataMappingRule mappingRule,
            MetadataInstanceAncestry ancestry, ThreadSafeList<MetadataInstanceImportCsv> alreadyAddedMetadata, MetadataInstance potentialChildren, List<AssociationInstance> alreadyAddedAssociation, Dictionary<string, List<MetadataInstanceImportCsv>> metadataInstanceFoundByCompositeKey)
        {
            if (mappingRule.ParentStructure == null || !metadataInfos.ContainsKey(mappingRule.ParentStructure.MetadataStructure.MetadataType.InternalName)) return true;
            // A stored child (with an Id) whose ancestry search found no parent is rejected; a
            // child without an Id has no stored links and is accepted.
            if (ancestry == null)
            {
                // check if the potential children has a parent
                if (potentialChildren.Id.HasValue) return false;
                return true;
            }

            var parentMetadataType = mappingRule.ParentStructure.MetadataStructure.MetadataType;


            var compositeKey = metadataInfos[parentMetadataType.InternalName].CompositeKey;

            Logger.Trace("check exiting parent of medatatype " + parentMetadataType.InternalName);

            // SingleOrDefault throws if the parent values hold more than one domain field value.
            var domainId = metadataInfos[parentMetadataType.InternalName].FieldValueCollection.GetList().SingleOrDefault(f => f.Field.IsDomainIdField);

            if (ancestry.CompositeKey != compositeKey) return false;

            // check if parent already exist in database => Same compositekey, parent metadatatype and domain id

            var existingParent = GetExistingMetadata(compositeKey, domainId, parentMetadataType, mappingRule.ParentStructure, ref metadataInstanceFoundByCompositeKey).Select(m => m.Metadata).ToList();

            // check if parent will exist after csv is processed => Same compositekey and metadatatype metadatatype and domain id

            var existingParentMetadata = alreadyAddedMetadata.Where(m => m.Metadata.Id == null && m.CompositeKey == compositeKey && m.DomainId == domainId.GetValueAs<long>(true) && m.MetadataTypeId == parentMetadataType.Id).Select(m => m.Metadata).ToList();

            // Candidates are first reduced to those linked to the child; Any then stops at the
            // first one whose own ancestry also matches. Union drops duplicates by
            // MetadataInstance equality, and the recursion stops where the row has no values for
            // the next parent type.
            var result = existingParent.Union(existingParentMetadata).ToList().Where(m => CheckParentChildRelation(potentialChildren, alreadyAddedAssociation, new List<MetadataInstance> { m })).ToList().Any(m => CheckAncestryParent(metadataInfos, mappingRule.ParentStructure, ancestry.Parent, alreadyAddedMetadata, m, alreadyAddedAssociation, metadataInstanceFoundByCompositeKey));

            Logger.Trace($"existing parent result : {result}");
            return result;
        }

        /// <summary>
        /// True when any candidate parent is linked to children in the database or, failing that,
        /// through an association added during this import.
        /// </summary>
        public bool CheckParentChildRelation(MetadataInstance children, List<AssociationInstance> alreadyAddedAssociation, List<MetadataInstance> existingParentMetadata)
        {
            return existingParentMetadata.Any(p => CheckParentChildRelation(p, children)) || CheckTemporaryParentChildRelation(children, alreadyAddedAssociation, existingParentMetadata);
        }
        /// <summary>
        /// Database check that only runs when both instances are stored; otherwise it returns
        /// false. Child ids for one association definition and parent are loaded once into
        /// _parentAssociationInstancesFromDatabase and reused. Example: definition 45 and parent
        /// 1001 give key "45@1001"; a later call for that parent with another child reads the
        /// cached list.
        /// </summary>
        public bool CheckParentChildRelation(MetadataInstance parent, MetadataInstance child)
        {
            var result = false;

            Logger.Trace("check parent child relation into database");

            if (parent.Id != null)
            {
                if (child.Id != null)
                {

                    var parentChildPrisaroAssociationDefinition = GetParentChildAssociationDefinitionBetween(parent.MetadataType, child.MetadataType);

                    var guikey = parentChildPrisaroAssociationDefinition.Id.ToString() + "@" + parent.Id.ToString();
                    if (!_parentAssociationInstancesFromDatabase.ContainsKey(guikey))
                    {
                        var criteriaAi = new AssociationInstanceSearchCriteria();
                        criteriaAi.AssociationDefinitions = parentChildPrisaroAssociationDefinition.SingleItemAsList();
                        // Restricting the search to parent-side terminations finds only
                        // associations in which this instance is the parent.
                        criteriaAi.AssociationLinkTerminations = parentChildPrisaroAssociationDefinition.ElementDefinitions.Where(ed => ed.IsParentOrSource).Select(ed => ed.AssociationLinkTermination).ToList();
                        criteriaAi.MetadataInstances = parent.SingleItemAsList();

                        // The ids of all non-parent-side elements are the children stored for this
                        // parent.
                        var childrenIdInDatabase = _associationInstanceSearchService.GetAllForCriteria(criteriaAi).SelectMany(ai => ai.InstanceElements.Where(ie => !ie.ElementDefinition.IsParentOrSource).Select(ie => ie.MetadataId.Value).ToList()).ToList();

                        _parentAssociationInstancesFromDatabase.Add(guikey, childrenIdInDatabase);
                    }

                    result = _parentAssociationInstancesFromDatabase[guikey].Contains(child.Id.Value);
                }
            }

            Logger.Trace($"exist in database : {result}");
            return result;
        }

        /// <summary>
        /// Looks for an association added during this import with one element at termination
        /// "Parent" equal to a candidate and one at "Child" equal to children. Elements are
        /// compared by Id, composite key and domain together, so instances without an Id still
        /// match through key and domain.
        /// </summary>
        private bool CheckTemporaryParentChildRelation(MetadataInstance children, List<AssociationInstance> alreadyAddedAssociation, List<MetadataInstance> existingParentMetadata)
        {
            Logger.Trace("check parent child relation already added in the csv import");

            var result =  existingParentMetadata.Any(m => alreadyAddedAssociation.Any(a => a.InstanceElements.Any(e => e.Metadata.Id == m.Id && e.Metadata.CompositeKey == m.CompositeKey && e.Metadata.GetDomainId() == m.GetDomainId() && e.ElementDefinition.AssociationLinkTermination.InternalName == "Parent") &&
                                                                                              a.InstanceElements.Any(e => e.Metadata.Id == children.Id && e.Metadata.CompositeKey == children.CompositeKey && e.Metadata.GetDomainId() == children.GetDomainId() && e.ElementDefinition.AssociationLinkTermination.InternalName == "Child")));

            Logger.Trace($"existing in file {result}");

            return result;
        }

        /// <summary>
        /// Returns the first ParentChild definition whose elements place parent at "Parent" and
        /// child at "Child", or null when there is none; self associations are excluded by the
        /// search.
        /// </summary>
        public AssociationDefinition GetParentChildAssociationDefinitionBetween(MetadataType parent, MetadataType child)
        {
            var listAssociationDefinition = _associationDefinitionSearchService.FindAssociationDefinitionsBetweenMetadataTypesWithoutSelfAssociations((new List<MetadataType> { child, parent }));

            return listAssociationDefinition.FirstOrDefault(ad => ad.AssociationLinkType.InternalName == "ParentChild" &&
                ad.ElementDefinitions.Any(ed => ed.MetadataTypeId == parent.Id && ed.AssociationLinkTermination.InternalName == "Parent") &&
                ad.ElementDefinitions.Any(ed => ed.MetadataTypeId == child.Id && ed.AssociationLinkTermination.InternalName == "Child"));
        }

        /// <summary>
        /// Adds a warning that the row is skipped because several parents matched, with the
        /// conflicting instances attached and their ids joined by ", " in the text.
        /// </summary>
        public void LogMultipleAncestryFound(int displayedRowId, string rawLine, List<MetadataInstance> conflictingObjects, IMessageList messageContainer)
        {
            var objectList = String.Join(", ", conflictingObjects.Select(m => m.Id));
            var message = "There is more than one ancestry that can match with the row content : this line will be ignored. The parent metadata that could match with updated line are: " + objectList;
            Logger.Info("More than one ancestry found, " + message + ", rowIndex : " + displayedRowId.ToString() + ", raw line : " + rawLine);
            var messageObject = new MetadataImportMessage(MessageLevelEnum.Warning, message, rawLine, displayedRowId);
            messageObject.ConflictingObjects = conflictingObjects;
            messageContainer.Add(messageObject);
        }
        /// <summary>
        /// Runs two checks for the row's type and domain: the user has a rights entry there, and
        /// can read every non-domain composite-key field. Each failure adds a WarningError message,
        /// counts an error and records the displayed row against scheduleMessageRightMetadata
        /// before returning false. The first failure skips the second check, which reads the entry
        /// found here.
        /// </summary>
        public bool CheckCompositeKeyFieldAccess(List<ImportMetadataTypeRights> userMetadataTypeRights, long domainId, string rowLine, int displayedRowId, FieldValueCollection fieldValueCollection, MetadataType metadataType, IMessageList messageContainer, StatisticalImportResult statisticalImportResult, long scheduleMessageRightMetadata)
        {

            // Check composite key access rights

            var userRightForMetadataDomain = userMetadataTypeRights.FirstOrDefault(ur => ur.MetadataTypeId == metadataType.Id && ur.DomainId == domainId);

            if (!CheckIfUserHasAnyRightOnMetadataTypeForDomain(rowLine, displayedRowId, metadataType, messageContainer, statisticalImportResult, scheduleMessageRightMetadata, userRightForMetadataDomain, domainId))
            {
                return false;
            }

            if (!CheckUserReadRights(rowLine, displayedRowId, fieldValueCollection, metadataType, messageContainer, statisticalImportResult, scheduleMessageRightMetadata, userRightForMetadataDomain, domainId))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns the row's domain field value, or null after recording the same message, error
        /// count and row entry as the rights checks; callers must stop the row on null.
        /// </summary>
        public FieldValue GetDomainFieldValue(FieldValueCollection fieldValueCollection, string rowLine, int displayedRowId, IMessageList messageContainer, StatisticalImportResult statisticalImportResult, long scheduleMessageRightMetadata)
        {


            var domainFieldValue = fieldValueCollection.GetList().FirstOrDefault(f => f.Field.IsDomainIdField);

            if (domainFieldValue == null)
            {
                var errorMessage = "An error occurred during populate the domain field value";

                messageContainer.Add(new MetadataImportMessage(MessageLevelEnum.WarningError, errorMessage, rowLine, displayedRowId));
                statisticalImportResult.AddError();
                statisticalImportResult.ErrorMetadataInstance.Add(new ScheduleExecutionResultsManagementService.ScheduleExecutionResultBase(displayedRowId.ToString(), scheduleMessageRightMetadata));

                Logger.Trace(errorMessage);
            }

            return domainFieldValue;
        }

        private bool CheckIfUserHasAnyRightOnMetadataTypeForDomain(string rowLine, int displayedRowId, MetadataType metadataType, IMessageList messageContainer, StatisticalImportResult statisticalImportResult, long scheduleMessageRightMetadata, ImportMetadataTypeRights userRightForMetadataDomain, long domainId)
        {
            // A missing entry means LoadingUserRights built no rights for this type and domain
            // pair.
            if (userRightForMetadataDomain == null)
            {
                var errorMessage = $"User Doesn't have any right for metadata type : {metadataType.InternalName} with ID : {metadataType.Id} in the domain : {domainId}";

                messageContainer.Add(new MetadataImportMessage(MessageLevelEnum.WarningError, errorMessage, rowLine, displayedRowId));
                statisticalImportResult.AddError();
                statisticalImportResult.ErrorMetadataInstance.Add(new ScheduleExecutionResultsManagementService.ScheduleExecutionResultBase(displayedRowId.ToString(), scheduleMessageRightMetadata));
                Logger.Trace(errorMessage);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Fails when the precomputed AllowReadOnCompositeKeyFields is false.
        /// </summary>
        private bool CheckUserReadRights(string rowLine, int displayedRowId, FieldValueCollection fieldValueCollection, MetadataType metadataType, IMessageList messageContainer, StatisticalImportResult statisticalImportResult, long scheduleMessageRightMetadata, ImportMetadataTypeRights userRightForMetadataDomain, long domainId)
        {


            // When any composite-key, non-domain field is unreadable, the row is rejected. The message
            // lists the unreadable composite-key fields.
            if (!userRightForMetadataDomain.AllowReadOnCompositeKeyFields)
            {
                //If user doesn't have read rights on composite key, ignore the row


                var fieldWithoutReadRightOnCompositeKey = fieldValueCollection.GetList()
                    .Select(fv => fv.Field)
                    .Where(f => f.IsPartOfCompositeKey && !f.IsDomainIdField)
                     .Except(userRightForMetadataDomain.ReadableFields);

                // Lists the row's composite-key fields, domain field excluded, that are absent
                // from ReadableFields, compared with Field's own equality.
                var notReadableField = string.Join(",", fieldWithoutReadRightOnCompositeKey.Select(f => f.InternalName));

                var errorMessage = $"User Doesn't have read right on field(s) {notReadableField} for metadata type : {metadataType.InternalName} in the domain : {domainId}";

                messageContainer.Add(new MetadataImportMessage(MessageLevelEnum.WarningError, errorMessage, rowLine, displayedRowId));
                statisticalImportResult.AddError();
                statisticalImportResult.ErrorMetadataInstance.Add(new ScheduleExecutionResultsManagementService.ScheduleExecutionResultBase(displayedRowId.ToString(), scheduleMessageRightMetadata));

                Logger.Trace(errorMessage);
                return false;

            }
            return true;
        }

        /// <summary>
        /// Builds one rights entry per pair of ancestry metadata type and domain. Only rights that
        /// allow reading on those types count, and the domain list is gathered across all types, so
        /// each type is paired with every domain found. The structure service returns the fields
        /// visible to the role ids of that pair.
        /// </summary>
        public List<ImportMetadataTypeRights> LoadingUserRights(List<DomainRoleMetadataRights> domainRoleMetadataRights, List<MetadataType> metadataTypesForAncestry, MetadataType importedMetadataType = null, bool createParentOption = false)
        {
            var listImportMetadataTypeRights = new List<ImportMetadataTypeRights>();

            var importedMetadataDataTypeId = importedMetadataType?.Id;
            var userRightsForMetadataTypes = domainRoleMetadataRights.Where(u => metadataTypesForAncestry.Any(a => a.Id == u.MetadataTypeId) && u.AllowRead).ToList();

            var userDomainIds = userRightsForMetadataTypes.Select(r => r.DomainId).Distinct().ToList();

            foreach (var metadataType in metadataTypesForAncestry)
            {
                foreach (var domainId in userDomainIds)
                {
                    // The role list holds only roles granted for this exact type and domain.
                    var roleIds = userRightsForMetadataTypes.Where(r => r.MetadataTypeId == metadataType.Id && r.DomainId == domainId).Select(r => r.RoleId.GetValueOrThrow()).ToList();
                    var structure = _structureService.GetMetadataStructureForRights(new MetadataStructureParameters(
                    metadataType,
                    true,
                    FieldVisibilityFilter.ShowAll,
                    CategoryVisibilityFilter.ShowAll), roleIds, true);

                    // Composite-key, non-domain fields are taken as the composite key fields for the
                    // read check.
                    var compositKeyField = structure.AllFields().Where(f => f.IsPartOfCompositeKey && !f.IsDomainIdField);
                    // AllowReadOnCompositeKeyFields below is true when every non-domain
                    // composite-key field is readable, and also when there are none.
                    var readableFields = structure.AllReadableFields().ToList();
                    var importMetadataTypeRights = new ImportMetadataTypeRights
                    {
                        MetadataTypeId = metadataType.Id.GetValueOrThrow("Impossible to retrieve the metadataType ID for : " + metadataType.InternalName),
                        DomainId = domainId.GetValueOrThrow("Impossible to retrieve the domain ID"),
                        ReadableFields = readableFields,
                        AllowReadOnCompositeKeyFields = compositKeyField.All(f => readableFields.Contains(f)),
                    };


                    // Writable fields are loaded only for the imported type, or for every type
                    // when createParentOption is set; otherwise they are left unassigned here.
                    if (createParentOption || (metadataType.Id == importedMetadataDataTypeId))
                    {
                        var writableFields = structure.AllWritableFields().ToList();
                        importMetadataTypeRights.WritableFields = writableFields;

                    }



                    listImportMetadataTypeRights.Add(importMetadataTypeRights);
                }
            }

            return listImportMetadataTypeRights;
        }
        /// <summary>
        /// On update only (isCreation false), drops values of fields that are not editable or are
        /// insert-only, while domain and composite-key fields always stay. Each dropped field is
        /// reported as "label;row" under scheduleMessageNotEditableField, against the metadata
        /// instance when one is given and against the association instance otherwise. On creation
        /// nothing is removed.
        /// </summary>
        public FieldValueCollection RemovingValuesForNonEditableFields(FieldValueCollection fieldValueCollection, bool isCreation, int displayedRowId, StatisticalImportResult statisticalImportResult, long scheduleMessageNotEditableField, MetadataInstance metadataInstance = null, AssociationInstance associationInstance = null)
        {
            List<FieldValue> listFieldValuesToRemove = new List<FieldValue>();
            foreach (var fv in fieldValueCollection.GetList())
            {
                if (!fv.Field.IsDomainIdField && !fv.Field.IsPartOfCompositeKey)
                {
                    if (!fv.Field.IsEditable || fv.Field.InsertOnly)
                    {
                        if (!isCreation)
                        {
                            listFieldValuesToRemove.Add(fv);
                        }

                    }
                }
            }

            // Removal follows the scan so the collection is not changed while its list is being
            // walked.
            foreach (var fieldValue in listFieldValuesToRemove)
            {
                fieldValueCollection.RemoveValue(fieldValue);

                // Example: a field labelled "Status" on displayed row 8 gives "Status;8".
                var message = fieldValue.Field.GetLabel() + ";" + displayedRowId;
                if (metadataInstance != null)
                {
                    var scheduleExecutionResultMetadata = new ScheduleExecutionResultsManagementService.ScheduleExecutionResultBase(message, scheduleMessageNotEditableField, metadataInstance);
                    statisticalImportResult.InformationMetadata.Add(scheduleExecutionResultMetadata);
                }
                else
                {
                    var scheduleExecResAssociation = new ScheduleExecutionResultsManagementService.ScheduleExecutionResultBase(message, scheduleMessageNotEditableField, associationInstance);
                    statisticalImportResult.InformationAssociation.Add(scheduleExecResAssociation);
                }
            }

            return fieldValueCollection;
        }

        /// <summary>
        /// Fills values the file leaves empty. Predefined-list fields get their list's default
        /// choice on creation, with no rights check. Other fields get their InitialValue when the
        /// user can write the field for this type and domain, and the row is a creation with
        /// EnableInitialValueUsage, or an update with RefreshInitialValueOnUpdate on a field that
        /// is not insert-only. A value already present is kept.
        /// </summary>
        public FieldValueCollection AddingValuesForAutomaticFields(MetadataType metadataType, FieldValueCollection fieldValueCollection, MetadataMappingRule mappingRules, bool isCreation, List<ImportMetadataTypeRights> userRights, long domainId, ILanguage targetLanguage = null)
        {

            foreach (var fieldMappingRule in mappingRules.Fields)
            {
                // The rights entry is matched on type, domain and the field object itself.
                bool isUserRightFoUserWritable = userRights.Any(r => r.MetadataTypeId == metadataType.Id && r.DomainId == domainId && r.WritableFields.Contains(fieldMappingRule.Field));

                if (fieldMappingRule.Field.DataType.IsPredefinedList())
                {
                    AddingDefaultValueForPredefinedList(metadataType, fieldValueCollection, isCreation, domainId, targetLanguage, fieldMappingRule);
                }
                else
                {
                    if (isUserRightFoUserWritable)
                    {
                        if ((isCreation && fieldMappingRule.Field.EnableInitialValueUsage) || (!isCreation && fieldMappingRule.Field.RefreshInitialValueOnUpdate && !fieldMappingRule.Field.InsertOnly))
                        {
                            var metadataFieldValue = fieldValueCollection.GetList().FirstOrDefault(fv => fv.FieldId == fieldMappingRule.Field.Id);


                            if (metadataFieldValue == null || string.IsNullOrEmpty(metadataFieldValue.Value))
                            {
                                if (!string.IsNullOrEmpty(fieldMappingRule.Field.InitialValue))
                                {
                                    var initialValue = fieldMappingRule.Field.InitialValue;

                                    // Example: InitialValue "Ref-{{F:42}}" renders field 42
                                    // through the tag manager and replaces "{{F:42}}" with the
                                    // result; text outside placeholders stays as written.
                                    foreach (Match match in RegexReplaceStoredValue.Matches(fieldMappingRule.Field.InitialValue))
                                    {
                                        var fieldId = Convert.ToInt64(match.Groups["id"].Value);
                                        var tagValue = _tagTransformationManager.RenderFieldTagDefinition(fieldId, fieldMappingRule.Field.DataType, false);
                                        initialValue = initialValue.Replace(match.Groups["data"].Value, tagValue);
                                    }
                                    var fieldValue = _fieldValueFactory.Create(metadataType, fieldMappingRule.Field, initialValue, null, targetLanguage, null);
                                    // No user id is passed here, unlike for values read from
                                    // cells.
                                    fieldValueCollection.AddOrUpdate(fieldValue, null);

                                }
                            }
                        }
                    }
                }
            }


            return fieldValueCollection;
        }

        /// <summary>
        /// On creation, when the row has no value, takes the value list from the field-domain
        /// properties, preferring the entry for this domain over the default entry with null
        /// DomainId, and stores the list's first IsDefault choice. Example: entries for domain 7
        /// and null; domainId 7 uses the domain 7 list, while domainId 9 falls back to the null
        /// entry.
        /// </summary>
        private void AddingDefaultValueForPredefinedList(MetadataType metadataType, FieldValueCollection fieldValueCollection, bool isCreation, long domainId, ILanguage targetLanguage, FieldColumnMappingRule fieldMappingRule)
        {
            var metadataFieldValue = fieldValueCollection.GetList().FirstOrDefault(fv => fv.FieldId == fieldMappingRule.Field.Id);

            if (isCreation)
            {


                if (metadataFieldValue == null || string.IsNullOrEmpty(metadataFieldValue.Value))
                {
                    var fieldDomainProperties = _fieldDomainPropertiesService.FindByFieldId(fieldMappingRule.Field.Id.Value).ToList();

                    // Descending order puts a null DomainId last, so a domain-specific entry is
                    // found first when both exist.
                    if (fieldDomainProperties.Any())
                    {
                        // Attention DomainId can be null => get default domainProperties
                        var fieldDomainPropertyId = fieldDomainProperties.OrderByDescending(fdp => fdp.DomainId).FirstOrDefault(fdp => fdp.DomainId == domainId || fdp.DomainId == null)?.ValueListId;

                        if (fieldDomainPropertyId != null)
                        {
                            var valueListChoice = _valueListChoiceService.GetAllByValueListId(fieldDomainPropertyId.Value).FirstOrDefault(v => v.IsDefault);

                            if (valueListChoice != null)
                            {
                                // The choice id goes in brackets, so choice 15 is stored as
                                // "[15]".
                                var fieldValue = _fieldValueFactory.Create(metadataType, fieldMappingRule.Field, $"[{valueListChoice.Id}]", null, targetLanguage, null);
                                fieldValueCollection.AddOrUpdate(fieldValue, null);

                            }
                        }
                    }
                }
            }
        }
    }
}
