/*
 * Creates, updates and soft-deletes field definitions that belong either to a metadata type or to
 * an association definition. It keeps each category's display orders without gaps, assigns default
 * weights, and writes names and descriptions into translations. Create and Update first run their
 * checks (homonyms, predefined-list defaults, composite key, reference target) and then persist
 * through SaveField, which fills a missing weighting, cascades logical deletion to the field's
 * values and stamps tracking data before saving. Callers get a FieldManagementResult status code;
 * Create, Update and FieldDelete catch every exception and map it to an error status. Deleting a
 * metadata-type field also deletes the user-deletable fields that reference it, by calling
 * FieldDelete again for each one.
 */
using Autofac;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Collections.Fields;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Meta.Abstractions;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Entities.ValueLists;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Core.Services.Abstractions.ValueList;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.Abstractions.ReferenceFieldTransformationManager;
using CalreVik.BLL.Services.Associations.InstanceSearch;
using CalreVik.BLL.Services.Globalization;
using CalreVik.BLL.Services.Licence;
using CalreVik.BLL.Services.Meta.InstanceSearch;
using CalreVik.BLL.Services.ValueLists.FieldDomainProperties;
using CalreVik.Framework.CustomType;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.Extensions;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.BLL.Services.Meta.Fields
{
    /// <summary>
    /// Class FieldsManagementService.
    /// </summary>
    /// <seealso cref="IFieldsManagementService" />
    /// <inheritdoc />
    public class FieldsManagementService : IFieldsManagementService
    {
        /// <summary>
        /// The logger
        /// </summary>
        private static readonly NLog.ILogger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// The field service
        /// </summary>
        private readonly IFieldService _fieldService;
        /// <summary>
        /// The translation update service
        /// </summary>
        private readonly ITranslationUpdateService _translationUpdateService;
        /// <summary>
        /// The navigation context manager
        /// </summary>
        private readonly INavigationContextManager _navigationContextManager;
        /// <summary>
        /// The default field factory
        /// </summary>
        private readonly DefaultFieldFactory _defaultFieldFactory;
        /// <summary>
        /// The field value service
        /// </summary>
        private readonly Lazy<IFieldValueService> _fieldValueService;
        /// <summary>
        /// The language service
        /// </summary>
        private readonly ILanguageService _languageService;
        /// <summary>
        /// The entity translation provider
        /// </summary>
        private readonly IEntityTranslationProvider _entityTranslationProvider;
        /// <summary>
        /// The data type service
        /// </summary>
        private readonly IDataTypeService _dataTypeService;
        /// <summary>
        /// The field category service
        /// </summary>
        private readonly IFieldCategoryService _fieldCategoryService;
        /// <summary>
        /// The value list service
        /// </summary>
        private readonly IValueListService _valueListService;
        /// <summary>
        /// The field domain properties management service
        /// </summary>
        private readonly IFieldDomainPropertiesManagementService _fieldDomainPropertiesManagementService;
        /// <summary>
        /// The metadata type service
        /// </summary>
        private readonly IMetadataTypeService _metadataTypeService;
        /// <summary>
        /// The field domain properties service
        /// </summary>
        private readonly IFieldDomainPropertiesService _fieldDomainPropertiesService;
        /// <summary>
        /// The reference field transformation manager
        /// </summary>
        private readonly IReferenceFieldTransformationManager _referenceFieldTransformationManager;
        /// <summary>
        /// The metadata instance search service
        /// </summary>
        private readonly IMetadataInstanceSearchService _metadataInstanceSearchService;
        /// <summary>
        /// The metadata instance service
        /// </summary>
        private readonly IMetadataInstanceService _metadataInstanceService;
        /// <summary>
        /// The value list choice service
        /// </summary>
        private readonly IValueListChoiceService _valueListChoiceService;
        /// <summary>
        /// The association definition service
        /// </summary>
        private readonly IAssociationDefinitionService _associationDefinitionService;
        /// <summary>
        /// The association instance search service
        /// </summary>
        private readonly IAssociationInstanceSearchService _associationInstanceSearchService;
        /// <summary>
        /// The association instance service
        /// </summary>
        private readonly IAssociationInstanceService _associationInstanceService;
        /// <summary>
        /// The weight service
        /// </summary>
        private readonly IWeightService _weightService;
        /// <summary>
        /// The licence management service
        /// </summary>
        private readonly ILicenceManagementService _licenceManagementService;

        /// <summary>
        /// Initializes a new instance of the <see cref="FieldsManagementService"/> class.
        /// </summary>
        /// <param name="fieldService">The field service.</param>
        /// <param name="translationUpdateService">The translation update service.</param>
        /// <param name="navigationContextManager">The navigation context manager.</param>
        /// <param name="defaultFieldFactory">The default field factory.</param>
        /// <param name="languageService">The language service.</param>
        /// <param name="entityTranslationProvider">The entity translation provider.</param>
        /// <param name="dataTypeService">The data type service.</param>
        /// <param name="fieldCategoryService">The field category service.</param>
        /// <param name="valueListService">The value list service.</param>
        /// <param name="fieldDomainPropertiesManagementService">The field domain properties management service.</param>
        /// <param name="metadataTypeService">The metadata type service.</param>
        /// <param name="fieldDomainPropertiesService">The field domain properties service.</param>
        /// <param name="referenceFieldTransformationManager">The reference field transformation manager.</param>
        /// <param name="metadataInstanceSearchService">The metadata instance search service.</param>
        /// <param name="metadataInstanceService">The metadata instance service.</param>
        /// <param name="valueListChoiceService">The value list choice service.</param>
        /// <param name="associationDefinitionService">The association definition service.</param>
        /// <param name="associationInstanceSearchService">The association instance search service.</param>
        /// <param name="associationInstanceService">The association instance service.</param>
        /// <param name="weightService">The weight service.</param>
        /// <param name="licenceManagementService">The licence management service.</param>
        public FieldsManagementService(IFieldService fieldService, ITranslationUpdateService translationUpdateService,
                                       INavigationContextManager navigationContextManager,
                                       DefaultFieldFactory defaultFieldFactory, ILanguageService languageService,
                                       IEntityTranslationProvider entityTranslationProvider,
                                       IDataTypeService dataTypeService, IFieldCategoryService fieldCategoryService,
                                       IValueListService valueListService,
                                       IFieldDomainPropertiesManagementService fieldDomainPropertiesManagementService, 
                                       IMetadataTypeService metadataTypeService, 
                                       IFieldDomainPropertiesService fieldDomainPropertiesService,
                                       IReferenceFieldTransformationManager referenceFieldTransformationManager,
                                       IMetadataInstanceSearchService metadataInstanceSearchService,
                                       IMetadataInstanceService metadataInstanceService,
                                       IValueListChoiceService valueListChoiceService,
                                       IAssociationDefinitionService associationDefinitionService,
                                       IAssociationInstanceSearchService associationInstanceSearchService,
                                       IAssociationInstanceService associationInstanceService,
                                       IWeightService weightService,
                                       ILicenceManagementService licenceManagementService)
        {
            _fieldService = fieldService;
            _translationUpdateService = translationUpdateService;
            _navigationContextManager = navigationContextManager;
            _defaultFieldFactory = defaultFieldFactory;
            _languageService = languageService;
            _entityTranslationProvider = entityTranslationProvider;
            _dataTypeService = dataTypeService;
            _fieldCategoryService = fieldCategoryService;
            _valueListService = valueListService;
            _fieldDomainPropertiesManagementService = fieldDomainPropertiesManagementService;
            _metadataTypeService = metadataTypeService;
            _fieldDomainPropertiesService = fieldDomainPropertiesService;
            _referenceFieldTransformationManager = referenceFieldTransformationManager;
            _metadataInstanceSearchService = metadataInstanceSearchService;
            _metadataInstanceService = metadataInstanceService;
            _valueListChoiceService = valueListChoiceService;
            _associationDefinitionService = associationDefinitionService;
            _associationInstanceSearchService = associationInstanceSearchService;
            _associationInstanceService = associationInstanceService;
            _weightService = weightService;
            _licenceManagementService = licenceManagementService;
            // Resolved from the global container on the first `.Value` access instead of being
            // injected, so nothing is resolved until SaveField saves a field flagged for deletion.
            _fieldValueService = new Lazy<IFieldValueService>(() => DependencyLocator.Container.Resolve<IFieldValueService>());
        }

        /// <inheritdoc />
        public FieldManagementResult FieldDelete(long id)
        {
            // The status, identifiers and flags are filled in step by step, and the same instance
            // is returned on every path.
            var resDel = new FieldManagementResult();
            var fieldToDelete = _fieldService.GetById(id, true);
            
            // The null-conditional keeps the log call working when the id matches no field; that
            // case then falls into the UndeletableField branch below.
            Logger.Debug("Attempt to delete existing field " + fieldToDelete?.PrintableIdentifier);

            // An unknown id and a field that exists but is not user-deletable both give
            // UndeletableField, and nothing is written to storage.
            if (fieldToDelete != null && fieldToDelete.UserDeletable)
            {
                try
                {
                    // Identity is copied before any check, so a CompositeKeyMandatory result still
                    // tells the caller which field and category it concerns.
                    resDel.FieldName = fieldToDelete.InternalName;
                    // `Id.Value` throws when the loaded field has no id; the catch below turns
                    // that into DeleteError.
                    resDel.FieldId = fieldToDelete.Id.Value;
                    resDel.FieldCategoryId = fieldToDelete.FieldCategoryId;

                    // Blocks deleting a metadata-type field when no other visible field of its
                    // type is in the composite key. For association fields the helper always
                    // returns true, so they are never blocked here.
                    if (!CompositeKeyContainsField(fieldToDelete))
                    {
                        resDel.FieldManagementResultEnum = FieldManagementResultEnum.CompositeKeyMandatory;
                        return resDel;
                    }

                    if (fieldToDelete.MetadataTypeId != null)
                    {
                        // Closes the gap left by the deleted field in its type and category.
                        // Example: with orders 1 to 5 and order 3 deleted, order 4 becomes 3 and
                        // order 5 becomes 4. Each shifted field is saved on its own through
                        // SaveField.
                        var linkedFields = _fieldService.GetAllOrdered().Where(f =>
                               f.MetadataTypeId == fieldToDelete.MetadataTypeId && f.FieldCategoryId == fieldToDelete.FieldCategoryId && f.DisplayOrder > fieldToDelete.DisplayOrder && !f.IsDeleted);
                        foreach (var field in linkedFields)
                        {
                            field.DisplayOrder = field.DisplayOrder - 1;
                            SaveField(field);
                        }
                        // Only metadata-type fields cascade. Every user-deletable field whose
                        // reference resolves to this field is deleted too.
                        FindDeleteParentFieldIfReferenced(fieldToDelete);
                    }
                    else if (fieldToDelete.AssociationDefinitionId != null)
                    {
                        // Same gap-closing shift, scoped to the association definition and
                        // category instead of the metadata type.
                        var linkedFields = _fieldService.GetAllOrdered().Where(f =>
                            f.AssociationDefinitionId == fieldToDelete.AssociationDefinitionId && f.FieldCategoryId == fieldToDelete.FieldCategoryId && f.DisplayOrder > fieldToDelete.DisplayOrder && !f.IsDeleted);
                        foreach (var field in linkedFields)
                        {
                            field.DisplayOrder = field.DisplayOrder - 1;
                            SaveField(field);
                        }
                    }

                    // Domain properties are removed physically before the field itself is marked,
                    // and only for predefined-list fields.
                    DeleteFieldDomainPropertiesRelatedToField(fieldToDelete);

                    // The current user id is recorded with the deletion mark; SaveField then
                    // cascades logical deletion to the field values if the field reports
                    // DeleteAtNextSave.
                    fieldToDelete.MarkForDeletion(_navigationContextManager.UserId);
                    // The deleted field gives up its position, which stays consistent with the
                    // shift applied to its former followers above.
                    fieldToDelete.DisplayOrder = null;
                    SaveField(fieldToDelete);
                    // Tells the caller to rebuild the portal menu only when the removed field was
                    // mandatory.
                    resDel.ReloadPortalMenu = fieldToDelete.IsMandatory;
                    resDel.FieldManagementResultEnum = FieldManagementResultEnum.DeleteSuccess;
                }
                catch (Exception ex)
                {
                    // Any failure after the deletable check, including failures while saving
                    // shifted fields, ends up here as DeleteError instead of being rethrown.
                    Logger.Error(ex, "Error while tring to delete the field with id : ", fieldToDelete.Id);
                    resDel.FieldManagementResultEnum = FieldManagementResultEnum.DeleteError;
                }
            }
            else
            {
                resDel.FieldManagementResultEnum = FieldManagementResultEnum.UndeletableField;
            }

            return resDel;
        }

        /// <summary>
        /// Saves the specified field.
        /// </summary>
        /// <param name="field">The field.</param>
        private void SaveField(Field field)
        {
            // A field saved with no weighting receives the default weight from its owner, data
            // type and name, so every saved field carries a WeightingId.
            if (!field.WeightingId.HasValue)
            {
                field.WeightingId = GetDefaultWeightForField(field).Id;
            }

            // When the field is flagged for deletion, all its values are loaded, marked with the
            // current user and bulk-saved before the field itself.
            if (field.DeleteAtNextSave)
            {
                Logger.Trace("Attempts to logical delete Field with id " + field.Id.ToString());
                // Throws when the field has no id, so this branch can only run for a field that
                // already exists in storage.
                List<FieldValue> fValues = _fieldValueService.Value.GetByFieldId(field.Id.GetValueOrThrow("Impossible to retrieve the fieldId"), true).ToList();
                fValues.ForEach(fv => fv.MarkForDeletion(_navigationContextManager.UserId));
                _fieldValueService.Value.BulkSaveList(fValues);
            }

            // Tracking properties are stamped with the navigation user right before the save, on
            // both the create and the update path.
            field.ManageTrackingProperties(_navigationContextManager.UserId);
            _fieldService.Save(field);
        }

        /// <summary>
        /// Gets the default weight for field.
        /// </summary>
        /// <param name="field">The field.</param>
        /// <returns>CalreVik.BLL.Core.Entities.Meta.Weight.</returns>
        private Weight GetDefaultWeightForField(Field field)
        {
            // "Ignore" is the fallback for association fields and for any data type other than
            // clear string, predefined list or FileAttachment.
            var weight = "Ignore";
            if (field.MetadataTypeId != null)
            {
                // The metadata type is loaded only when the data type qualifies, because the
                // weight depends on its category's family.
                if (field.DataType.IsClearString() || field.DataType.IsPredefinedList() || field.DataType.InternalName == "FileAttachment")
                {
                    var metadataType = _metadataTypeService.GetById(field.MetadataTypeId.Value);

                    // Example: the main label of a type in the Functional family gets Important.
                    // The Description field of a Functional type, or the main label of a Technical
                    // type, gets Normal (`&&` binds tighter than `||`). Any other qualifying field
                    // gets Low.
                    if (field.IsMainLabel && metadataType.MetadataCategory.MetadataFamily.InternalName == "Functional")
                    {
                        weight = "Important";
                    }
                    else if (field.InternalName == "Description" && metadataType.MetadataCategory.MetadataFamily.InternalName == "Functional" ||
                        field.IsMainLabel && metadataType.MetadataCategory.MetadataFamily.InternalName == "Technical")
                    {
                        weight = "Normal";
                    }
                    else
                    {
                        weight = "Low";
                    }
                }
            }

            // Only the Id of the weight returned for the chosen name is used, by SaveField.
            return _weightService.GetByName(weight);
        }

        /// <summary>
        /// Deletes the field domain properties related to field.
        /// </summary>
        /// <param name="fieldToDelete">The field to delete.</param>
        private void DeleteFieldDomainPropertiesRelatedToField(Field fieldToDelete)
        {
            // Only predefined-list fields have domain properties, which Create saves to link the
            // field to its value list. Other data types have nothing to remove.
            if (fieldToDelete.DataType.Is("PredefinedList"))
            {
                // `GetValueOrThrow` throws when the field has no id; in FieldDelete that is caught
                // and turned into DeleteError.
                var fieldDomainProperties = _fieldDomainPropertiesService.FindByFieldId(fieldToDelete.Id.GetValueOrThrow("field id is null")).ToList();
                _fieldDomainPropertiesService.DeleteListPhysical(fieldDomainProperties);
            }
        }

        /// <inheritdoc />
        public IEnumerable<FieldManagementResult> FieldsDelete(List<long> listId)
        {
            // Each id is deleted independently and its result is added in input order. Because
            // FieldDelete catches its own errors, one failing id does not stop the rest.
            var results = new List<FieldManagementResult>();

            foreach (var fieldId in listId)
            {
                // An empty list gives an empty result list and no storage access.
                results.Add(FieldDelete(fieldId));
            }

            return results;
        }

        /// <inheritdoc />
        public FieldManagementResult Create(Field field, string fieldFrenchName = null, string fieldFrenchDescription = null, string fieldEnglishName = null, string fieldEnglishDescription = null, bool isDefaultCreation = false, bool userDeletable = true, long? valueListId = null, IUserInfos user = null)
        {
            var result = new FieldManagementResult();
            try
            {
                // The label is taken from the internal name before the quote replacement, so the
                // label keeps the quote. Example: "Client's code" keeps that label but gets the
                // internal name "Client s code".
                field.Label = field.InternalName;
                //the field label contains quote. An SQL exception is raised during the CREATE TABLE because DataBase must generate a field name with the internal name and the quote lead to syntax error.
                field.SetInternalFields(field.InternalName.Replace("'", " "), field.InternalDescription);

                // IsNew only changes the log message; creation and update go through the same path
                // below.
                if (field.IsNew)
                {
                    Logger.Debug("Attempt to create new field " + field.PrintableIdentifier);
                }
                else
                {
                    Logger.Debug("Attempt to update existing field " + field.PrintableIdentifier);
                }

                // Always null when it reaches the helper, which overwrites it with any homonym it
                // finds.
                Field existingField = null;

                // Must run before the checks below because it both finds a same-named field and
                // sets DisplayOrder on the in-memory field; nothing is persisted until SaveField.
                existingField = SetDisplayOrderForTheNewField(field, isDefaultCreation, existingField);

                // A predefined-list field cannot be created without a value list. This check runs
                // before the duplicate check, so a missing list is reported even for a homonym.
                if (field.DataType.InternalName == "PredefinedList")
                {
                    if (valueListId == null)
                    {
                        Logger.Error("Seleted value list id was null");

                        result.FieldName = field.InternalName;
                        result.FieldManagementResultEnum = FieldManagementResultEnum.AnyPredefinedListSelect;

                        return result;
                    }

                    // A mandatory predefined list needs at least one choice flagged IsDefault,
                    // otherwise NeedPredefinedListWithDefaultValue is returned without saving.
                    if (field.IsMandatory)
                    {
                        if (!_valueListChoiceService.GetAllByValueListId(valueListId.Value).Any(x => x.IsDefault))
                        {
                            Logger.Error("value list have not default value, not possible save field because is mandatory");
                            result.FieldManagementResultEnum = FieldManagementResultEnum.NeedPredefinedListWithDefaultValue;
                            result.FieldName = field.InternalName;
                            return result;
                        }
                    }
                }

                // A same-named field in the same type or definition stops creation, and the result
                // carries the existing field's id instead of a new one.
                if (existingField != null)
                {
                    result.FieldManagementResultEnum = FieldManagementResultEnum.AlreadyExist;
                    result.FieldName = field.InternalName;
                    result.FieldId = existingField.Id;
                    return result;
                }

                // Applied just before the save, so it replaces any UserDeletable value set on the
                // field by its builder.
                field.UserDeletable = userDeletable;

                // A reference field must name its target. A null or empty ReferenceField raises
                // ReferenceFieldMissingException, which the first catch below turns into AddError.
                if (field.DataType.InternalName == "ReferenceField")
                {
                    if (field.ReferenceField == string.Empty || field.ReferenceField == null)
                    {
                        throw new ReferenceFieldMissingException("ReferenceField Empty for field " + field.Id);
                    }
                }

                // Persists the field; the translation updates and `field.Id.Value` below rely on
                // the field having an id after this save.
                SaveField(field);
                result.ReloadPortalMenu = field.IsMandatory;
                result.FieldCategoryId = field.FieldCategoryId;

                // A French translation is written when either its name or its description is
                // given; the other may stay null.
                if (fieldFrenchName != null || fieldFrenchDescription != null)
                {
                    var language = _languageService.GetByISO("fr");
                    UpdateTranslation(fieldFrenchName, fieldFrenchDescription, field, user, language);
                }

                // English is handled the same way, independently of French, so both languages can
                // be written in one call.
                if (fieldEnglishName != null || fieldEnglishDescription != null)
                {
                    var language = _languageService.GetByISO("en");
                    UpdateTranslation(fieldEnglishName, fieldEnglishDescription, field, user, language);
                }

                // With no translated text at all, the label and internal description are stored
                // through the overload without a language.
                if (fieldFrenchName == null && fieldFrenchDescription == null && fieldEnglishName == null && fieldEnglishDescription == null)
                {
                    UpdateTranslation(field.Label, field.InternalDescription, field, user);
                }

                result.FieldManagementResultEnum = FieldManagementResultEnum.AddSuccess;
                result.FieldId = field.Id.Value;
                result.FieldName = field.GetLabel();

                // The domain properties link the saved field to its value list;
                // `valueListId.Value` cannot be null here because the check above returned early
                // in that case.
                if (field.DataType.InternalName == "PredefinedList")
                {
                    _fieldDomainPropertiesManagementService.Save(null, field.Id.Value, valueListId.Value);
                }
            }
            catch (ReferenceFieldMissingException ex)
            {
                // Caught before the general handler so the log carries the exception message; the
                // caller sees AddError in both cases.
                Logger.Error(ex, "Error Create Field - " + ex.Message);

                result.FieldManagementResultEnum = FieldManagementResultEnum.AddError;
            }
            catch (Exception ex)
            {
                // A null field fails at the first line of the try block, and this branch logs that
                // case separately.
                if (field != null)
                {
                    Logger.Error(ex, "Error Create Field", field.InternalName);
                }
                else
                {
                    Logger.Error(ex, "Error Create Field is not possible because it is null");
                }

                result.FieldManagementResultEnum = FieldManagementResultEnum.AddError;
            }
            return result;
        }

        /// <summary>
        /// Sets the display order for the new field.
        /// </summary>
        /// <param name="fieldInCreation">The field in creation.</param>
        /// <param name="isDefaultCreation">if set to <c>true</c> [is default creation].</param>
        /// <param name="existingField">The existing field.</param>
        /// <returns>CalreVik.BLL.Core.Entities.Meta.Field.</returns>
        private Field SetDisplayOrderForTheNewField(Field fieldInCreation, bool isDefaultCreation, Field existingField)
        {
            // Only metadata-type fields take this branch; a field attached to an association
            // definition is handled below.
            if (fieldInCreation.MetadataTypeId != null)
            {
                // Looks for another field with the same internal name in the same metadata type,
                // passing the field's own id so an update does not match itself.
                existingField = _fieldService.GetForMetadataType(fieldInCreation.InternalName, fieldInCreation.Id, fieldInCreation.MetadataTypeId.Value);

                if (!isDefaultCreation && existingField == null)
                {
                    // New non-default fields go after the last non-deleted field of their category
                    // and type. Example: orders 1, 2, 4 give 5. If the category is empty, the
                    // order starts at 1.
                    fieldInCreation.DisplayOrder = (_fieldService.GetAllOrdered().Where(f =>
                            f.FieldCategoryId == fieldInCreation.FieldCategoryId &&
                            f.MetadataTypeId == fieldInCreation.MetadataTypeId &&
                            !f.IsDeleted).Max(f => f.DisplayOrder) ?? 0) + 1;
                }
            }

            // Association fields are checked only when no metadata-type homonym was found already.
            if (fieldInCreation.AssociationDefinitionId != null && existingField == null)
            {
                existingField = _fieldService.GetForAssociationDefinition(fieldInCreation.InternalName, fieldInCreation.Id, fieldInCreation.AssociationDefinitionId.Value);

                // Unlike the metadata branch, the order is set whether or not a homonym exists;
                // Create then returns AlreadyExist without saving it. Example: orders 1 and 2 in
                // the category give 3, and an empty category gives 1.
                if (!isDefaultCreation)
                {
                    fieldInCreation.DisplayOrder = (_fieldService.GetAllOrdered()
                    .Where(f => f.FieldCategoryId == fieldInCreation.FieldCategoryId &&
                        f.AssociationDefinitionId == fieldInCreation.AssociationDefinitionId &&
                        !f.IsDeleted).Max(f => f.DisplayOrder) ?? 0) + 1;
                }
            }

            return existingField;
        }

        /// <summary>
        /// Updates the display order for other fields after changing category.
        /// </summary>
        /// <param name="field">The field.</param>
        private void UpdateDisplayOrderForOtherFieldsAfterChangingCategory(Field field)
        {
            // Expects the field to carry its new category in memory while storage still holds the
            // old one; Update therefore calls this before SaveField.
            if (field.MetadataTypeId != null)
            {
                // Example: if the new category holds orders 1 to 6, the moved field gets 7. When
                // the new category has no live fields, Max yields null and the lifted addition
                // below keeps DisplayOrder null.
                var maxDisplayOrder = _fieldService.GetAllOrdered().Where(f =>
                        f.FieldCategoryId == field.FieldCategoryId &&
                        f.MetadataTypeId == field.MetadataTypeId &&
                        !f.IsDeleted).Max(f => f.DisplayOrder);
                // Reads the stored copy to learn the category the field is leaving; `Id.Value`
                // requires an existing field.
                var previousFieldCategory = _fieldService.GetById(field.Id.Value).FieldCategoryId;

                // Followers are taken from the old category, after the field's current position.
                // Example: leaving position 2 among orders 1 to 4 turns orders 3 and 4 into 2 and
                // 3.
                var linkedFields = _fieldService.GetAllOrdered().Where(f => f.MetadataTypeId != null &&
                           f.FieldCategoryId == previousFieldCategory &&
                           f.MetadataTypeId == field.MetadataTypeId &&
                           f.DisplayOrder > field.DisplayOrder &&
                           f.Id != field.Id &&
                           !f.IsDeleted).ToList();

                if (linkedFields.Any())
                {
                    foreach (var linkedField in linkedFields)
                    {
                        linkedField.DisplayOrder = linkedField.DisplayOrder - 1;
                        SaveField(linkedField);
                    }
                }

                // Set last, after the shifted followers have been saved, so the moved field takes
                // the slot after the highest order found in its new category.
                field.DisplayOrder = maxDisplayOrder + 1;
            }

            if (field.AssociationDefinitionId != null)
            {
                // The same steps scoped to the association definition: take the target category's
                // maximum, close the gap in the old category, then append the field.
                var maxDisplayOrder = _fieldService.GetAllOrdered().Where(f =>
                        f.FieldCategoryId == field.FieldCategoryId &&
                        f.AssociationDefinitionId == field.AssociationDefinitionId &&
                        !f.IsDeleted).Max(f => f.DisplayOrder);
                var previousFieldCategory = _fieldService.GetById(field.Id.Value).FieldCategoryId;

                var linkedFields = _fieldService.GetAllOrdered().Where(f => field.AssociationDefinitionId != null &&
                           f.FieldCategoryId == previousFieldCategory &&
                           f.AssociationDefinitionId == field.AssociationDefinitionId &&
                           f.DisplayOrder > field.DisplayOrder &&
                           f.Id != field.Id &&
                           !f.IsDeleted).ToList();

                if (linkedFields.Any())
                {
                    foreach (var linkedField in linkedFields)
                    {
                        linkedField.DisplayOrder = linkedField.DisplayOrder - 1;
                        SaveField(linkedField);
                    }
                }

                field.DisplayOrder = maxDisplayOrder + 1;
            }
        }

        /// <summary>
        /// Exists the homonym field.
        /// </summary>
        /// <param name="label">The label.</param>
        /// <param name="field">The field.</param>
        /// <returns>System.Boolean.</returns>
        public bool ExistHomonymField(string label, Field field)
        {
            // Returns false when the field has neither owner; `field.Id.Value` throws when the
            // field has no id.
            bool existHomonymField = false;

            if (field.MetadataTypeId != null)
            {
                existHomonymField = _fieldService.ExistsForMetadataType(label, field.Id.Value, field.MetadataTypeId.Value);
            }

            // When both owners are set, the association-definition answer replaces the
            // metadata-type answer.
            if (field.AssociationDefinitionId != null)
            {
                existHomonymField = _fieldService.ExistsForAssociationDefinition(label, field.Id.Value, field.AssociationDefinitionId.Value);
            }

            return existHomonymField;
        }

        /// <summary>
        /// Checks whether a field with the same label exists.
        /// </summary>
        /// <param name="label">The label.</param>
        /// <param name="field">The field.</param>
        /// <returns>System.Boolean.</returns>
        public bool ExistHomonymFieldByLabel(string label, Field field)
        {
            // Same pattern as ExistHomonymField but matches on label; Update uses this variant.
            bool existHomonymField = false;

            if (field.MetadataTypeId != null)
            {
                existHomonymField = _fieldService.ExistHomonymByLabelForMetadataType(label, field.Id.Value, field.MetadataTypeId.Value);
            }

            if (field.AssociationDefinitionId != null)
            {
                existHomonymField = _fieldService.ExistHomonymByLabelForAssociationDefinition(label, field.Id.Value, field.AssociationDefinitionId.Value);
            }

            return existHomonymField;
        }

        /// <summary>
        /// Compositions the key contains field.
        /// </summary>
        /// <param name="field">The field.</param>
        /// <returns>System.Boolean.</returns>
        private bool CompositeKeyContainsField(Field field)
        {
            // True when another visible field of the same metadata type is in the composite key.
            // Example: fields A (key) and B; checking B gives true, checking A as the only key
            // field gives false.
            if (field.MetadataTypeId != null)
            {
                var metadataType = _metadataTypeService.GetById(field.MetadataTypeId.Value);

                // The field itself is excluded by id, so its own key flag never counts.
                var fields = _fieldService.GetAllForMetadataType(metadataType).Where(f => f.IsVisible && f.Id != field.Id);
                return fields.Any(f => f.IsPartOfCompositeKey);
            }

            // Fields without a metadata type, such as association fields, always pass.
            return true;
        }

        /// <inheritdoc />
        public FieldManagementResult Update(Field field, string label, string description = null, bool categoryHasChanged = false, bool updateTranslatability = false, long? valueListId = null)
        {
            var result = new FieldManagementResult();

            try
            {
                // Thrown inside the try block, so a null field gives UpdateError instead of
                // propagating to the caller.
                if (field == null)
                {
                    throw new ArgumentNullException(nameof(field));
                }

                // The update is refused only if no other visible field of the type is a key and
                // this field is not a key either. A field that is itself a key passes.
                if (!CompositeKeyContainsField(field) && !field.IsPartOfCompositeKey)
                {
                    result.FieldId = field.Id.Value;
                    result.FieldName = label;
                    result.FieldManagementResultEnum = FieldManagementResultEnum.CompositeKeyMandatory;

                    return result;
                }

                // Compares the new label against the other fields of the same owner; a clash
                // returns AlreadyExist before anything is saved.
                if (ExistHomonymFieldByLabel(label, field))
                {
                    result.FieldId = field.Id.Value;
                    result.FieldName = label;
                    result.FieldManagementResultEnum = FieldManagementResultEnum.AlreadyExist;

                    return result;
                }

                // `valueListId.Value` throws when no list id is passed for a mandatory predefined
                // list; the catch reports that as UpdateError.
                if (field.DataType.IsPredefinedList() && field.IsMandatory)
                {
                    if (!_valueListChoiceService.GetAllByValueListId(valueListId.Value).Any(x => x.IsDefault))
                    {
                        Logger.Error("value list have not default value, not possible save field because is mandatory");
                        result.FieldManagementResultEnum = FieldManagementResultEnum.NeedPredefinedListWithDefaultValue;
                        return result;
                    }
                }

                // The inconsistency is logged but corrected: a main-label field is forced to be
                // mandatory and the update continues.
                if (field.IsMainLabel && !field.IsMandatory)
                {
                    Logger.Error("not possible field is main label flag and it's not mandatory");
                    field.IsMandatory = true;
                }

                // Reordering relies on the caller's flag and must happen before SaveField, because
                // the helper reads the old category from storage.
                if (categoryHasChanged)
                {
                    if (field.MetadataTypeId != null || field.AssociationDefinitionId != null)
                    {
                        UpdateDisplayOrderForOtherFieldsAfterChangingCategory(field);
                    }
                }

                if (field.DataType.InternalName == "ReferenceField")
                {
                    if (field.ReferenceField == string.Empty || field.ReferenceField == null)
                    {
                        throw new ReferenceFieldMissingException("ReferenceField Empty for field " + field.Id);
                    }
                }

                SaveField(field);
                result.FieldCategoryId = field.FieldCategoryId;

                // Name and description are written without a specific language or user.
                UpdateTranslation(label, description, field);

                // Field values are re-tagged only when the caller asks for it and the data type
                // can be translated at all.
                if (updateTranslatability && field.IsDataTypeTranslatable())
                {
                    // update field values of metadata instances
                    UpdateMetadataFieldValuesForField(field);
                }

                result.FieldManagementResultEnum = FieldManagementResultEnum.UpdateSuccess;
                result.FieldId = field.Id.Value;
                result.FieldName = field.GetLabel();
            }
            catch (ReferenceFieldMissingException ex)
            {
                Logger.Error(ex, "impossible update field - " + ex.Message);

                result.FieldManagementResultEnum = FieldManagementResultEnum.UpdateError;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "impossible update field");

                result.FieldManagementResultEnum = FieldManagementResultEnum.UpdateError;
            }

            return result;
        }

        /// <inheritdoc />
        public void CreateDefaultFieldsForMetadataType(MetadataType metadataType)
        {
            // The domain field is a non-default creation, so it is appended after its category's
            // last field, and it is not user-deletable. The name and description fields are
            // default creations that keep their factory order. The results of Create are
            // discarded.
            Field domainField = _defaultFieldFactory.CreateDomainField(metadataType);
            this.Create(domainField, "Domaine", "Domaine de la métadonnée", "Domain", "The domain of the metadata", false, false);
            Field nameField = _defaultFieldFactory.CreateNameField(metadataType);
            this.Create(nameField, "Nom", "Nom de la métadonnée", "Name", "Metadata name", true, true);
            Field descriptionField = _defaultFieldFactory.CreateDescriptionField(metadataType);
            this.Create(descriptionField, "Description", "Description de la métadonnée", "Description", "Metadata description", true, true);
        }

        /// <inheritdoc />
        public void CreateReferenceDataField(FieldAssociableElement fieldAssociableElement)
        {
            // A non-default creation, so the reference-data field is appended after its category's
            // last field and remains user-deletable.
            Field referenceField = _defaultFieldFactory.CreateReferenceDataField(fieldAssociableElement);
            this.Create(referenceField, "Donnée de référence", "Coche la métadonnée en tant que donnée de référence", "Reference data", "Check the metadata as reference data", false, true);
        }

        /// <inheritdoc />
        public void CreateRankingField(FieldAssociableElement fieldAssociableElement)
        {
            Field rankingField = _defaultFieldFactory.CreateRankingField(fieldAssociableElement);
            // The choices come from the value list with this fixed name; its id lets Create store
            // the field's domain properties.
            ValueList valueList = _valueListService.GetByName("Ranking_Internal");
            if (valueList == null)
            {
                Logger.Warn("The ranking value list does not exist, please run seeding");
            }

            this.Create(rankingField, "Classification", "Classifie la métadonnée", "Ranking", "Rank the metadata", false, true, valueList.Id);
        }

        /// <inheritdoc />
        public FieldManagementResult CreateToolTechnologyField(FieldAssociableElement fieldAssociableElement )
        {
            Field technologyField = _defaultFieldFactory.CreateToolTechnologyField(fieldAssociableElement);
            // Same pattern as the ranking field, with the technology list, and the
            // FieldManagementResult is returned to the caller.
            ValueList valueList = _valueListService.GetByName("Technology_Internal");

            if (valueList == null)
            {
                Logger.Warn("The technology value list does not exist, please run seeding");
            }

            return this.Create(technologyField, "Technologie de l'outil", "Renseigne la technologie de l'outil d'import", "Tool technology", "Import tool technology information", false, true, valueList.Id);
        }

        /// <inheritdoc />
        public FieldManagementResult CreateToolUrlField(FieldAssociableElement fieldAssociableElement, bool isVisible)
        {
            // The visibility chosen by the caller is passed to the factory; the field is created
            // without a value list.
            Field urlField = _defaultFieldFactory.CreateToolUrlField(fieldAssociableElement, isVisible);

            return this.Create(urlField, "Url de l'outil", "Url de l'outil", "Tool Url", "Url of the tool", false, true);
        }

        /// <inheritdoc />
        public void CreateDefaultFieldsForAssociationDefinition(AssociationDefinition associationDefinition)
        {
            // Association definitions get a single default description field, which keeps the
            // factory's display order.
            Field descriptionField = _defaultFieldFactory.CreateDescriptionField(associationDefinition);
            this.Create(descriptionField, "Description", "Description de l'association", "Description", "Association description", true, true);
        }

        /// <inheritdoc />
        public void CreateDataQualityThresholdFieldsForAssociationDefinition(long? associationDefinitionId)
        {
            //Seuil admissible
            this.CreateNewFieldForAssociationDefinition(associationDefinitionId, "Decimal", "General", "ThresholdValue", "Seuil admissible", "Seuil admissible de la qualité de données", "Allowable threshold", "Data quality allowable threshold");

            //Seuil optimum
            this.CreateNewFieldForAssociationDefinition(associationDefinitionId, "Decimal", "General", "OptimumThresholdValue", "Seuil optimum", "Seuil optimum de la qualité de données", "Optimum threshold", "Data quality optimum threshold");

            //Type du seuil
            ValueList valueList = _valueListService.GetByName("ThresholdType");
            // All three threshold fields use the General category. The type field is a predefined
            // list on the named list and is not mandatory, so Create skips the default-choice
            // check.
            this.CreateNewFieldForAssociationDefinition(associationDefinitionId, "PredefinedList", "General", "ThresholdType", "Type du seuil", "type du seuil de la qualité de données", "Threshold type", "Data quality threshold type", false, false, valueList.Id);
        }

        /// <inheritdoc />
        public void CreateDataQualityValueFieldsForAssociationDefinition(long? associationDefinitionId)
        {
            //Quality value
            this.CreateNewFieldForAssociationDefinition(associationDefinitionId, "Decimal", "Internal", "QualityValue", null, null, null, null, true);

            //Date du calcul
            this.CreateNewFieldForAssociationDefinition(associationDefinitionId, "DateTime", "Internal", "QualityDate", null, null, null, null, true, true);

            // QualityValue is mandatory and QualityDate is mandatory and part of the composite
            // key, both in the Internal category with no translations. Comment gets name labels
            // only. All three receive display order 2.
            this.CreateNewFieldForAssociationDefinition(associationDefinitionId, "String", "General", "Comment", "Commentaire", null, "Comment", null);
        }

        /// <inheritdoc />
        public void UpdateTranslation(string name, string description, ITranslatableEntity field, IUserInfos user = null, ILanguage language = null)
        {
            // The name becomes the main label and the description the description; both may be
            // null, and only the translation service decides how it handles them.
            TranslationLabelValueHolder translationLabelValueHolder = new TranslationLabelValueHolder
            {
                Description = description,
                MainLabel = name
            };

            // Without a language, null is passed on, and the translation update service decides
            // what that means.
            if (language == null)
                _translationUpdateService.UpdateEntityTranslation(field, translationLabelValueHolder, user, null, true);
            else
                _translationUpdateService.UpdateEntityTranslation(field, translationLabelValueHolder, user, language, true);
        }

        /// <summary>
        /// Creates the new field for association definition.
        /// </summary>
        /// <param name="associationDefinitionId">The association definition identifier.</param>
        /// <param name="dataTypeKey">The data type key.</param>
        /// <param name="categoryKey">The category key.</param>
        /// <param name="fieldInternalName">Name of the field internal field.</param>
        /// <param name="frenchName">Name of the french.</param>
        /// <param name="frenchDescription">The french description.</param>
        /// <param name="englishName">Name of the english.</param>
        /// <param name="englishDescription">The english description.</param>
        /// <param name="isMandatory">if set to <c>true</c> [is mandatory].</param>
        /// <param name="isPartOfCompositeKey">if set to <c>true</c> [is part of composite key].</param>
        /// <param name="valueListId">The value list identifier.</param>
        /// <returns>FieldManagementResult.</returns>
        private FieldManagementResult CreateNewFieldForAssociationDefinition(long? associationDefinitionId, string dataTypeKey, string categoryKey, string fieldInternalName,
                                                       string frenchName = null, string frenchDescription = null, string englishName = null, string englishDescription = null,
                                                       bool isMandatory = false, bool isPartOfCompositeKey = false, long? valueListId = null)
        {
            // Data type and category are resolved by name. The display order is fixed (1 for
            // ThresholdValue, 2 otherwise) and is kept because Create is called as a default
            // creation.
            var field = new Field(_dataTypeService, _weightService, _fieldCategoryService, _entityTranslationProvider)
            {
                AssociationDefinitionId = associationDefinitionId,
                IsEditable = true,
                DataTypeId = _dataTypeService.GetByName(dataTypeKey).Id,
                FieldCategoryId = _fieldCategoryService.GetByName(categoryKey).Id,
                IsVisible = true,
                UserDeletable = false,
                DisplayOrder = fieldInternalName == "ThresholdValue" ? 1 : 2,
                IsMandatory = isMandatory,
                IsPartOfCompositeKey = isPartOfCompositeKey
            };

            // Only the internal name is set; the description argument is left out.
            field.SetInternalFields(fieldInternalName);

            // Create replaces the UserDeletable value set above with its userDeletable argument,
            // here true.
            return Create(field, frenchName, frenchDescription, englishName, englishDescription, true, true, valueListId);
        }

        /// <inheritdoc />
        public List<Field> GetFieldsThatReferenceGivenField(Field parentField)
        {
            // All fields except the parent are loaded, then reduced to parent-reference data types
            // whose ReferenceField resolves to the parent's id. No deletion filter is applied
            // here.
            return _fieldService.GetAll()
             .Where(f => f.Id != parentField.Id)
             .ToList()
             .Where(f => f.DataType.IsParentReferenceField())
             .ToList()
             .Where(f => _referenceFieldTransformationManager.GetParentFieldByReferenceFieldId(f.ReferenceField) == parentField.Id)
                .ToList();
        }

        /// <summary>
        /// Finds the delete parent field if referenced.
        /// </summary>
        /// <param name="fieldToDelete">The field to delete.</param>
        private void FindDeleteParentFieldIfReferenced(Field fieldToDelete)
        {
            // Each matching field goes through FieldDelete, which can cascade further when that
            // field is itself a metadata-type field referenced by others.
            var fieldsThatReferenceTheFieldToDelete = GetFieldsThatReferenceGivenField(fieldToDelete);

            if (fieldsThatReferenceTheFieldToDelete.Any())
            {
                foreach (var referencedField in fieldsThatReferenceTheFieldToDelete)
                {
                    // Non-deletable referencing fields are skipped without a log entry;
                    // FieldDelete's status results are not inspected.
                    if (referencedField.UserDeletable)
                    {
                        try
                        {
                            FieldDelete(referencedField.Id.Value);
                        }
                        catch (Exception ex)
                        {
                            Logger.Error(ex, $"error while trying to delete reference field with id {referencedField.Id.Value} by calling the management service of fields");
                        }
                    }
                }
            }
            else
            {
                // Logged only when nothing references the field; the delete of the field itself
                // continues either way.
                Logger.Info("No reference fields found in the database, abort finding and deleting metadata type parent fields");
            }
        }

        /// <summary>
        /// Updates the metadata field values for field.
        /// </summary>
        /// <param name="updatedField">The updated field.</param>
        private void UpdateMetadataFieldValuesForField(Field updatedField)
        {
            // Metadata-type fields take priority; association fields are handled only when no
            // metadata type is set.
            if (updatedField.MetadataTypeId != null)
            {
                var metadataType = _metadataTypeService.GetById(updatedField.MetadataTypeId.Value);
                var defaultLanguage = _languageService.GetDefaultLanguage();

                // A translated field has its values tagged with the default language, and an
                // untranslated one has the language cleared (null).
                if (updatedField.IsTranslated)
                {
                    UpdateMetadataFieldValuesLanguageIdForField(updatedField, metadataType, defaultLanguage);
                }
                else
                {
                    UpdateMetadataFieldValuesLanguageIdForField(updatedField, metadataType, null);
                }
            }
            else if (updatedField.AssociationDefinitionId != null)
            {
                var associationDefinition = _associationDefinitionService.GetById(updatedField.AssociationDefinitionId.Value);
                var defaultLanguage = _languageService.GetDefaultLanguage();

                if (updatedField.IsTranslated)
                {
                    UpdateAssociationFieldValuesLanguageIdForField(updatedField, associationDefinition, defaultLanguage);
                }
                else
                {
                    UpdateAssociationFieldValuesLanguageIdForField(updatedField, associationDefinition, null);
                }
            }
        }

        /// <summary>
        /// Updates the metadata field values language identifier for field.
        /// </summary>
        /// <param name="updatedField">The updated field.</param>
        /// <param name="metadataType">Type of the metadata.</param>
        /// <param name="defaultLanguage">The default language.</param>
        private void UpdateMetadataFieldValuesLanguageIdForField(Field updatedField, MetadataType metadataType, Language defaultLanguage)
        {
            // Only instances whose values actually changed language are collected, so untouched
            // instances are not saved again.
            var updatedMetadataInstances = new ThreadSafeList<MetadataInstance>();

            var exportResult = _metadataInstanceSearchService.GetAllForMetadataType(metadataType);

            foreach (var metadataInstance in exportResult)
            {
                var updateStatus = UpdateFieldValuesLanguageId(metadataInstance, updatedField, defaultLanguage);

                if (updateStatus == FieldValueUpdateStatus.LanguageIdModified)
                {
                    updatedMetadataInstances.Add(metadataInstance);
                }
            }

            // The AI search activation flag from the licence service is passed along with the bulk
            // save.
            _metadataInstanceService.BulkSaveList(updatedMetadataInstances, _licenceManagementService.AiSearchModuleIsActivate());
        }

        /// <summary>
        /// Updates the association field values language identifier for field.
        /// </summary>
        /// <param name="updatedField">The updated field.</param>
        /// <param name="associationDefinition">The association definition.</param>
        /// <param name="defaultLanguage">The default language.</param>
        private void UpdateAssociationFieldValuesLanguageIdForField(Field updatedField, AssociationDefinition associationDefinition, Language defaultLanguage)
        {
            var updatedAssociationInstances = new ThreadSafeList<AssociationInstance>();

            // Loads every instance of the definition; only those reporting LanguageIdModified are
            // saved afterwards.
            var exportResult = _associationInstanceSearchService.GetAllForDefinition(associationDefinition, true);

            foreach (var associationInstance in exportResult)
            {
                var updateStatus = associationInstance.FieldValues.UpdateLanguage(updatedField, defaultLanguage);

                if (updateStatus == FieldValueUpdateStatus.LanguageIdModified)
                {
                    updatedAssociationInstances.Add(associationInstance);
                }
            }

            _associationInstanceService.BulkSaveList(updatedAssociationInstances);
        }

        /// <summary>
        /// Updates the field values language identifier.
        /// </summary>
        /// <param name="metadata">The metadata.</param>
        /// <param name="field">The field.</param>
        /// <param name="language">The language.</param>
        /// <returns>FieldValueUpdateStatus.</returns>
        private FieldValueUpdateStatus UpdateFieldValuesLanguageId(MetadataInstance metadata, Field field, Language language)
        {
            // Delegates to the value collection, which returns LanguageIdModified when it changed
            // any language id; the caller saves only in that case.
            return metadata.FieldValues.UpdateLanguage(field, language);
        }

        /// <inheritdoc />
        public List<Field> GetAllWeightableFields()
        {
            // Only fields attached to a metadata type count: not deleted (no DeleteTime), visible,
            // and with a data type enabled for AI search. Association fields are excluded.
            return _fieldService.GetAll().Where(f => f.MetadataTypeId != null && f.DeleteTime == null && f.IsVisible && f.DataType.IsEnableForAiSearch()).ToList();
        }
    }
}
