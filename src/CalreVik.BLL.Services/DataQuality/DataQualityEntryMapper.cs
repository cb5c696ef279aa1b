/*
 * Converts between data quality association instances and the flat DataQualityEntry and
 * DataQualityThresholdEntry objects, in both directions. InitializeDefinition looks up the
 * QualityValue, QualityDate and Comment fields of a definition and caches them in instance fields,
 * and LoadQualityEntry reads entries through those cached fields, so it must be called first for
 * the definition of the associations being read. LoadQualityThreshold finds the association that
 * links a control to an information metadata and hands it to LoadQualityThresholdFromAssociation,
 * which reads the threshold fields. LoadAssociationInstance goes the other way, building a new
 * in-memory association instance from an entry and computing its composite key.
 */
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Collections.Extends;
using CalreVik.BLL.Core.Criteria.Meta;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Meta.Abstractions;
using CalreVik.BLL.Core.Entities.ValueLists;
using CalreVik.BLL.Core.Factories.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Core.Services.Abstractions.Workflows;
using CalreVik.BLL.Services.Associations.DefinitionSearch;
using CalreVik.BLL.Services.Associations.Structure;
using CalreVik.BLL.Services.DataQuality.Threshold;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.Meta.CompositeKey;
using CalreVik.Contracts.Constants.DataQuality;
using CalreVik.Framework.Exceptions.Functional;
using System;
using System.Linq;
using Field = CalreVik.BLL.Core.Entities.Meta.Field;
using DataQualityThresholdEntry = CalreVik.BLL.Services.DataQuality.Threshold.DataQualityThresholdEntry;

namespace CalreVik.BLL.Services.DataQuality
{
    public class DataQualityEntryMapper : IDataQualityEntryMapper
    {
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

        private readonly ITranslationContext _translationContext;
        private readonly IAssociationDefinitionStructureService _associationDefinitionStructureService;
        private readonly IAssociationDefinitionService _associationDefinitionService;
        private readonly IStateService _stateService;
        private readonly IFieldService _fieldService;
        private readonly IAssociationElementDefinitionService _associationElementDefinitionService;
        private readonly IMetadataInstanceService _metadataInstanceService;
        private readonly INavigationContextManager _navigationContextManager;
        private readonly FieldValueFactory _fieldValueFactory;
        private readonly IFieldValueEvaluator _fieldValueEvaluator;
        private readonly ICompositeKeyComputationService _compositeKeyComputationService;
        private readonly IAssociationInstanceElementService _associationInstanceElementService;
        private readonly IAssociationDefinitionSearchService _associationDefinitionSearchService;
        private readonly IAssociationInstanceService _associationInstanceService;

        /// <summary>
        /// Id of the definition whose fields are cached below; it stays null until the first
        /// successful InitializeDefinition.
        /// </summary>
        private long? _loadedDefinitionId;
        /// <summary>
        /// Cached by LoadFieldsDetails and read by LoadQualityEntry; they always belong to the
        /// definition in _loadedDefinitionId.
        /// </summary>
        private Field _qualityValueField;
        private Field _qualityDateField;
        /// <summary>
        /// May stay null, because LoadFieldsDetails requires only the value and date fields.
        /// </summary>
        private Field _commentField;

        public DataQualityEntryMapper(IAssociationDefinitionStructureService associationDefinitionStructureService,
            IFieldService fieldService,
            ITranslationContext translationContext,
            IAssociationDefinitionService associationDefinitionService,
            IStateService stateService,
            IAssociationElementDefinitionService associationElementDefinitionService,
            IMetadataInstanceService metadataInstanceService,
            FieldValueFactory fieldValueFactory,
            INavigationContextManager navigationContextManager,
            IFieldValueEvaluator fieldValueEvaluator,
            ICompositeKeyComputationService compositeKeyComputationService,
            IAssociationInstanceElementService associationInstanceElementService,
            IAssociationDefinitionSearchService associationDefinitionSearchService,
            IAssociationInstanceService associationInstanceService)
        {
            _translationContext = translationContext;
            _associationDefinitionStructureService = associationDefinitionStructureService;
            _translationContext = translationContext;
            _associationDefinitionService = associationDefinitionService;
            _stateService = stateService;
            _fieldService = fieldService;
            _associationElementDefinitionService = associationElementDefinitionService;
            _metadataInstanceService = metadataInstanceService;
            _fieldValueFactory = fieldValueFactory;
            _navigationContextManager = navigationContextManager;
            _fieldValueEvaluator = fieldValueEvaluator ?? throw new ArgumentNullException(nameof(fieldValueEvaluator));
            _compositeKeyComputationService = compositeKeyComputationService;
            _associationInstanceElementService = associationInstanceElementService;
            _associationDefinitionSearchService = associationDefinitionSearchService;
            _associationInstanceService = associationInstanceService;

            // The factory context is set once, from the active language and user at construction,
            // before any Create call in LoadAssociationInstance.
            _fieldValueFactory.SetContext(_navigationContextManager.ActiveLanguage, _navigationContextManager.User);
        }

        public void InitializeDefinition(AssociationDefinition associationDefinition)
        {
            // The structure is reloaded only when the definition differs from the cached one:
            // calls with id 5, 5, then 7 load, skip, then load again.
            if (!(_loadedDefinitionId == associationDefinition.Id))
            {
                // Only visible fields and categories are included, so a hidden QualityValue or
                // QualityDate field is not found and LoadFieldsDetails throws.
                var structure = _associationDefinitionStructureService
                    .GetAssociationDefinitionStructure(new AssociationDefinitionStructureParameters(associationDefinition, true,
                        FieldVisibilityFilter.ShowOnlyVisible, CategoryVisibilityFilter.ShowOnlyVisible));

                LoadFieldsDetails(structure);

                // The id is recorded only after LoadFieldsDetails succeeds, so a definition that
                // failed is looked up again, and fails again, on the next call.
                this._loadedDefinitionId = associationDefinition.Id;
            }
        }

        /// <summary>
        /// The fields are taken from the cached definition, not from
        /// qualityAssociation.AssociationDefinition, and nothing checks that the two match.
        /// </summary>
        public DataQualityEntry LoadQualityEntry(DataQualityAssociationInstance qualityAssociation)
        {
            DataQualityEntry entry = new DataQualityEntry();

            var associationMetadata = qualityAssociation.AssociationMetadata;
            // Each metadata slot takes the first match, and any of the three is null when the
            // association has no such metadata.
            entry.Campaign = associationMetadata.GetByMetadataTypeKey("Campaigns").FirstOrDefault();
            entry.Control = associationMetadata.GetByMetadataTypeKey("Controls").FirstOrDefault();
            entry.ObservedMetadata = associationMetadata.FirstOrDefault(m => !m.MetadataType.Is("Campaigns") && !m.MetadataType.Is("Controls"));

            entry.AssociationInstanceId = qualityAssociation.Association.Id;
            entry.AssociationDefinition = qualityAssociation.AssociationDefinition;

            FieldValue qualityValueValue = qualityAssociation.Association.FieldValues.GetActiveFieldValue(_qualityValueField, allowMissing: true);

            if (qualityValueValue != null)
            {

                // A value of 120 becomes 100 and 85.5 stays as it is; values below zero are not
                // raised, and a value that converts to null stays null, because null > 100 is
                // false.
                var value = (qualityValueValue.GetValueAs<double>(true));
                // Obtained measure should not be bigger than 100
                entry.QualityValue = value > 100 ? (double?)100 : value;
            }
            else
            {
                // A missing value is not an error; it is logged at debug level and the entry keeps
                // a null QualityValue.
                Logger.Debug("There was no value defined for QualityValue on entry " + qualityAssociation.Association.PrintableIdentifier);
                entry.QualityValue = null;
            }

            // Unlike the value, the date is mandatory: a missing date stops the mapping with an
            // exception that names the instance.
            FieldValue qualityDateValue = qualityAssociation.Association.FieldValues.GetActiveFieldValue(_qualityDateField, null, false);

            if (qualityDateValue != null)
            {
                // If the stored value converts to null, .Value throws InvalidOperationException.
                entry.QualityDate = qualityDateValue.GetValueAs<DateTime>().Value;
            }
            else
            {
                throw new Exception("There was no date defined for QualityDate on entry " + qualityAssociation.Association.PrintableIdentifier);
            }

            // The comment is read only when the definition has a Comment field. It uses the
            // translation language, falling back to the application's default language; when
            // neither has a value it is left null.
            if (_commentField != null)
            {
                entry.Comment = qualityAssociation.Association.FieldValues.GetActiveFieldValueWithFallbackLanguage(_commentField
                    , _translationContext.GetTranslationLanguageId()
                    , _translationContext.GetDefaultApplicationLanguageId(), allowMissing: true)?.Value;
            }


            return entry;
        }

        public DataQualityThresholdEntry LoadQualityThreshold(MetadataInstance control, MetadataInstance information)
        {
            // The association ids are collected for each side, so that only associations
            // containing both metadata are kept.
            var associationInstancesControl = _associationInstanceElementService.GetByMetadataIds(new() { control.Id.Value }).Select(aie => aie.AssociationId.Value);
            var associationInstancesInformation = _associationInstanceElementService.GetByMetadataIds(new() { information.Id.Value }).Select(aie => aie.AssociationId.Value);

            // For example, a control in associations {1, 2, 3} and an information in {2, 3, 4}
            // give {2, 3}; Intersect also drops duplicate ids.
            var idList = associationInstancesControl.Intersect(associationInstancesInformation).ToList();

            // Of the shared associations, only the first one whose definition is the neutral
            // definition for the two metadata types is used.
            var associationDefinition = _associationDefinitionSearchService.GetNeutralAssociationDefinitionFor(control.MetadataType, information.MetadataType);

            var associationInstance = _associationInstanceService.GetByIdsFromDataBase(idList)
                .FirstOrDefault(ai => ai.AssociationDefinitionId == associationDefinition.Id);

            if (associationInstance == null)
            {
                // When no such association exists, the not-found case is reported as
                // ArgumentNullException, so callers must catch that type.
                throw new ArgumentNullException("associationInstance", $"no association found between control (id: {control.Id}) and information (id: {information.Id})");
            }

            return LoadQualityThresholdFromAssociation(associationInstance);
        }

        /// <summary>
        /// Unlike InitializeDefinition, this fetches the structure on every call, caches nothing
        /// and applies no visibility filter. A missing field value gives a null threshold value,
        /// and a missing type value gives Undefined.
        /// </summary>
        public DataQualityThresholdEntry LoadQualityThresholdFromAssociation(AssociationInstance associationInstance)
        {
            var structure = _associationDefinitionStructureService.GetAssociationDefinitionStructure(
                new AssociationDefinitionStructureParameters(associationInstance?.AssociationDefinition, true));
            var qualityThresholdField = structure.FindField("ThresholdValue");
            var optimumQualityThresholdField = structure.FindField("OptimumThresholdValue");
            var qualityThresholdTypeField = structure.FindField("ThresholdType");
            // The threshold fields are translated fields: read as the comment is, in the translation language or else the
            // application's default language.
            long? language = _translationContext.GetTranslationLanguageId(), defaultLanguage = _translationContext.GetDefaultApplicationLanguageId();
            var qualityThresholdFieldValue = associationInstance.FieldValues.GetActiveFieldValueWithFallbackLanguage(qualityThresholdField, language, defaultLanguage, true);
            var optimumQualityThresholdValue = associationInstance.FieldValues.GetActiveFieldValueWithFallbackLanguage(optimumQualityThresholdField, language, defaultLanguage, true);
            var qualityThresholdTypeFieldValue = associationInstance.FieldValues.GetActiveFieldValueWithFallbackLanguage(qualityThresholdTypeField, language, defaultLanguage, true)?.Value;
            // The stored type value is mapped back to its list choices, and only the first is used
            // to read its internal name.
            var lovForQualityThresholdField = _fieldValueEvaluator.GetListChoicesForServerValue(qualityThresholdTypeField, qualityThresholdTypeFieldValue)?.FirstOrDefault();

            // Only the two known list-choice names give a direction; a missing type value or any
            // other choice gives Undefined.
            DataQualityThresholdTypeEnum type = lovForQualityThresholdField?.InternalName switch
            {
                "ascendingListChoice" => DataQualityThresholdTypeEnum.Ascending,
                "descendingListChoice" => DataQualityThresholdTypeEnum.Descending,
                _ => DataQualityThresholdTypeEnum.Undefined,
            };

            // ThresholdValue and OptimumThresholdValue are null when their fields hold no value.
            return new DataQualityThresholdEntry()
            {
                ThresholdType = type,
                ThresholdValue = qualityThresholdFieldValue?.GetValueAs<double>(true),
                OptimumThresholdValue = optimumQualityThresholdValue?.GetValueAs<double>(true)
            };
        }

        /// <summary>
        /// Builds an unsaved instance: its definition id, three elements (control, campaign and
        /// observed metadata) and three field values. Control, Campaign and ObservedMetadata must
        /// all be set, or reading their Id throws NullReferenceException.
        /// </summary>
        public AssociationInstance LoadAssociationInstance(DataQualityEntry dataQualityEntry)
        {
            var qualityAssociationDefinition = dataQualityEntry.AssociationDefinition;

            var associationInstance = new AssociationInstance(_translationContext, _associationDefinitionService
            , _fieldService, _stateService)
            {
                AssociationDefinitionId = qualityAssociationDefinition.Id
            };

            var structure = _associationDefinitionStructureService
              .GetAssociationDefinitionStructure(new AssociationDefinitionStructureParameters(qualityAssociationDefinition,
                  true, FieldVisibilityFilter.ShowOnlyVisible, CategoryVisibilityFilter.ShowOnlyVisible));

            // Each element's definition is matched by the metadata's type id, and it is null when
            // the structure has no element of that type.
            var controlElement = new AssociationInstanceElement(_associationElementDefinitionService, _metadataInstanceService)
            {
                MetadataId = dataQualityEntry.Control.Id,
                AssociationElementDefinitionId = structure.ElementDefinitions.FindByMetadataTypeId(dataQualityEntry.Control.MetadataTypeId)?.Id
            };

            associationInstance.InstanceElements.Add(controlElement);

            var campaignElement = new AssociationInstanceElement(_associationElementDefinitionService, _metadataInstanceService)
            {
                MetadataId = dataQualityEntry.Campaign.Id,
                AssociationElementDefinitionId = structure.ElementDefinitions.FindByMetadataTypeId(dataQualityEntry.Campaign.MetadataTypeId)?.Id
            };

            associationInstance.InstanceElements.Add(campaignElement);

            var observedMetadataElement = new AssociationInstanceElement(_associationElementDefinitionService, _metadataInstanceService)
            {
                MetadataId = dataQualityEntry.ObservedMetadata.Id,
                AssociationElementDefinitionId = structure.ElementDefinitions.FindByMetadataTypeId(dataQualityEntry.ObservedMetadata.MetadataTypeId)?.Id
            };

            associationInstance.InstanceElements.Add(observedMetadataElement);

            // Only the date part is stored, so an entry stamped 14:30 is saved at midnight of the
            // same day.
            var qualityDateFieldValue = _fieldValueFactory.Create(associationInstance, "QualityDate", dataQualityEntry.QualityDate.Date);
            var qualityValueFieldValue = _fieldValueFactory.Create(associationInstance, "QualityValue", dataQualityEntry.QualityValue);
            var commentFieldValue = _fieldValueFactory.Create(associationInstance, "Comment", dataQualityEntry.Comment);

            // Each value is added, or replaces an existing one, under the current user's id.
            associationInstance.FieldValues.AddOrUpdate(qualityDateFieldValue, _navigationContextManager.UserId);
            associationInstance.FieldValues.AddOrUpdate(qualityValueFieldValue, _navigationContextManager.UserId);
            associationInstance.FieldValues.AddOrUpdate(commentFieldValue, _navigationContextManager.UserId);

            // This must run after all elements and field values are added, because the key is
            // computed from both.
            ComputeCompositeKey(associationInstance);

            return associationInstance;
        }

        /// <summary>
        /// On failure the CompositeKey is left unset and only a warning is logged; no exception
        /// reaches the caller.
        /// </summary>
        private void ComputeCompositeKey(AssociationInstance associationInstance)
        {
            CompositeKeyResult result = _compositeKeyComputationService.ComputeKey(associationInstance.FieldValues, associationInstance.InstanceElements);

            if (result.ComputationSuccess)
            {
                associationInstance.CompositeKey = result.HashedKey;
            }
            else
            {
                // The log names the first element that is neither a control nor a campaign, which
                // is the observed metadata built by LoadAssociationInstance.
                var failedElement = associationInstance.InstanceElements.FirstOrDefault(ie => ie.Metadata.MetadataType.InternalName != "Controls"
                  && ie.Metadata.MetadataType.InternalName != "Campaigns");
                Logger.Warn("An error occured during the composite key computation for data quality result of " + failedElement.Metadata.GetMainLabel());
            }
        }

        /// <summary>
        /// QualityValue and QualityDate are required and cause a FunctionalException with the
        /// DataQuality code when missing; Comment is optional.
        /// </summary>
        private void LoadFieldsDetails(AssociationDefinitionStructure structure)
        {
            _qualityValueField = structure.FindField("QualityValue");
            _qualityDateField = structure.FindField("QualityDate");
            _commentField = structure.FindField("Comment");

            if (_qualityValueField == null || _qualityDateField == null)
            {
                throw new FunctionalException(FunctionalExceptionCodesEnum.DataQuality, "Unable to extract from " + structure.AssociationDefinition.PrintableIdentifier + " the fields required to process it as a DataQuality association");
            }
        }
    }
}
