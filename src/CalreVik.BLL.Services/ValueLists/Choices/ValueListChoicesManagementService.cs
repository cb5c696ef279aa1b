/*
 * Manages the choices of value lists: adding, renaming, marking them for deletion and reading
 * them, and keeping the field values that point at them in step. Writes go through the value list
 * choice service and the translation update service, and protected value lists are refused before
 * any change. When choices are removed, UpdateAllFieldValuesRelatedToListChoice strips their ids
 * from instances in parallel and bulk-saves only the changed ones. Default-choice filling and the
 * temporary table refresh after a label change run on background tasks, so callers return before
 * that work ends. GetValueListChoicesForFieldAndDomain can create missing choices on the fly
 * through Save.
 */
using Kendo.Mvc.Extensions;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Collections.Fields;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.DynamicGrid;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Meta.Abstractions;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Entities.ValueLists;
using CalreVik.BLL.Core.Factories.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Core.Services.Abstractions.DynamicGrid;
using CalreVik.BLL.Core.Services.Abstractions.ValueList;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Core.Services.Meta;
using CalreVik.BLL.Services.Associations.InstanceSearch;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.Meta.Criteria;
using CalreVik.BLL.Services.Meta.InstanceSearch;
using CalreVik.BLL.Services.Globalization;
using CalreVik.Framework.CustomType;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Helpers;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CalreVik.BLL.Services.Licence;

namespace CalreVik.BLL.Services.ValueLists.Choices
{
    /// <summary>
    /// Holds no mutable state of its own; every public method reloads what it needs from the
    /// injected services on each call.
    /// </summary>
    public class ValueListChoicesManagementService : IValueListChoicesManagementService
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        private readonly IValueListChoiceService _valueListChoiceService;
        private readonly IEntityTranslationProvider _entityTranslationProvider;
        private readonly ITranslationUpdateService _translationUpdateService;
        private readonly IActingUserManager _actingUserManager;
        private readonly IValueListService _valueListService;
        private readonly IFieldDomainPropertiesService _fieldDomainPropertiesService;
        private readonly IMetadataInstanceSearchService _metadataInstanceSearchService;
        private readonly IMetadataTypeService _metadataTypeService;
        private readonly IAssociationDefinitionService _associationDefinitionService;
        private readonly IFieldValueEvaluator _fieldValueEvaluator;
        private readonly IFieldValueTransformation _fieldValueTransformation;
        private readonly FieldValueFactory _fieldValueFactory;
        private readonly IAssociationInstanceSearchService _associationInstanceSearchService;
        private readonly IMetadataInstanceService _metadataInstanceService;
        private readonly IAssociationInstanceService _associationInstanceService;
        /// <summary>
        /// Used only by the background refresh started after a choice's translation changes.
        /// </summary>
        private readonly IUncrossedTableUpdateService _uncrossedTableUpdateService;
        /// <summary>
        /// Asked on each metadata bulk save whether the AI search module is active; the answer is
        /// passed as the second BulkSaveList argument.
        /// </summary>
        private readonly ILicenceManagementService _licenceManagementService;
        /// <summary>
        /// Used only by the background refresh, to find the field values that mention an updated
        /// choice.
        /// </summary>
        private readonly IFieldValueSearchService _fieldValueSearchService;


        /// <summary>
        /// Some dependencies are null-checked and throw ArgumentNullException at once; the others
        /// are stored as given, so a missing one only surfaces when a method that uses it runs.
        /// </summary>
        public ValueListChoicesManagementService(IValueListChoiceService valueListChoiceService,
                                                IEntityTranslationProvider entityTranslationProvider,
                                                 ITranslationUpdateService translationUpdateService,
                                                IActingUserManager actingUserManager,
                                                IValueListService valueListService,
                                                IFieldDomainPropertiesService fieldDomainPropertiesService,
                                                IMetadataInstanceSearchService metadataInstanceSearchService,
                                                IMetadataTypeService metadataTypeService,
                                                IAssociationDefinitionService associationDefinitionService,
                                                IFieldValueEvaluator fieldValueEvaluator,
                                                IFieldValueTransformation fieldValueTransformation,
                                                FieldValueFactory fieldValueFactory,
                                                IAssociationInstanceSearchService associationInstanceSearchService,
                                                IMetadataInstanceService metadataInstanceService,
                                                IAssociationInstanceService associationInstanceService,
                                                IUncrossedTableUpdateService uncrossedTableUpdateService,
                                                ILicenceManagementService licenceManagementService,
                                                IFieldValueSearchService fieldValueSearchService)
        {
            _valueListChoiceService = valueListChoiceService ?? throw new ArgumentNullException(nameof(valueListChoiceService));
            _entityTranslationProvider = entityTranslationProvider ?? throw new ArgumentNullException(nameof(entityTranslationProvider));
            _translationUpdateService = translationUpdateService ?? throw new ArgumentNullException(nameof(translationUpdateService));
            _actingUserManager = actingUserManager ?? throw new ArgumentNullException(nameof(actingUserManager));
            _valueListService = valueListService ?? throw new ArgumentNullException(nameof(valueListService));
            _fieldDomainPropertiesService = fieldDomainPropertiesService;
            _metadataInstanceSearchService = metadataInstanceSearchService;
            _metadataTypeService = metadataTypeService;
            _associationDefinitionService = associationDefinitionService;
            _fieldValueEvaluator = fieldValueEvaluator ?? throw new ArgumentNullException(nameof(fieldValueEvaluator));
            _fieldValueTransformation = fieldValueTransformation;
            _fieldValueFactory = fieldValueFactory ?? throw new ArgumentNullException(nameof(fieldValueFactory));
            _associationInstanceSearchService = associationInstanceSearchService;
            _metadataInstanceService = metadataInstanceService ?? throw new ArgumentNullException(nameof(metadataInstanceService));
            _associationInstanceService = associationInstanceService ?? throw new ArgumentNullException(nameof(associationInstanceService));
            _uncrossedTableUpdateService = uncrossedTableUpdateService;
            _licenceManagementService = licenceManagementService;
            _fieldValueSearchService = fieldValueSearchService;
        }

        /// <summary>
        /// Reconciles the stored choices of a value list with the given full set, matching by
        /// InternalName. A stored choice found in listChoices gets its translation updated with the
        /// incoming Name and Description. A stored choice absent from listChoices is marked for
        /// deletion and saved. Incoming entries matching no stored choice are created. Example:
        /// stored A and B with incoming B and C leaves B retranslated, A marked for deletion and C
        /// created.
        /// </summary>
        public void SaveList(IList<ListChoice> listChoices, long valueListId, IUserInfos user, ILanguage language = null)
        {
            // Materialised so that the InternalName lookup after the loop still sees every choice
            // loaded here, including those marked for deletion in the loop.
            var valueListChoices = _valueListChoiceService.GetAllByValueListId(valueListId).ToList();

            foreach (var valueListChoice in valueListChoices)
            {
                // With two incoming entries sharing an InternalName, only the first one's label
                // and description are applied.
                var listChoice = listChoices.FirstOrDefault(l => l.InternalName == valueListChoice.InternalName);

                if (listChoice != null)
                {
                    _translationUpdateService.AddOrUpdateTranslation(valueListChoice, listChoice.Name, listChoice.Description, user, language);
                    continue;
                }
                // The deletion is attributed to the currently acting user from the user manager,
                // not to the user argument.
                valueListChoice.MarkForDeletion(_actingUserManager.GetCurrentlyActingUserId(true));
                _valueListChoiceService.Save(valueListChoice);
            }

            var internalNamesList = valueListChoices.Select(v => v.InternalName);
            var choicesToCreate = listChoices.Where(l => !internalNamesList.Contains(l.InternalName));

            // New choices are created without a language, so their translation is added with a
            // null language, unlike the updates above, which pass language.
            CreateValueListChoices(choicesToCreate, valueListId, user);
        }

        /// <summary>
        /// Adds a choice when listChoice.Id is null and updates the stored choice otherwise,
        /// reporting the outcome in a ValueListChoicesResult rather than throwing: any exception is
        /// logged and becomes an Error result with no label. The checks run in order: label clash,
        /// protected value list, then update or create. An update changes only the translated label
        /// and description and IsDefault. forceCheck makes the create path honour the list's
        /// UserCanAddValues flag; with forceCheck false that flag is not consulted.
        /// </summary>
        public ValueListChoicesResult Save(ListChoice listChoice, long valueListId, IUserInfos user = null, bool forceCheck = false, ILanguage language = null)
        {
            try
            {
                // A new choice is tested with ExistsInValueList; an existing one is tested with
                // ExistHomonymValueListChoiceByLabelInValueList, given its own id. Either clash
                // returns AlreadyExist with the submitted Name as the label.
                if (!listChoice.Id.HasValue)
                {
                    if (_valueListChoiceService.ExistsInValueList(listChoice.Name, listChoice.Id, valueListId, language))
                    {
                        return GetServiceResult(null, ValueListChoicesResultEnum.AlreadyExist, listChoice.Name);
                    }
                }
                else if ( _valueListChoiceService.ExistHomonymValueListChoiceByLabelInValueList(listChoice.Name, listChoice.Id, valueListId, language))
                {
                    return GetServiceResult(null, ValueListChoicesResultEnum.AlreadyExist, listChoice.Name);
                }

                // Loaded only after the clash checks, so AlreadyExist is returned even for a
                // protected list.
                var valueList = _valueListService.GetById(valueListId,false,false);

                // Protected lists reject both updates and creations, returning Error with the
                // InternalName as the label.
                if (valueList.IsProtected)
                {
                    Logger.Debug("Unable to save list choice because its value list is protected");
                    return GetServiceResult(null, ValueListChoicesResultEnum.Error, listChoice.InternalName);
                }

                if (listChoice.Id.HasValue)
                {
                    var valueListChoiceToUpdate = _valueListChoiceService.GetById(listChoice.Id.Value,false, false);

                    // If the id is set but GetById returns null, control falls through to the
                    // create path below, and a new choice is built from the submitted data.
                    if (valueListChoiceToUpdate != null)
                    {
                        TranslationLabelValueHolder translationLabelValueHolder = new TranslationLabelValueHolder()
                        {
                            Description = listChoice.Description,
                            MainLabel = listChoice.Name
                        };
                        // Only an UpdateSuccess result starts the background refresh; with any
                        // other result, IsDefault is still saved below.
                        TranslationLabelResult translationUpdateResult = _translationUpdateService.UpdateEntityTranslation(valueListChoiceToUpdate, translationLabelValueHolder, user, language, true);
                        if (translationUpdateResult.TranslationResultEnum == TranslationResultEnum.UpdateSuccess)
                        {
                            // Collects the ids of fields bound to this value list through a field
                            // domain property that has a metadata type; properties without one are
                            // left out of the refresh.
                            var fieldIds = _fieldDomainPropertiesService.GetAll().Where(fdp => fdp.ValueListId == valueList.Id && fdp.MetadataType != null)
                                .Select(fdp => fdp.FieldId).ToList();
                            RefreshUncrossedTableAfterValueListChoiceTranslationUpdate(fieldIds, listChoice.Id.Value);
                        }

                        valueListChoiceToUpdate.IsDefault = listChoice.IsDefault;
                        _valueListChoiceService.Save(valueListChoiceToUpdate);
                        return GetServiceResult(valueListChoiceToUpdate, ValueListChoicesResultEnum.UpdateSuccess, null);
                    }
                }

                // Reached for new choices and for ids that no longer resolve.
                // GetValueListChoicesForFieldAndDomain calls Save with forceCheck false, after
                // checking UserCanAddValues itself.
                if (!valueList.UserCanAddValues && forceCheck)
                {
                    Logger.Warn("Cannot add value list choice because userCanAddValues parameter is false");
                    return GetServiceResult(null, ValueListChoicesResultEnum.UserCannotAddValues, listChoice.InternalName);
                }

                // CreateValueListChoice saves the choice and then its translation in the given
                // language; the entity is put in the result so callers receive the created choice.
                ValueListChoice createdValueListChoice = CreateValueListChoice(listChoice, valueListId, user, language);
                return GetServiceResult(createdValueListChoice, ValueListChoicesResultEnum.AddSuccess, null);
            }
            catch (Exception e)
            {
                Logger.Error(e, "Error occured while saving values list choices");
                return GetServiceResult(null, ValueListChoicesResultEnum.Error, null);
            }
        }

        /// <summary>
        /// Runs on a started Task that nothing awaits, so Save returns before the refresh ends, and
        /// exceptions raised inside the task never reach Save's catch. The task reads the field
        /// values of the given fields and keeps those whose stored Value text contains the choice
        /// id as text and that belong to a metadata instance. It then asks the uncrossed table
        /// service to refresh the temporary table for those distinct metadata ids.
        /// </summary>
        private void RefreshUncrossedTableAfterValueListChoiceTranslationUpdate(List<long> fieldIds, long valueListChoicesId)
        {
            Task task = new Task(() =>
            {
                List<long> updatedMetadataIds = _fieldValueSearchService.GetFieldValuesForFields(fieldIds)
                    .Where(fv => fv.Value.Contains(valueListChoicesId.ToString()))
                    .Where(fv => fv.MetadataId.HasValue)
                    .Select(fv => fv.MetadataId.Value).Distinct().ToList();

                _uncrossedTableUpdateService.RefreshTemporaryTableAfterFieldValuesUpdate(
                    new FieldValuesChangesParameters()
                    {
                        MetadataIds = updatedMetadataIds
                    });
            });
            task.Start();
        }
        /// <summary>
        /// Marks one choice for deletion in the name of the given user, unless its value list is
        /// protected. The result carries the choice's label and description whenever the choice has
        /// an id. Any exception raised along the way is caught, logged as a warning and reported as
        /// Error. When the choice has no id, the returned result keeps its default enum value and
        /// has no labels.
        /// </summary>
        public ValueListChoicesResult ValueListChoiceDelete(long valueListChoiceId, IUserExtendedInfos user)
        {
            ValueListChoicesResult valueListChoiceResult = new ValueListChoicesResult();

            try
            {
                ValueListChoice choiceToDelete = _valueListChoiceService.GetById(valueListChoiceId,false, false);
                ValueList valueList = _valueListService.GetById(choiceToDelete.ValueListId,false, false);

                if (choiceToDelete.Id != null)
                {
                    valueListChoiceResult.LabelName = choiceToDelete.GetLabel();
                    valueListChoiceResult.LabelDescription = choiceToDelete.GetDescription();

                    if (valueList.IsProtected)
                    {
                        Logger.Debug("Unable to save list choice because its value list is protected");
                        valueListChoiceResult.ValueListChoicesResultEnum = ValueListChoicesResultEnum.Error;
                    }
                    else
                    {
                        // The deletion is logical: the entity is marked and then saved through the
                        // same Save used for creates and updates.
                        choiceToDelete.MarkForDeletion(user.Id.GetValueOrThrow("Unable to resolve acting user"));
                        _valueListChoiceService.Save(choiceToDelete);
                        valueListChoiceResult.ValueListChoicesResultEnum = ValueListChoicesResultEnum.DeleteSuccess;
                        valueListChoiceResult.ValueListChoiceIdDeleted = valueListChoiceId;
                    }
                }
            }
            catch (Exception e)
            {
                valueListChoiceResult.ValueListChoicesResultEnum = ValueListChoicesResultEnum.Error;
                Logger.Warn(e, $"Error while trying to delete the value list choice with the id : {valueListChoiceId}");
            }

            return valueListChoiceResult;
        }
        /// <summary>
        /// Removes the given choice ids from every stored field value that uses them. The
        /// dictionary maps a value list id to the choice ids removed from it. For each field bound
        /// to that list, the instances of the field's metadata type or association definition are
        /// loaded once and edited in memory. Only the instances that changed are bulk-saved at the
        /// end, metadata first, then associations. Example: {5: [101, 102]} with a field on
        /// metadata type 9 loads type 9's instances once and strips 101 and 102 from that field's
        /// value in each.
        /// </summary>
        public void UpdateAllFieldValuesRelatedToListChoice(Dictionary<long, List<long>> dicValueListChoiceIdsForValueListId,
            IUserExtendedInfos user,
            long activeLanguageId)
        {
            // Sets, so an instance changed through several fields or lists is saved only once.
            HashSet<long> metadataInstanceIdsToSave = new HashSet<long>();
            HashSet<long> associationInstanceIdsToSave = new HashSet<long>();

            // Caches keyed by metadata type id and association definition id. Sharing the same
            // instance objects lets edits from several fields accumulate on them before the single
            // save.
            Dictionary<long, List<MetadataInstance>> dicMetaTypeInstance = new Dictionary<long, List<MetadataInstance>>();
            Dictionary<long, List<AssociationInstance>> dicAssocDefInstance = new Dictionary<long, List<AssociationInstance>>();

            foreach (var valueListIdForValueListChoiceIds in dicValueListChoiceIdsForValueListId)
            {
                var valueListChoiceIds = valueListIdForValueListChoiceIds.Value;
                var valueListId = valueListIdForValueListChoiceIds.Key;

                IEnumerable<Field> fields = _fieldDomainPropertiesService.GetAllByValueListId(valueListId).Select(f => f.Field);

                foreach (Field field in fields)
                {
                    // Fields of another data type are logged and skipped instead of failing the
                    // whole run.
                    if (!field.DataType.Is("PredefinedList"))
                    {
                        Logger.Error($"Value list with id {valueListId} is applied to field with id {field.Id} whose data type is not predefined list");
                        continue;
                    }

                    // A field bound to both a metadata type and an association definition is
                    // handled only as a metadata field, because the metadata branch is tested
                    // first.
                    MetadataType metadataType = field.MetadataTypeId.HasValue ? _metadataTypeService.GetById(field.MetadataTypeId.Value,false, false) : null;
                    AssociationDefinition associationDefinition = field.AssociationDefinitionId.HasValue ? _associationDefinitionService.GetById(field.AssociationDefinitionId.Value,false, false) : null;
                    if (metadataType != null)
                    {
                        if (!dicMetaTypeInstance.ContainsKey(metadataType.Id.Value))
                            dicMetaTypeInstance.Add(metadataType.Id.Value, _metadataInstanceSearchService.GetAllFor(metadataType, true).ToList());

                        var idsToAdd = UpdateMetadataFieldValues(dicMetaTypeInstance[metadataType.Id.Value], valueListChoiceIds, valueListId, field, user, activeLanguageId);
                        metadataInstanceIdsToSave.AddRange(idsToAdd);
                    }
                    else if (associationDefinition != null)
                    {
                        if (!dicAssocDefInstance.ContainsKey(associationDefinition.Id.Value))
                            dicAssocDefInstance.Add(associationDefinition.Id.Value, _associationInstanceSearchService.GetAllForDefinition(associationDefinition, true).ToList());

                        var idsToAdd = UpdateAssociationFieldValues(dicAssocDefInstance[associationDefinition.Id.Value], valueListChoiceIds, valueListId, field, user, activeLanguageId);
                        associationInstanceIdsToSave.AddRange(idsToAdd);
                    }
                }
            }
            // Picks the changed instances back out of the caches by id; instances that were loaded
            // but not changed are not saved.
            var metadataInstances = dicMetaTypeInstance.SelectMany(mi => mi.Value.Where(m => metadataInstanceIdsToSave.Contains(m.Id.Value))).ToList();
            var associationInstances = dicAssocDefInstance.SelectMany(mi => mi.Value.Where(a => associationInstanceIdsToSave.Contains(a.Id.Value))).ToList();

            _metadataInstanceService.BulkSaveList(metadataInstances, _licenceManagementService.AiSearchModuleIsActivate(), false, true);
            _associationInstanceService.BulkSaveList(associationInstances);
        }

        /// <summary>
        /// Runs UpdateInstanceFieldValues over the instances in parallel and returns the ids of
        /// those it changed. ThreadSafeList is used because several loop bodies add to it at once.
        /// Each instance is visited by exactly one iteration.
        /// </summary>
        private IEnumerable<long> UpdateMetadataFieldValues(List<MetadataInstance> metadataInstances, List<long> valueListChoiceIds, long valueListId,
                Field field, IUserExtendedInfos user, long activeLanguageId)
        {
            ThreadSafeList<long> metadataInstanceIdsToUpdate = new ThreadSafeList<long>();

            Parallel.ForEach(metadataInstances, metadataInstance =>
            {
                if (UpdateInstanceFieldValues(valueListChoiceIds, valueListId, field, metadataInstance.DeletionId, metadataInstance, user, activeLanguageId))
                    metadataInstanceIdsToUpdate.Add(metadataInstance.Id.Value);
            });

            return metadataInstanceIdsToUpdate;
        }

        /// <summary>
        /// The same parallel pass as UpdateMetadataFieldValues, applied to association instances.
        /// </summary>
        private IEnumerable<long> UpdateAssociationFieldValues(List<AssociationInstance> associationInstances, List<long> valueListChoiceIds, long valueListId,
                Field field, IUserExtendedInfos user, long activeLanguageId)
        {
            ThreadSafeList<long> associationInstanceIdsToUpdate = new ThreadSafeList<long>();

            Parallel.ForEach(associationInstances, associationInstance =>
            {
                if (UpdateInstanceFieldValues(valueListChoiceIds, valueListId, field, associationInstance.DeletionId, associationInstance, user, activeLanguageId))
                    associationInstanceIdsToUpdate.Add(associationInstance.Id.Value);
            });

            return associationInstanceIdsToUpdate;
        }

        /// <summary>
        /// Returns true only when at least one of valueListChoiceIds was found in the field's value
        /// and removed; in that case, a copy of the field value holding the remaining ids is added
        /// to the instance. A null field value, a null stored value, no matching id or a logged
        /// exception all return false. Example: stored choices [101, 205, 102] with removal ids
        /// [101, 102] leave [205] and return true.
        /// </summary>
        private bool UpdateInstanceFieldValues(List<long> valueListChoiceIds,long valueListId, Field field, long? deletionId, IWithFieldValues withFieldValue, IUserExtendedInfos user, long activeLanguageId)
        {
            try
            {
                FieldValue fieldValue;
                // A live instance uses its active value in activeLanguageId. An instance already
                // marked for deletion uses the value that was active just before that deletion, so
                // deleted instances are updated too.
                if (!deletionId.HasValue)
                {
                    fieldValue = withFieldValue.FieldValues.GetActiveFieldValue(field, activeLanguageId, true);
                }
                else
                {
                    fieldValue = withFieldValue.FieldValues.GetActiveFieldValueBeforeDeletion(field, deletionId.Value);
                }

                if (fieldValue != null)
                {
                    var fieldvalue = fieldValue.Value;

                    if (fieldvalue != null)
                    {
                        // ToList gives a mutable copy of the parsed choice ids to remove from.
                        List<long> allFieldValueChoices = _fieldValueEvaluator.ParseToChoiceIdsList(fieldvalue).ToList();
                        bool hasRemove = false;

                        foreach (long valueListChoiceId in valueListChoiceIds)
                        {
                            if (allFieldValueChoices.Contains(valueListChoiceId))
                            {
                                // List.Remove drops only the first occurrence of the id.
                                allFieldValueChoices.Remove(valueListChoiceId);
                                hasRemove = true;
                            }
                        }

                        if (hasRemove)
                        {
                            // The remaining ids, possibly none, go back through ClientToServer to
                            // get the stored form. CopyWithNewValue then builds the replacement
                            // from the old field value and user.Id.
                            object newFieldValue = _fieldValueTransformation.ClientToServer(field, allFieldValueChoices, user);
                            FieldValue fieldValueToSave = _fieldValueFactory.CopyWithNewValue(fieldValue, newFieldValue, user.Id);
                            withFieldValue.FieldValues.AddOrUpdate(fieldValueToSave, user.Id);
                        }
                        return hasRemove;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "error update fieldValue after delete list choice element ");
                return false;
            }

            return false;
        }

        /// <summary>
        /// Marks a choice for deletion without the protected-list check that ValueListChoiceDelete
        /// applies; userId may be null and is passed on as is. A missing choice is logged and
        /// returns Error with no label.
        /// </summary>
        public ValueListChoicesResult DeleteLogical(long valueListChoiceId, long? userId = null)
        {
            ValueListChoice valueListChoiceToDelete = _valueListChoiceService.GetById(valueListChoiceId,false, false);

            if (valueListChoiceToDelete == null)
            {
                Logger.Error($"value list choice was not found with id : {valueListChoiceId}");
                return GetServiceResult(null, ValueListChoicesResultEnum.Error);
            }

            valueListChoiceToDelete.MarkForDeletion(userId);
            _valueListChoiceService.Save(valueListChoiceToDelete);

            return GetServiceResult(valueListChoiceToDelete, ValueListChoicesResultEnum.DeleteSuccess);
        }

        /// <summary>
        /// Takes the label and description from the entity when one is given. labelName is only a
        /// fallback for a null entity or a null label, and LabelDescription is null without an
        /// entity.
        /// </summary>
        private ValueListChoicesResult GetServiceResult(ValueListChoice entity, ValueListChoicesResultEnum resultState, string labelName = null)
        {
            return new ValueListChoicesResult
            {
                LabelDescription = entity?.GetDescription(),
                LabelName = entity?.GetLabel() ?? labelName,
                ValueListChoicesResultEnum = resultState,
                ValueListChoice = entity
            };
        }

        /// <summary>
        /// Creates the choices one after another without a language; each is saved and translated
        /// before the next starts.
        /// </summary>
        private void CreateValueListChoices(IEnumerable<ListChoice> listChoices, long valueListId, IUserInfos user)
        {
            foreach (ListChoice listChoice in listChoices)
            {              
                CreateValueListChoice(listChoice, valueListId,user);
            }
        }

        /// <summary>
        /// The entity is saved before AddOrUpdateTranslation runs. The description goes both into
        /// InternalDescription and into the translation, and CreationUserId comes from
        /// listChoice.CreateUserId, not from the user argument.
        /// </summary>
        private ValueListChoice CreateValueListChoice(ListChoice listChoice, long valueListId, IUserInfos user, ILanguage language = null)
        {
            // InternalName is taken from the ListChoice's InternalName, or from Name when it has none.
            var valueListChoice = new ValueListChoice(_entityTranslationProvider, _valueListService)
            {
                InternalName = listChoice.InternalName ?? listChoice.Name,
                IsDefault = listChoice.IsDefault,
                ValueListId = valueListId,
                InternalDescription = listChoice.Description,
                CreationUserId = listChoice.CreateUserId
            };

            _valueListChoiceService.Save(valueListChoice);
            _translationUpdateService.AddOrUpdateTranslation(valueListChoice, listChoice.Name, listChoice.Description, user, language);

            return valueListChoice;
        }

        /// <summary>
        /// Fills in the default choice for field on every instance of metadataType that has no
        /// active value for it, on a Task.Run the caller does not wait for. Each instance uses the
        /// field domain property matching its own domain, or else the field's first property; that
        /// property's value list supplies the default. Instances with no property or no default
        /// choice are skipped. The rest get a new field value and are bulk-saved together once the
        /// parallel pass ends.
        /// </summary>
        public void SetDefaultListChoiceForFieldValue(Field field,
            IUserExtendedInfos user, MetadataType metadataType)
        {
            Task.Run(() =>
            {
                var metadataInstanceUpdateByBuck = new ThreadSafeList<MetadataInstance>();

                Parallel.ForEach(_metadataInstanceSearchService.GetAllForMetadataType(metadataType), metadataInstance =>
                {
                    if (metadataInstance.FieldValues.GetActiveFieldValue(field, null, true) == null)
                    {
                        var domainId = metadataInstance.GetDomainId();
                        var fieldDomainProperties = _fieldDomainPropertiesService.FindByFieldId(field.Id.Value).ToList();
                        FieldDomainProperty fieldDomainProperty = fieldDomainProperties.FirstOrDefault(vl => vl.DomainId == domainId);

                        if (fieldDomainProperty == null)
                        {
                            fieldDomainProperty = fieldDomainProperties.FirstOrDefault(); //fallback when metadata has no domain or no value associated
                        }
                        if (fieldDomainProperty == null)
                        {
                            Logger.Error($"Don't find value list affected by default field {field.Id}");
                            return;
                        }

                        // A null result means the list has no default choice, and the instance is
                        // left as it is.
                        var choice = _valueListChoiceService.GetDefaultChoiceForValueList(fieldDomainProperty.ValueListId.Value);
                        if (choice != null)
                        {
                            var choiceId = choice.Id.Value;
                            // The single default id goes through ClientToServer like a user
                            // selection, and the factory's Create builds a fresh field value from
                            // it.
                            var defaultFieldValue = _fieldValueTransformation.ClientToServer(field, new List<long> { choiceId }, user);

                            var defaultFieldValueToSave = _fieldValueFactory.Create(null, field, defaultFieldValue, user.Id);

                            metadataInstance.FieldValues.AddOrUpdate(defaultFieldValueToSave, user.Id);
                            // Only instances that were actually given a default are collected for
                            // the save.
                            metadataInstanceUpdateByBuck.Add(metadataInstance);
                        }
                    }
                });
                _metadataInstanceService.BulkSaveList(metadataInstanceUpdateByBuck, _licenceManagementService.AiSearchModuleIsActivate(), false, true);
            });
        }

        /// <summary>
        /// The same filling for association instances of associationDefinition, with two
        /// differences: the active value is read with false as the third argument, and only the
        /// field domain property without a domain is used. An instance with no such property or no
        /// default choice is skipped.
        /// </summary>
        public void SetDefaultListChoiceForFieldValue(Field field, IUserExtendedInfos user, AssociationDefinition associationDefinition)
        {
            Task.Run(() =>
            {
                var associationInstanceUpdateByBuck = new ThreadSafeList<AssociationInstance>();
                // SingleItemAsEnumerable wraps the one definition as the criteria's set of
                // definitions.
                var criteria = new AssociationInstanceSearchCriteria { AssociationDefinitions = associationDefinition.SingleItemAsEnumerable() };

                Parallel.ForEach(_associationInstanceSearchService.GetAllForCriteria(criteria), associationInstance =>
                {
                    if (associationInstance.FieldValues.GetActiveFieldValue(field, null, false) == null)
                    {
                        var fieldDomainProperty = _fieldDomainPropertiesService.FindByFieldId(field.Id.Value)
                            .FirstOrDefault(vl => vl.DomainId == null);
                        if (fieldDomainProperty == null)
                        {
                            Logger.Error($"Don't find value list affected by default field {field.Id}");
                            return;
                        }
                        var choice = _valueListChoiceService.GetDefaultChoiceForValueList(fieldDomainProperty.ValueListId.Value);
                        if (choice == null)
                        {
                            return;
                        }
                        var defaultFieldValue = _fieldValueTransformation.ClientToServer(field, new List<long> { choice.Id.Value }, user);
                        var defaultFieldValueToSave = _fieldValueFactory.Create(null, field, defaultFieldValue, user.Id);

                        associationInstance.FieldValues.AddOrUpdate(defaultFieldValueToSave, user.Id);
                        associationInstanceUpdateByBuck.Add(associationInstance);
                    }
                });
                _associationInstanceService.BulkSaveList(associationInstanceUpdateByBuck);
            });
        }

        /// <summary>
        /// Gathers the choices of every value list bound to the field for the given domains. If
        /// every requested domain has its own field domain property, only those domain-specific
        /// properties are used; otherwise the domain-less properties are added. Example: with
        /// properties for domains 1, 2 and none, request [1] uses domain 1 only, while [1, 3] uses
        /// domain 1 plus the domain-less one. An empty domainIds selects nothing, so the call logs
        /// and returns an empty list.
        /// </summary>
        public List<ValueListChoice> GetAllValueListChoicesForFieldAndDomain(long fieldId, List<long> domainIds)
        {
            var allFieldDomainProperties = _fieldDomainPropertiesService.GetAll().Where(fdp => fdp.FieldId == fieldId).ToList();
            var allFieldDomainIds = allFieldDomainProperties.Select(fdp => fdp.DomainId).ToList();

            List<FieldDomainProperty> fieldDomainProperties;

            if (domainIds.All(d => allFieldDomainIds.Contains(d)))
            {
                fieldDomainProperties = allFieldDomainProperties.Where(fdp => fdp.DomainId.HasValue && domainIds.Contains(fdp.DomainId.Value)).ToList();
            }
            else
            {
                fieldDomainProperties = allFieldDomainProperties.Where(fdp => !fdp.DomainId.HasValue || domainIds.Contains(fdp.DomainId.Value)).ToList();
            }

            if (!fieldDomainProperties.Any())
            {
                Logger.Error("Impossible to retrieve a FieldDomainProperty for field with ID : " + fieldId + " and Domains with IDs : " + string.Join(',', domainIds));
                return new List<ValueListChoice>();
            }

            // Every selected property must have a ValueListId; GetValueOrThrow is given a message
            // naming the property.
            List<long> valueListIds = fieldDomainProperties.Select(fdp => fdp.ValueListId.GetValueOrThrow("Impossible to retrieve ValueListId from FieldDomainProperty with ID : " + fdp.Id))
                .ToList();

            List<ValueList> valueLists = _valueListService.GetAll().Where(vl => valueListIds.Contains(vl.Id.Value)).ToList();
            List<ValueListChoice> valueListChoices = _valueListChoiceService.GetAllByValueListIds(valueListIds).ToList();

            // A single list with AlphabeticalSort switches the ordering for the merged choices of
            // all the lists.
            if (valueLists.Any(vl => vl.AlphabeticalSort))
            {
                // The sort key is GetLabel() with no language argument; otherwise choices are
                // ordered by DisplayOrder.
                return valueListChoices.OrderBy(vlc =>  vlc.GetLabel()).ToList();
            }

            return valueListChoices.OrderBy(vlc => vlc.DisplayOrder).ToList();
        }

        /// <summary>
        /// Turns a comma-separated string of labels into choices of the value list bound to field
        /// for domainId. An empty value returns the list's default choice when forCreation is true
        /// and one exists, and an empty list otherwise. Each label is matched against the choices'
        /// labels in language. An unmatched label is created through Save when the field is
        /// editable and the list allows user values; otherwise it throws
        /// InvalidValueListChoiceException.
        /// </summary>
        public List<ValueListChoice> GetValueListChoicesForFieldAndDomain(string value, Field field, long? domainId, ILanguage language, User user, bool forCreation)
        {
            List<ValueListChoice> valueListChoices = new List<ValueListChoice>();
            // Without a field domain property there is no value list to read, so an empty list is
            // returned.
            FieldDomainProperty fieldDomainProperty = _fieldDomainPropertiesService.FindBy(field.Id.Value, domainId, true);
            if (fieldDomainProperty == null)
                return valueListChoices;

            long valueListId = fieldDomainProperty.ValueListId.Value;

            ValueList valueList = _valueListService.GetById(valueListId, false, false);
            IEnumerable<ValueListChoice> allValueListChoices = _valueListChoiceService.GetAllByValueListId(valueListId);

            if (string.IsNullOrEmpty(value) && forCreation)
            {
                if (allValueListChoices.Any(c => c.IsDefault))
                {
                    // Only the first choice flagged as default is returned, even when several are
                    // flagged.
                    ValueListChoice valueListChoice = allValueListChoices.FirstOrDefault(c => c.IsDefault);
                    valueListChoices.Add(valueListChoice);
                    return valueListChoices;
                }
            }

            if (string.IsNullOrEmpty(value))
                return valueListChoices;

            // Labels are split on ',' with no trimming, and each piece must equal a choice label
            // exactly.
            string[] choicesLabels = value.Split(',');

            //Max selectioncount management
            if (valueList.MaxSelectionCount.HasValue && valueList.MaxSelectionCount > 0)
            {
                // Labels beyond MaxSelectionCount are dropped without error: with a limit of 2,
                // "A,B,C" keeps A and B.
                choicesLabels = choicesLabels.Take(valueList.MaxSelectionCount.Value).ToArray();
            }

            foreach (string choiceLabel in choicesLabels)
            {
                // Compared with ==, an ordinal, case-sensitive match against the label in
                // language.
                ValueListChoice valueListChoice = allValueListChoices.FirstOrDefault(c => c.GetLabel(language) == choiceLabel);
                if (valueListChoice != null)
                {
                    valueListChoices.Add(valueListChoice);
                    continue;
                }

                if (field.IsEditable && valueList.UserCanAddValues)
                {
                    // The label becomes both InternalName and Name, and CreateUserId reads
                    // user.Id.Value.
                    ListChoice newListChoice = new ListChoice()
                    {
                        InternalName = choiceLabel,
                        Name = choiceLabel,
                        CreateUserId = user.Id.Value
                    };
                    // forceCheck is false because UserCanAddValues was just tested above. A result
                    // without a ValueListChoice, whether from a clash, a protected list or an
                    // error, is turned into an exception.
                    ValueListChoicesResult valueListChoicesResult = this.Save(newListChoice, valueListId, user, forceCheck: false, language: language);
                    if (valueListChoicesResult.ValueListChoice == null)
                    {
                        throw new InvalidValueListChoiceException(valueListId, "Unable to add value \"" + choiceLabel + "\" to the valueList with ID : " + valueListId + " and field with ID : " + field.Id);
                    }
                    valueListChoices.Add(valueListChoicesResult.ValueListChoice);
                }
                else
                {
                    string message = "Invalid value \"" + choiceLabel + "\" selected for the valueList with ID : " + valueListId + " and field with ID : " + field.Id;
                    // The exception receives the list id through GetValueOrThrow, and the message
                    // names the rejected label.
                    throw new InvalidValueListChoiceException(valueList.Id.GetValueOrThrow("Impossible to retrieve the valueListId for field: " + field.Id), message);
                }
            }
            return valueListChoices;
        }
    }
}
