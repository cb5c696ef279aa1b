/*
 * Serves the administration screens that create, edit, reorder and delete fields owned by a
 * metadata type or an association definition, and feeds their grids and dropdowns. A posted view
 * model is copied onto a Field entity by ApplyModelToFieldEntity and passed to the fields
 * management service. The result enum that comes back decides which notifications go into the JSON
 * response. After a success, follow-up steps may run: the cached portal menu is dropped from the
 * session, composite keys are recomputed, saved user grid options for the metadata type are
 * deleted, and background tasks refresh the temporary tables. Lookup actions narrow their lists
 * with an ordinal, case-insensitive substring match on the label.
 */
using System.Globalization;
using System.Linq.Expressions;
using System.Threading.Tasks;
using CalreVik.BLL.Core.Criteria.Meta;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.DynamicGrid;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Meta.Abstractions;
using CalreVik.BLL.Core.Entities.ValueLists;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Core.Services.Abstractions.DynamicGrid;
using CalreVik.BLL.Core.Services.Abstractions.ValueList;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.Abstractions.ReferenceFieldTransformationManager;
using CalreVik.BLL.Services.Abstractions.TagTransformationManager;
using CalreVik.BLL.Services.Associations.Structure;
using CalreVik.BLL.Services.Meta.CompositeKey;
using CalreVik.BLL.Services.Meta.Fields;
using CalreVik.BLL.Services.Meta.MetadataTypes.Hierarchy;
using CalreVik.BLL.Services.Meta.Structure;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.UserGridOptions;
using CalreVik.BLL.Services.ValueLists.Choices;
using CalreVik.Contracts.Constants.Fields;
using CalreVik.Framework.ExecutionMessages;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Helpers;
using CalreVik.Front.BLL.Field;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.BLL.Notification;
using CalreVik.Front.BLL.Session;
using CalreVik.Front.UI.Areas.Administration.Models.ListsOfValues.EditorTemplates;
using CalreVik.Front.UI.Models.Shared.Metadata;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;

namespace CalreVik.Front.UI.Areas.Administration.Controllers
{
    /// <summary>
    /// Routed under the Administration area and marked with a feature requirement naming
    /// Custom_Metadata.
    /// </summary>
    [Area("Administration")]
    [FeatureRequirement("Custom_Metadata")]
    public class FieldController : CalreVikControllerBase
    {
        /// <summary>
        /// Shared by every instance; it is written to only by
        /// LogComputationCompositeKeyWarningAndError.
        /// </summary>
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

        private readonly IMetadataTypeService _metadataTypeService;

        private readonly IMetadataStructureService _metadataStructureService;

        private readonly IAssociationDefinitionService _associationDefinitionService;

        private readonly IAssociationDefinitionStructureService _associationDefinitionStructureService;

        private readonly IDataTypeService _dataTypeService;

        private readonly IFieldCategoryService _fieldCategoryService;

        private readonly IFieldsManagementService _fieldsManagementService;

        private readonly IFieldService _fieldService;

        private readonly IValueListService _valueListService;

        /// <summary>
        /// Saved grid options are deleted per metadata type whenever field order or list display
        /// settings change, so stale column layouts are not reused.
        /// </summary>
        private readonly IUserGridOptionManagementService _userGridOptionManagementService;

        private readonly IMetadataTypeHierarchyService _metadataTypeHierarchyService;

        /// <summary>
        /// Turns the client's selected parent field into the stored reference field value, and
        /// resolves parent and referencing fields for the lookups and table refreshes below.
        /// </summary>
        private readonly IReferenceFieldTransformationManager _referenceFieldTransformationManager;

        private readonly IUITranslationProvider _translationProvider;

        private readonly ICompositeKeyMassUpdateService _compositeKeyMassUpdateService;

        private readonly IValueListChoicesManagementService _valueListChoiceManagementService;
        
        private readonly IWeightService _weightService;
        
        /// <summary>
        /// Called only inside the background tasks started after a create, a translatability change
        /// or a delete.
        /// </summary>
        private readonly IUncrossedTableUpdateService _uncrossedTableUpdateService;
        
        /// <summary>
        /// Converts the initial value sent by the client into the form stored on the field.
        /// </summary>
        private readonly ITagTransformationManager _tagTransformationManager;

        /// <summary>
        /// Every dependency except IEntityTranslationProvider arrives here; the POST actions fetch
        /// that provider per request through GetService.
        /// </summary>
        public FieldController(IMetadataTypeService metadataTypeService, IMetadataStructureService metadataStructureService,
            IAssociationDefinitionService associationDefinitionService, IAssociationDefinitionStructureService associationDefinitionStructureService,
            IDataTypeService dataTypeService, IFieldCategoryService fieldCategoryService, IFieldsManagementService fieldsManagementService, IFieldService fieldService,
            IValueListService valueListService, IUserGridOptionManagementService userGridOptionManagementService, IMetadataTypeHierarchyService metadataTypeHierarchyService,
            IReferenceFieldTransformationManager referenceFieldTransformationManager, IUITranslationProvider translationProvider, ICompositeKeyMassUpdateService compositeKeyMassUpdateService,
            IUncrossedTableUpdateService uncrossedTableUpdateService, IValueListChoicesManagementService valueListChoiceManagementService,
            IWeightService weightService, ITagTransformationManager tagTransformationManager)
        {
            _metadataTypeService = metadataTypeService;
            _metadataStructureService = metadataStructureService;
            _associationDefinitionService = associationDefinitionService;
            _associationDefinitionStructureService = associationDefinitionStructureService;
            _dataTypeService = dataTypeService;
            _fieldCategoryService = fieldCategoryService;
            _fieldsManagementService = fieldsManagementService;
            _fieldService = fieldService;
            _valueListService = valueListService;
            _userGridOptionManagementService = userGridOptionManagementService;
            _metadataTypeHierarchyService = metadataTypeHierarchyService;
            _referenceFieldTransformationManager = referenceFieldTransformationManager;
            _translationProvider = translationProvider;
            _compositeKeyMassUpdateService = compositeKeyMassUpdateService;
            _uncrossedTableUpdateService = uncrossedTableUpdateService;
            _valueListChoiceManagementService = valueListChoiceManagementService;
            _weightService = weightService;
            _tagTransformationManager = tagTransformationManager;
        }

        /// <summary>
        /// Returns the grid rows of one field category of the element. elementType must be
        /// "MetadataType" or "AssociationDefinition" to pick the structure, and fieldCategoryId
        /// must name a category in that structure. Only visible fields in visible categories are
        /// loaded, so a hidden category is not found.
        /// </summary>
        public IActionResult GetFieldsForElementAndFieldCategory(long fieldCategoryId, long id, string elementType, [DataSourceRequest] DataSourceRequest request)
        {
            IEnumerable<FieldActionViewModel> fields = null;

            // The rights are read once per request and handed to the Load of every row.
            var navigationRights = ActiveUserRightsProvider.GetNavigationRights();

            if (elementType == "MetadataType")
            {
                var metadataType = _metadataTypeService.GetById(id, allowNonExisting: true);

                var metadataStructureParameters = new MetadataStructureParameters(metadataType, fieldVisibilityFilter: FieldVisibilityFilter.ShowOnlyVisible, categoryVisibilityFilter: CategoryVisibilityFilter.ShowOnlyVisible);
                var metadataStructure = _metadataStructureService.GetMetadataStructure(metadataStructureParameters);

                var fieldCategory = metadataStructure.FieldCategories.FirstOrDefault(x => x.FieldCategory.Id == fieldCategoryId);

                // Select is lazy, so rows are built only when ToDataSourceResult enumerates them
                // and applies the Kendo request's paging, sorting and filtering.
                fields = fieldCategory!.Fields
                                           .Select(f =>
                                           {
                                               var field = new FieldActionViewModel();
                                               field.Load(f, navigationRights: navigationRights);

                                               return field;
                                           });
            }

            if (elementType == "AssociationDefinition")
            {
                var associationDefinition = _associationDefinitionService.GetById(id, allowNonExisting: true);

                var associationDefinitionStructureParameters = new AssociationDefinitionStructureParameters(associationDefinition, fieldVisibilityFilter: FieldVisibilityFilter.ShowOnlyVisible, categoryVisibilityFilter: CategoryVisibilityFilter.ShowOnlyVisible);

                var associationDefinitionStructure = _associationDefinitionStructureService.GetAssociationDefinitionStructure(associationDefinitionStructureParameters);

                var fieldCategory = associationDefinitionStructure.FieldCategories.FirstOrDefault(x => x.FieldCategory.Id == fieldCategoryId);

                fields = fieldCategory!.Fields
                                           .Select(f =>
                                           {
                                               var field = new FieldActionViewModel();
                                               field.Load(f, navigationRights: navigationRights);

                                               return field;
                                           });
            }

            return Json(fields!.ToDataSourceResult(request));
        }

        /// <summary>
        /// Builds the data type dropdown for the field editor. The service already returns the list
        /// in order, and the optional text then narrows it by label.
        /// </summary>
        public IActionResult GetFieldDataTypes(string text, string elementType)
        {
            var dataTypesViewModel = new List<DropDownListViewModel>();

            var compare = CultureInfo.InvariantCulture.CompareInfo;

            var dataTypes = _dataTypeService.GetAllForFieldsOrdered().ToList();

            if (dataTypes.Any())
            {
                //Filter for field type and association definition
                if (elementType == "AssociationDefinition")
                {
                    // For association definitions the parent reference data type is taken out. If
                    // no such type exists, Find returns null and Remove leaves the list as it was.
                    var parentDataType = dataTypes.Find(d => d.IsParentReferenceField());
                    dataTypes.Remove(parentDataType);
                }

                foreach (var dataType in dataTypes)
                {
                    // Each entry carries the translated label, the id (assumed non-null) and the
                    // internal name.
                    dataTypesViewModel.Add(new DropDownListViewModel(dataType.GetLabel(), dataType.Id!.Value, dataType.InternalName));
                }
            }

            if (!string.IsNullOrEmpty(text))
            {
                // IndexOf with OrdinalIgnoreCase returns the match position or -1. For example,
                // the text "dat" matches the label "Date" at position 0 and is kept.
                dataTypesViewModel = dataTypesViewModel.Where(p => compare.IndexOf(p.EntityLabelName, text, CompareOptions.OrdinalIgnoreCase) >= 0).ToList();
            }

            return Json(dataTypesViewModel);
        }

        /// <summary>
        /// Creates a field from the popup. Validation failures, a null model and a field that does
        /// not count as new all fall through to the last return, with a null notification.
        /// </summary>
        [HttpPost]
        public IActionResult CreateField(FieldActionViewModel fieldActionViewModel)
        {
            UserNotification? notification = null;

            // Resolved here because the new Field entity needs it, along with the data type,
            // weight and category services.
            var entityTranslationProvider = GetService<IEntityTranslationProvider>();

            if (ModelState.IsValid && fieldActionViewModel != null)
            {
                var field = new Field(_dataTypeService, _weightService, _fieldCategoryService, entityTranslationProvider);

                // Copies the model onto the empty entity, including the model's Id, which is why
                // IsNew is checked afterwards.
                ApplyModelToFieldEntity(fieldActionViewModel, ref field);

                if (field.IsNew)
                {
                    // The value list chosen in the popup is the only optional argument taken from
                    // the model.
                    var fieldManagementResult = _fieldsManagementService.Create(field,
                        null, null, null,
                        null, false, true, fieldActionViewModel.SelectedValueListId, null);

                    // The post-create steps run only for fields whose creation fully succeeded.
                    // Association definition fields skip the cache refresh.
                    if (fieldManagementResult.FieldManagementResultEnum == FieldManagementResultEnum.AddSuccess)
                    {
                        // The result can ask for the menu to be rebuilt. Removing the session
                        // entry drops the cached copy.
                        if (fieldManagementResult.ReloadPortalMenu)
                        {
                            ContextAccessor.RemoveFromSession(SessionKeys.PortalMenu);
                        }

                        if (fieldActionViewModel.IsPartOfCompositeKey)
                        {
                            // Composite keys are rebuilt over the owner's existing instances. Any
                            // warnings or errors are only logged and never reach the user.
                            RecomputeCompositeKeysForFieldAssociableElement(field);
                        }
                        
                        if (fieldActionViewModel.MetadataTypeId.HasValue)
                        {
                            // Starts a background task and does not wait for it, so the response
                            // can return before the temporary table has been refreshed.
                            RefreshTemporaryTableAfterFieldCreate(field); 
                        }
                    }

                    // This outcome is reported as info and echoes the model back, unlike the error
                    // outcomes below.
                    if (fieldManagementResult.FieldManagementResultEnum == FieldManagementResultEnum.AnyPredefinedListSelect)
                    {
                        notification = new UserNotification("info", EnumTools.GetDescription(fieldManagementResult.FieldManagementResultEnum));

                        return Json(new { fieldActionViewModel = fieldActionViewModel, notification = notification, message = fieldManagementResult.FieldManagementResultEnum.ToString() });
                    }

                    // Error outcomes return without the model, so the popup gets only the
                    // notification and the enum name.
                    if (fieldManagementResult.FieldManagementResultEnum == FieldManagementResultEnum.AlreadyExist ||
                        fieldManagementResult.FieldManagementResultEnum == FieldManagementResultEnum.NeedPredefinedListWithDefaultValue ||
                        fieldManagementResult.FieldManagementResultEnum == FieldManagementResultEnum.AddError)
                    {
                        notification = new UserNotification("error", EnumTools.GetDescription((FieldManagementResultEnum)fieldManagementResult.FieldManagementResultEnum));

                        return Json(new { notification = notification, message = fieldManagementResult.FieldManagementResultEnum.ToString() });
                    }

                    // Any outcome not handled above, AddSuccess included, reaches this line. It is
                    // reported with the success type, using the enum description formatted with
                    // the field label.
                    notification = new UserNotification("success", EnumTools.GetDescriptionFormat((FieldManagementResultEnum)fieldManagementResult.FieldManagementResultEnum, fieldActionViewModel.Label));
                }
            }

            // The message is always the AddSuccess name, whatever happened above. The notification
            // carries the real outcome.
            return Json(new { fieldActionViewModel = fieldActionViewModel, message = FieldManagementResultEnum.AddSuccess.ToString(), notification = notification });
        }

        [HttpGet]
        public IActionResult CreateField(long entityId, string type)
        {
            var fieldActionViewModel = new FieldActionViewModel();

            if (type == "MetadataType")
            {
                var metadataType = _metadataTypeService.GetById(entityId, allowNonExisting: true);

                fieldActionViewModel.MetadataTypeId = metadataType.Id;
            }
            else if (type == "AssociationDefinition")
            {
                var associationDefinition = _associationDefinitionService.GetById(entityId, allowNonExisting: true);

                fieldActionViewModel.AssociationDefinitionId = associationDefinition.Id;
            }

            return PartialView("EditorTemplates/FieldActionPopUp", fieldActionViewModel);
        }

        [HttpGet]
        public IActionResult UpdateField(long id)
        {
            var fieldActionViewModel = new FieldActionViewModel();

            var field = _fieldService.GetById(id, allowNonExisting: true);

            fieldActionViewModel.Load(field, navigationRights: ActiveUserRightsProvider.GetNavigationRights());

            return PartialView("EditorTemplates/FieldActionPopUp", fieldActionViewModel);
        }

        /// <summary>
        /// Recomputes composite keys for the field's owner. MetadataTypeId takes precedence;
        /// otherwise AssociationDefinitionId is used, and GetValueOrThrow throws with its message
        /// if that is missing too.
        /// </summary>
        private void RecomputeCompositeKeysForFieldAssociableElement(Field field)
        {
            IEnumerable<IMessage> messageResults;

            if (field.MetadataTypeId.HasValue)
            {
                var metadataType = _metadataTypeService.GetById(field.MetadataTypeId.GetValueOrThrow("Impossible to retrieve the metadata type of the field"), allowNonExisting: true);

                messageResults = _compositeKeyMassUpdateService.RecomputeCompositeKeyForMetadataType(metadataType);
            }
            else
            {
                var associationDefinition = _associationDefinitionService.GetById(field.AssociationDefinitionId.GetValueOrThrow("Impossible to retrieve the association definition of the field"), allowNonExisting: true);

                messageResults = _compositeKeyMassUpdateService.RecomputeCompositeKeyForAssociationDefinition(associationDefinition);
            }

            // Only warning and error messages are kept. Informational results are dropped without
            // being logged.
            var warningOrErrorMessages = messageResults.Where(m => m.IsWarningOrError).ToList();

            if (warningOrErrorMessages.Any())
            {
                LogComputationCompositeKeyWarningAndError(warningOrErrorMessages);
            }
        }

        /// <summary>
        /// Writes the messages in parallel, at most five at a time, so log entries may not keep the
        /// list's order.
        /// </summary>
        private void LogComputationCompositeKeyWarningAndError(List<IMessage> warningOrErrorMessages)
        {
            var options = new ParallelOptions { MaxDegreeOfParallelism = 5 };

            Parallel.ForEach(warningOrErrorMessages, options, message =>
            {
                // The list holds only warnings and errors, so every message that is not Error is
                // logged as a warning.
                if (message.MessageLevel == MessageLevelEnum.Error)
                {
                    Logger.Error(message);
                }
                else
                {
                    Logger.Warn(message);
                }
            });
        }

        [HttpPost]
        public IActionResult UpdateFieldsOrder([FromBody] List<FieldActionViewModel> fieldActionViewModels)
        {
            List<UserNotification> notifications = new List<UserNotification>();
            UserNotification notification;

            var ListFieldManagementResult = new List<FieldManagementResult>();

            var entityTranslationProvider = GetService<IEntityTranslationProvider>();

            foreach (var fieldAction in fieldActionViewModels)
            {
                var field = _fieldService.GetById(fieldAction.Id!.Value, allowNonExisting: true);

                // Example: for a body [A (stored order 2), B (stored order 0)], A gets 0 and B
                // gets 1, so both are updated. A field already at its position is skipped and
                // produces no result.
                var currentdisplayOrder = fieldActionViewModels.IndexOf(fieldAction);

                if (field.DisplayOrder != currentdisplayOrder)
                {
                    field.DisplayOrder = currentdisplayOrder;

                    // Label and description come from the posted model. Category and
                    // translatability are passed as unchanged because only the order moved.
                    var fieldManagementResult = _fieldsManagementService.Update(field, fieldAction.Label, fieldAction.InternalDescription, categoryHasChanged: false,
                                                 updateTranslatability: false, valueListId: null);
                    if (fieldManagementResult != null)
                    {
                        ListFieldManagementResult.Add(fieldManagementResult);
                    }
                }
            }

            // Only the first entry's metadata type is used, so every entry is expected to share
            // that owner. An empty list or association definition fields skip the deletion.
            var metadataTypeId = fieldActionViewModels.FirstOrDefault()?.MetadataTypeId;

            if (metadataTypeId.HasValue)
            {
                _userGridOptionManagementService.DeleteByMetadataTypeIds(new List<long>() { metadataTypeId.GetValueOrThrow() });
            }

            foreach (var fieldManagementResult in ListFieldManagementResult)
            {
                // Only UpdateSuccess and AlreadyExist produce notifications. Other outcomes are
                // collected but not reported.
                switch (fieldManagementResult.FieldManagementResultEnum)
                {
                    case FieldManagementResultEnum.UpdateSuccess:

                        notification = new UserNotification("success", EnumTools.GetDescription(fieldManagementResult.FieldManagementResultEnum));

                        notifications.Add(notification);
                        break;

                    case FieldManagementResultEnum.AlreadyExist:

                        notification = new UserNotification("error", EnumTools.GetDescription(fieldManagementResult.FieldManagementResultEnum));

                        notifications.Add(notification);
                        break;
                }
            }

            // Duplicates are removed by message, so reordering ten fields gives one success notice
            // instead of ten.
            return Ok(notifications.DistinctBy(x => x.Message));
        }

        [HttpPost]
        public IActionResult UpdateField(FieldActionViewModel fieldActionViewModel)
        {
            var entityTranslationProvider = GetService<IEntityTranslationProvider>();

            List<UserNotification> notifications = new List<UserNotification>();

            if (ModelState.IsValid && fieldActionViewModel != null)
            {
                var field = _fieldService.GetById(fieldActionViewModel.Id!.Value, allowNonExisting: true);

                var fieldModificationDetected = DetectModificationBetweenFieldToUpdateWithModel(field, fieldActionViewModel);

                // Changing list display or extended edition invalidates saved grid layouts. They
                // are deleted before the update's outcome is known.
                if (field.DisplayInList != fieldActionViewModel.DisplayInList || field.RequireExtendedEdition != fieldActionViewModel.RequireExtendedEdition)
                {
                    if (fieldActionViewModel.MetadataTypeId.HasValue)
                    {
                        _userGridOptionManagementService.DeleteByMetadataTypeIds(new List<long>() { fieldActionViewModel.MetadataTypeId.GetValueOrThrow() });
                    }
                }

                FieldManagementResult fieldManagementResult;

                // The duplicate-label check runs before the entity is touched. Translations are
                // saved here, ahead of Update, so they are written even if Update later reports an
                // error.
                if (!_fieldsManagementService.ExistHomonymFieldByLabel(fieldActionViewModel.Label, field))
                {
                    if (fieldModificationDetected.LabelHasChanged || fieldModificationDetected.DescriptionHasChanged)
                    {
                        _fieldsManagementService.UpdateTranslation(fieldActionViewModel.Label, fieldActionViewModel.InternalDescription, field);
                    }
                }
                else
                {
                    var errorMessage = _translationProvider.GetLabel("UI.Administration.MetadataTypeAction", "fieldNameAlreadyExist");

                    notifications.Add(new UserNotification("error", errorMessage, fieldActionViewModel.Label));

                    // A duplicate label returns at once with an error, and the entity is left
                    // unchanged.
                    return Json(new { notification = notifications, message = FieldManagementResultEnum.AlreadyExist.ToString() });
                }

                ApplyModelToFieldEntity(fieldActionViewModel, ref field);

                // The detected category and translatability changes tell the service which extra
                // work the update needs.
                fieldManagementResult = _fieldsManagementService.Update(field, fieldActionViewModel.Label, fieldActionViewModel.InternalDescription, fieldModificationDetected.CategoryHasChanged,
                                fieldModificationDetected.TranslatabilityHasChanged, fieldActionViewModel.SelectedValueListId);

                // This outcome adds an error but does not return, so the response still ends with
                // the UpdateSuccess message name.
                if (fieldManagementResult.FieldManagementResultEnum == FieldManagementResultEnum.NeedPredefinedListWithDefaultValue)
                {
                    notifications.Add(new UserNotification("error", EnumTools.GetDescription(fieldManagementResult.FieldManagementResultEnum)));
                }

                if (fieldManagementResult.FieldManagementResultEnum == FieldManagementResultEnum.UpdateSuccess)
                {
                    if (fieldModificationDetected.IsPartOfCompositeKeyHasChanged)
                    {
                        RecomputeCompositeKeysForFieldAssociableElement(field);
                    }

                    // The menu is rebuilt when the mandatory flag changes, or when a mandatory
                    // field moves to another category.
                    if (fieldModificationDetected.MandatoryHasChanged || (fieldModificationDetected.CategoryHasChanged && fieldActionViewModel.IsMandatory))
                    {
                        ContextAccessor.RemoveFromSession(SessionKeys.PortalMenu);
                    }

                    // When a predefined list field becomes mandatory, existing instances of its
                    // owner receive the list's default choice. If both owner ids were set, the
                    // metadata type message replaces the association one.
                    if (field.DataType.IsPredefinedList() && fieldModificationDetected.MandatoryHasChanged && field.IsMandatory)
                    {
                        UserNotification messageUpdateFieldValue = null;

                        if (field.AssociationDefinitionId.HasValue)
                        {
                            var associationDefinition = _associationDefinitionService.GetById(field.AssociationDefinitionId.Value, false);
                            _valueListChoiceManagementService.SetDefaultListChoiceForFieldValue(field, NavigationContextManager.User, associationDefinition);
                            var message = _translationProvider.GetLabel("Enum.FieldManagementResult", "messageUpdateFieldValueAssociationInstance");

                            messageUpdateFieldValue = new UserNotification("info", message);
                        }

                        if (field.MetadataTypeId.HasValue)
                        {
                            var metadataType = _metadataTypeService.GetById(field.MetadataTypeId.Value, false);
                            _valueListChoiceManagementService.SetDefaultListChoiceForFieldValue(field, NavigationContextManager.User, metadataType);
                            var message = _translationProvider.GetLabel("Enum.FieldManagementResult", "messageUpdateFieldValueMetadataInstance");

                            messageUpdateFieldValue = new UserNotification("info", message);
                        }

                        notifications.Add(messageUpdateFieldValue);
                    }

                    notifications.Add(new UserNotification("success", EnumTools.GetDescription(fieldManagementResult.FieldManagementResultEnum)));

                    // Only metadata type fields have temporary table data to refresh. The refresh
                    // runs in the background.
                    if (field.MetadataTypeId.HasValue && fieldModificationDetected.TranslatabilityHasChanged)
                    {
                        RefreshTemporaryTableAfterUpdateIsTranslatedForFields(field);
                    }
                }

                // The error outcomes below return early. The success branch above never matches
                // them, so no follow-up step has run.
                if (fieldManagementResult.FieldManagementResultEnum == FieldManagementResultEnum.CompositeKeyMandatory)
                {
                    notifications.Add(new UserNotification("error", EnumTools.GetDescription(fieldManagementResult.FieldManagementResultEnum)));

                    return Json(new { notification = notifications, message = fieldManagementResult.FieldManagementResultEnum.ToString() });
                }

                if (fieldManagementResult.FieldManagementResultEnum == FieldManagementResultEnum.AlreadyExist)
                {
                    notifications.Add(new UserNotification("info", EnumTools.GetDescription(fieldManagementResult.FieldManagementResultEnum)));

                    return Json(new { notification = notifications, message = fieldManagementResult.FieldManagementResultEnum.ToString() });
                }

                if (fieldManagementResult.FieldManagementResultEnum == FieldManagementResultEnum.UpdateError)
                {
                    notifications.Add(new UserNotification("error", EnumTools.GetDescription(fieldManagementResult.FieldManagementResultEnum)));

                    return Json(new { notification = notifications, message = fieldManagementResult.FieldManagementResultEnum.ToString() });
                }
            }

            return Json(new { fieldActionViewModel = fieldActionViewModel, notification = notifications, message = FieldManagementResultEnum.UpdateSuccess.ToString() });
        }

        /// <summary>
        /// Compares the stored field with the posted model and reports which properties differ.
        /// Labels are compared with case-sensitive string equality.
        /// </summary>
        private FieldModificationDetected DetectModificationBetweenFieldToUpdateWithModel(Field fieldToUpdate, FieldActionViewModel fieldModel)
        {
            // A null or empty model description becomes string.Empty, so it compares equal to an
            // empty stored description and does not count as a change.
            var description = string.IsNullOrEmpty(fieldModel.InternalDescription) ? string.Empty : fieldModel.InternalDescription;

            return new FieldModificationDetected
            {
                CategoryHasChanged = (fieldToUpdate.FieldCategoryId != fieldModel.FieldCategoryId),
                MandatoryHasChanged = (fieldToUpdate.IsMandatory != fieldModel.IsMandatory),
                LabelHasChanged = (fieldToUpdate.GetLabel() != fieldModel.Label),
                DescriptionHasChanged = (fieldToUpdate.GetDescription() != description),
                TranslatabilityHasChanged = (fieldToUpdate.IsTranslated != fieldModel.IsTranslated),
                IsPartOfCompositeKeyHasChanged = (fieldToUpdate.IsPartOfCompositeKey != fieldModel.IsPartOfCompositeKey)
            };
        }

        /// <summary>
        /// Copies the popup model onto the entity. The internal label and description are set only
        /// for new fields; existing fields get them through UpdateTranslation and Update.
        /// </summary>
        private void ApplyModelToFieldEntity(FieldActionViewModel fieldViewModel, ref Field field)
        {
            if (fieldViewModel.IsNew)
            {
                field.SetInternalFields(fieldViewModel.Label, fieldViewModel.InternalDescription);
            }

            // The model's Id overwrites the entity's, which decides whether CreateField treats the
            // entity as new.
            field.Id = fieldViewModel.Id;

            field.MetadataTypeId = fieldViewModel.MetadataTypeId;

            field.AssociationDefinitionId = fieldViewModel.AssociationDefinitionId;

            field.DataTypeId = fieldViewModel.DataTypeId;
            field.FieldCategoryId = fieldViewModel.FieldCategoryId;
            field.IsMandatory = fieldViewModel.IsMandatory;
            field.IsEditable = fieldViewModel.IsEditable;
            // Every data type rule below reads field.DataType, so those lines must stay after
            // DataTypeId is assigned. Initial value usage is enabled only when the user asked for
            // it, a value was given and the data type allows one.
            field.EnableInitialValueUsage = fieldViewModel.EnableInitialValueUsage && !string.IsNullOrEmpty(fieldViewModel.InitialValue) &&
                DataTypeKeys.AuthorizeInitialValueForField(field.DataType.InternalName);
            field.InsertOnly = fieldViewModel.InsertOnly;
            field.IsPartOfCompositeKey = fieldViewModel.IsPartOfCompositeKey;
            // The value is parsed whenever the model's flag is set, even if
            // EnableInitialValueUsage above ended up false. Otherwise an empty string is stored.
            field.InitialValue = fieldViewModel.EnableInitialValueUsage
                ? _tagTransformationManager.ParseClientInitialValue(fieldViewModel.InitialValue)
                : "";
            field.DisplayOrder = fieldViewModel.Order;
            // A field marked as in deletion is stored as invisible.
            field.IsVisible = !fieldViewModel.InDeletion;
            field.RequireExtendedEdition = fieldViewModel.RequireExtendedEdition;
            field.DisplayInList = fieldViewModel.DisplayInList;
            field.DisplayInAssociation = fieldViewModel.DisplayInAssociation;
            // Autocomplete follows the model's main label flag, not the filtered one below. For
            // example, a model with IsMainLabel true on a data type that cannot be in the label
            // stores IsMainLabel false, and ApplyAutoComplete is false too.
            field.ApplyAutoComplete = fieldViewModel.ApplyAutoComplete && !fieldViewModel.IsMainLabel;
            field.IsMainLabel = fieldViewModel.IsMainLabel && DataTypeKeys.CanBeIncludedInLabel(field.DataType.InternalName);
            field.IsTranslated = fieldViewModel.IsTranslated && DataTypeKeys.IsTranslatable(field.DataType.InternalName);
            field.UserDeletable = fieldViewModel.UserDeletable;
            field.RefreshInitialValueOnUpdate = fieldViewModel.RefreshInitialValueOnUpdate;

            // With no parent selected, the existing reference is kept, which matters for updates
            // of loaded entities.
            if (fieldViewModel.SelectedParentFieldId.HasValue)
            {
                field.ReferenceField = _referenceFieldTransformationManager.ParseClientSelectedValues(fieldViewModel.SelectedParentFieldId);
            }
        }

        /// <summary>
        /// Deletes the selected fields one by one and builds one notification for each. Portal menu
        /// reload, composite key recompute and temporary table refresh happen once, after the loop.
        /// </summary>
        public IActionResult DeleteField(List<long> selectedFields)
        {
            var notifications = new List<UserNotification>();

            var recomputeCompositeKeyMessage = false;

            var selectedLongs = new List<long>();

            Field field = null;
            var managementResults = new List<FieldManagementResult>();

            foreach (var fieldId in selectedFields)
            {
                field = _fieldService.GetById(fieldId, false);

                // Read before deletion. Only metadata type fields are queued for the temporary
                // table refresh.
                var isAttributesFieldCheck = field.MetadataTypeId.HasValue;

                // Any composite key field in the selection sets the recompute flag, and any later
                // failure clears it. For example, [key field deleted, other field DeleteError]
                // ends with the flag false and no recompute.
                if (field.IsPartOfCompositeKey)
                {
                    recomputeCompositeKeyMessage = true;
                }

                var managementResult = _fieldsManagementService.FieldDelete(fieldId);
                managementResults.Add(managementResult);

                UserNotification notification = null;
                // The enum description acts as a format string, with the field name returned by
                // the service filled in.
                var messageResult = string.Format(EnumTools.GetDescription(managementResult.FieldManagementResultEnum), managementResult.FieldName);

                if (managementResult.FieldManagementResultEnum == FieldManagementResultEnum.DeleteSuccess)
                {
                    if (isAttributesFieldCheck)
                    {
                        selectedLongs.Add(fieldId);
                    }

                    notification = new UserNotification("success", messageResult);
                }
                else if (managementResult.FieldManagementResultEnum == FieldManagementResultEnum.DeleteError)
                {
                    recomputeCompositeKeyMessage = false;
                    notification = new UserNotification("error", messageResult);
                }
                else if (managementResult.FieldManagementResultEnum == FieldManagementResultEnum.UndeletableField)
                {
                    recomputeCompositeKeyMessage = false;
                    notification = new UserNotification("error", messageResult);
                }
                else if (managementResult.FieldManagementResultEnum == FieldManagementResultEnum.CompositeKeyMandatory)
                {
                    recomputeCompositeKeyMessage = false;
                    notification = new UserNotification("error", messageResult);
                }

                notifications.Add(notification);
            }

            if (managementResults.Any(r => r.ReloadPortalMenu))
            {
                ContextAccessor.RemoveFromSession(SessionKeys.PortalMenu);
            }

            if (recomputeCompositeKeyMessage)
            {
                // Uses the owner of the last field in the loop, so all selected fields are
                // expected to share one owner.
                RecomputeCompositeKeysForFieldAssociableElement(field);

                var message = _translationProvider.GetLabel("Enum.FieldManagementResult", "recomputeCompositeKeyMessage");

                notifications.Add(new UserNotification() { Type = "info", Message = message });
            }

            if (selectedLongs.Any())
            {
                // Starts a background task for the metadata type fields that were deleted
                // successfully.
                RefreshTemporaryTableAfterFieldValuesDelete(selectedLongs);
            }

            return Json(new { notifications = notifications, managementResults = managementResults });
        }

        /// <summary>
        /// Runs the refresh on a thread pool task that nobody awaits. Exceptions thrown inside it,
        /// including those from GetValueOrThrow, never reach the request. The temporary table is
        /// refreshed for the new field first, then the field's reference fields for its metadata
        /// type.
        /// </summary>
        private void RefreshTemporaryTableAfterFieldCreate(Field createField)
        {
            var asyncTask = new Task(() =>
                {
                    _uncrossedTableUpdateService.RefreshTemporaryTableAfterFieldsCreate(new FieldsChangesParameters { FieldIds = new List<long>() { createField.Id.GetValueOrThrow("Impossible to retrieve the ID of the created field " + createField.InternalName) } });

                    _uncrossedTableUpdateService.RefreshReferenceFieldsInTemporaryTable(new ReferenceFieldRefreshParameter { MetadataTypeIds = new List<long>() { createField.MetadataTypeId.GetValueOrThrow("Impossible to retrieve the metadata type ID of the created field") }, FieldIds = new List<long>() { createField.Id.GetValueOrThrow("Impossible to retrieve the field ID of the created field") } });
                }
            );

            asyncTask.Start();
        }

        /// <summary>
        /// Runs in an unawaited background task. After the field's own temporary table data is
        /// refreshed, fields that reference it are looked up; if there are any, their data is
        /// refreshed as well.
        /// </summary>
        private void RefreshTemporaryTableAfterUpdateIsTranslatedForFields(Field updatedField)
        {
            var asyncTask = new Task(() =>
            {
                _uncrossedTableUpdateService.RefreshTemporaryTableAfterUpdateIsTranslatedForFields(new FieldsChangesParameters { FieldIds = new List<long>() { updatedField.Id.GetValueOrThrow("Impossible to retrieve the ID of the updated field") } });

                var referencingFields = _referenceFieldTransformationManager.GetReferencingField(updatedField);

                var referencingFieldIds = referencingFields.Select(f => f.Id.GetValueOrThrow($"Impossible to retrieve the field ID of field with InternalName {f.InternalName} and MetadataType with ID {f.MetadataTypeId}")).
                                                            ToList();

                if (referencingFieldIds.Any())
                {
                    // Id.Value is safe here because GetValueOrThrow above has already checked that
                    // the id exists.
                    _uncrossedTableUpdateService.RefreshTemporaryTableAfterReferencedFieldsDelete(new FieldsChangesParameters { FieldIds = new List<long>() { updatedField.Id.Value } });

                    _uncrossedTableUpdateService.RefreshReferenceFieldsInTemporaryTable(new ReferenceFieldRefreshParameter { FieldIds = referencingFieldIds });
                }
            }
            );

            asyncTask.Start();
        }

        /// <summary>
        /// Runs the delete refresh in an unawaited background task. The empty check repeats the
        /// caller's guard so the service is never called with no ids.
        /// </summary>
        private void RefreshTemporaryTableAfterFieldValuesDelete(List<long> selectedFields)
        {
            var asyncTask = new Task(() =>
            {
                if (!selectedFields.Any()) return;

                _uncrossedTableUpdateService.RefreshTemporaryTableAfterFieldsDelete(new FieldsChangesParameters { FieldIds = selectedFields });
            }
            );

            asyncTask.Start();
        }

        /// <summary>
        /// Builds the value list dropdown. Unlike the other lookups, it sorts by label after
        /// filtering, using the default string comparer.
        /// </summary>
        public IActionResult GetAllValuesLists(string text)
        {
            var compare = CultureInfo.InvariantCulture.CompareInfo;

            var valuesListsViewModel = new List<DropDownListViewModel>();

            var valuesLists = _valueListService.GetAll().ToList();

            if (valuesLists.Any())
            {
                foreach (var valuesList in valuesLists)
                {
                    valuesListsViewModel.Add(new DropDownListViewModel(valuesList.GetLabel(), valuesList.Id!.Value, valuesList.InternalName));
                }
            }

            if (!string.IsNullOrEmpty(text))
            {
                valuesListsViewModel = valuesListsViewModel.Where(p => compare.IndexOf(p.EntityLabelName, text, CompareOptions.OrdinalIgnoreCase) >= 0).ToList();
            }

            valuesListsViewModel = valuesListsViewModel.OrderBy(vl => vl.EntityLabelName).ToList();

            return Json(valuesListsViewModel);
        }

        public IActionResult GetAllPossibleFieldCategories(string text)
        {
            var compare = CultureInfo.InvariantCulture.CompareInfo;

            var fieldCategoryViewModel = new List<DropDownListViewModel>();

            // Only visible, non-internal categories are offered. They keep the service's order.
            var fieldCategories = _fieldCategoryService.GetAll().Where(fc => fc.IsVisible && !fc.IsInternalCategory).ToList();

            if (fieldCategories.Any())
            {
                foreach (var fieldCategory in fieldCategories)
                {
                    fieldCategoryViewModel.Add(new DropDownListViewModel(fieldCategory.GetLabel(), fieldCategory.Id!.Value, fieldCategory.InternalName));
                }
            }

            if (!string.IsNullOrEmpty(text))
            {
                fieldCategoryViewModel = fieldCategoryViewModel.Where(p => compare.IndexOf(p.EntityLabelName, text, CompareOptions.OrdinalIgnoreCase) >= 0).ToList();
            }

            return Json(fieldCategoryViewModel);
        }

        /// <summary>
        /// Lists the metadata types in the ancestry tree of the child type, limited to metadata
        /// types the user may read. childMetadataTypeId must be supplied. If the type is not found,
        /// an empty list is returned.
        /// </summary>
        public IActionResult GetAllPossibleParentMetadata(long? childMetadataTypeId)
        {
            var userSecurities = ActiveUserRightsProvider.GetNavigationRights().AllUserDomainRoleMetadataRights;

            var metadataType = _metadataTypeService.GetById(childMetadataTypeId!.Value, true, true);

            if (metadataType != null)
            {
                // The readable metadata type ids are deduplicated before being passed as the
                // filter.
                var children = _metadataTypeHierarchyService.GetParentAncestry(childMetadataTypeId.Value, userSecurities.Where(r => r.AllowRead).Select(r => r.MetadataTypeId.Value).Distinct().ToList(), false);

                // The tree is flattened below its root, and types appearing in several branches
                // are kept once by id.
                var result = GetAllChildren(children).Select(m => m.MetadataType).
                                                        DistinctBy(d => d.Id!.Value).
                                                        ToList();

                return Json(result.Select(c => new { MetadataTypeId = c.Id, MetadataLabelName = c.GetLabel() }).ToList());
            }

            return Json(new List<MetadataType>());
        }

        /// <summary>
        /// Lists the fields of the parent metadata type that a parent reference field may point at.
        /// Without a parent id, an empty list is returned.
        /// </summary>
        public IActionResult GetAllParentField(long? parentMetadataTypeId, long? currentMetadataTypeId, long? currentFieldId)
        {
            var metadataType = _metadataTypeService.GetById(currentMetadataTypeId!.Value, allowNonExisting: true);

            // Collects the ids of parent fields that the current type's parent reference fields
            // already point at, so they are not offered twice.
            var currentMetadataTypeFields = _fieldService.GetAllForMetadataType(metadataType).Where(f => f.DataType.IsParentReferenceField()).
                                                                        Select(f => _referenceFieldTransformationManager.GetParentFieldByReferenceFieldId(f.ReferenceField)).
                                                                        ToList();

            if (parentMetadataTypeId.HasValue)
            {
                var parentMetadataType = _metadataTypeService.GetById(parentMetadataTypeId.Value, allowNonExisting: true);

                var criteria = new FieldCriteria(parentMetadataType, fieldVisibilityFilter: FieldVisibilityFilter.ShowAll);
                // Only String and numeric fields qualify, hidden ones included, ordered by label.
                var fields = _fieldService.GetByFilter(criteria).
                                          Where(f => f.DataType.Is("String") || f.DataType.IsNumeric()).
                                          OrderBy(f => f.GetLabel()).
                                          ToList();

                if (currentMetadataTypeFields.Any())
                {
                    fields = fields.Where(f => !currentMetadataTypeFields.Contains(f.Id)).ToList();
                }

                var result = fields.Select(c => new { FieldId = c.Id, FieldLabelName = c.GetLabel() }).ToList();

                // When editing, the field's own current target was excluded above and is added
                // back at the end, out of label order. Example: targets 10 and 12 exist and the
                // edited field points at 12, so the result drops both ids and then appends 12.
                if (currentFieldId.HasValue)
                {
                    var field = _fieldService.GetById(currentFieldId.Value, allowNonExisting: true);

                    var parentField = _referenceFieldTransformationManager.GetParentFieldByReferenceField(field.ReferenceField);

                    result.Add(new
                    {
                        FieldId = parentField.Id,
                        FieldLabelName = parentField.GetLabel()
                    });
                }

                return Json(result.ToList());
            }

            return Json(new List<Field>());
        }

        /// <summary>
        /// Returns all nodes below the item: its direct nodes first, then each node's descendants
        /// in order. Example: root with A (child A1) and B gives A, B, A1. The item itself is not
        /// included.
        /// </summary>
        public IEnumerable<MetadataTypeHierarchy> GetAllChildren(MetadataTypeHierarchy item)
        {
            return item.Nodes.Concat(item.Nodes.SelectMany(GetAllChildren));
        }

        [HttpPost]
        public IActionResult PossibleDisableFlagIsMainLabel(long metadataTypeId)
        {
            var metadataType = _metadataTypeService.GetById(metadataTypeId, true);

            if (metadataType is null)
            {
                return Json(false);
            }

            var metadataStructureParameters = new MetadataStructureParameters(metadataType,
                                                                                                        fieldVisibilityFilter: FieldVisibilityFilter.ShowOnlyVisible,
                                                                                                        categoryVisibilityFilter: CategoryVisibilityFilter.ShowOnlyVisible);
            var metadataStructure = _metadataStructureService.GetMetadataStructure(metadataStructureParameters);

            var countMainLabel = metadataStructure.FieldCategories.SelectMany(fc => fc.Fields).Count(f => f.IsMainLabel);
            var result = countMainLabel > 1;

            return Json(result);
        }
    }
}
