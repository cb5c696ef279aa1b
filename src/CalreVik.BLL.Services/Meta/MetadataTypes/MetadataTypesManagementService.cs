/*
 * Creates, updates, hides, re-shows and reorders metadata types, and answers licence-filtered
 * queries and a creation-rights check over them. Save is the main path. It checks that the name is
 * unique and copies the requested flags onto the entity, then persists it. Only after that does it
 * run the steps that need the saved Id: portal menu upkeep, the AI search indexer, reference data,
 * the ToolUrl/ToolTechnology/Ranking fields, data-quality association definitions, translations,
 * menus, default fields and temporary uncrossed tables. Hiding a type, through Save with isVisible
 * false or through MetadataTypeDelete, does not remove its row. It sets IsVisible to false and
 * removes fields in other types that reference this type's fields, plus its menu, role rights and
 * grid options. MetadataTypesDelete adds a single bulk portal removal after the individual
 * deletes.
 */
using CalreVik.BLL.Core.Comparers;
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.DynamicGrid;
using CalreVik.BLL.Core.Entities.Features;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Meta.Abstractions;
using CalreVik.BLL.Core.Entities.ValueLists;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Core.Services.Abstractions.DynamicGrid;
using CalreVik.BLL.Core.Services.Abstractions.ValueList;
using CalreVik.BLL.Services.Abstractions;
using CalreVik.BLL.Services.Abstractions.ReferenceFieldTransformationManager;
using CalreVik.BLL.Services.Associations.AssociationDefinitionManagement;
using CalreVik.BLL.Services.Associations.DefinitionSearch;
using CalreVik.BLL.Services.Globalization;
using CalreVik.BLL.Services.Licence;
using CalreVik.BLL.Services.Menu;
using CalreVik.BLL.Services.Meta.Fields;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.Portal;
using CalreVik.BLL.Services.ReferenceData;
using CalreVik.BLL.Services.Scheduling.Execution.Executor;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.BLL.Services.UserGridOptions;
using CalreVik.BLL.Services.ValueLists.FieldDomainProperties;
using CalreVik.Contracts.Constants.Licences;
using CalreVik.Framework.Helpers;
using NLog;

#pragma warning disable 1998

namespace CalreVik.BLL.Services.Meta.MetadataTypes
{
    using CalreVik.BLL.Core.Authentication;
    using CalreVik.BLL.Core.Services.Globalization.Abstractions;
    using CalreVik.BLL.Core.Services.Scheduler;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Menu = CalreVik.BLL.Core.Entities.Features.Menu;

    /// <summary>
    /// Coordinates many domain services; it holds no per-call state of its own, and every method
    /// works only through the injected services below.
    /// </summary>
    public class MetadataTypesManagementService : IMetadataTypeManagementService
    {
        private readonly IEntityTranslationProvider _entityTranslationProvider;
        private readonly IMetadataTypeService _metadataTypeService;
        private readonly ITranslationUpdateService _translationUpdateService;
        private readonly IMetadataCategoryService _metadataCategoryService;
        private readonly IMetadataFamilyService _metadataFamilyService;
        private readonly IMenuManagementService _menuManagementService;
        private readonly IFieldsManagementService _fieldsManagementService;
        private readonly IMetadataTypeMenuService _metadataTypeMenuService;
        private readonly IMenuService _menuService;
        private readonly IRoleRightMetadataService _roleRightMetadataService;
        private readonly IAssociationDefinitionManagementService _associationDefinitionManagementService;
        private readonly IAssociationLinkTypeService _associationLinkTypeService;
        private readonly IAssociationDefinitionSearchService _associationDefinitionSearchService;
        private readonly IFieldDomainPropertiesManagementService _fieldDomainPropertiesManagementService;
        private readonly IFieldService _fieldService;
        private readonly IValueListService _valueListService;
        private readonly IUserGridOptionManagementService _userGridOptionManagementService;
        private readonly IReferenceFieldTransformationManager _referenceFieldTransformationManager;
        private readonly ILicenceManagementService _licenceManagementService;
        /// <summary>
        /// Maintains the temporary uncrossed (report) tables that are created or refreshed when a
        /// type or one of its fields is added or removed.
        /// </summary>
        private readonly IUncrossedTableUpdateService _uncrossedTableUpdateService;
        private readonly IFieldCategoryService _fieldCategoryService;

        /// <summary>
        /// Removes or recalculates a type's portal menu entries when its visibility, family or
        /// portal link type changes.
        /// </summary>
        private readonly IPortalMenuCalculationService _portalMenuCalculationService;
        private readonly ITranslationContext _translationContext;
        private readonly IReferenceDataManagementService _referenceDataManagementService;
        /// <summary>
        /// Runs scheduled jobs on demand; Save uses it to start the "AiSearchIndexer" schedule.
        /// </summary>
        private readonly ISchedulingExecutorService _schedulingExecutorService;
        private readonly IScheduleService _scheduleService;

        /// <summary>
        /// Stores each injected dependency unchanged and does no other work.
        /// </summary>
        public MetadataTypesManagementService(IEntityTranslationProvider entityTranslationProvider, IMetadataTypeService metadataTypeService, ITranslationUpdateService translationUpdateService, IMetadataCategoryService metadataCategoryService, IMetadataFamilyService metadataFamilyService, IMenuManagementService menuManagementService, IFieldsManagementService fieldsManagementService, IMetadataTypeMenuService metadataTypeMenuService, IMenuService menuService, IRoleRightMetadataService roleRightMetadataService, IAssociationDefinitionManagementService associationDefinitionManagementService, IAssociationLinkTypeService associationLinkTypeService, IAssociationDefinitionSearchService associationDefinitionSearchService, IFieldDomainPropertiesManagementService fieldDomainPropertiesManagementService, IFieldService fieldService, IValueListService valueListService, IUserGridOptionManagementService userGridOptionManagementService, IReferenceFieldTransformationManager referenceFieldTransformationManager, ILicenceManagementService licenceManagementService, IUncrossedTableUpdateService uncrossedTableUpdateService, IFieldCategoryService fieldCategoryService, IPortalMenuCalculationService portalMenuCalculationService, ITranslationContext translationContext, IReferenceDataManagementService referenceDataManagementService, ISchedulingExecutorService schedulingExecutorService, IScheduleService scheduleService)
        {
            _entityTranslationProvider = entityTranslationProvider;
            _metadataTypeService = metadataTypeService;
            _translationUpdateService = translationUpdateService;
            _metadataCategoryService = metadataCategoryService;
            _metadataFamilyService = metadataFamilyService;
            _menuManagementService = menuManagementService;
            _fieldsManagementService = fieldsManagementService;
            _metadataTypeMenuService = metadataTypeMenuService;
            _menuService = menuService;
            _roleRightMetadataService = roleRightMetadataService;
            _associationDefinitionManagementService = associationDefinitionManagementService;
            _associationLinkTypeService = associationLinkTypeService;
            _associationDefinitionSearchService = associationDefinitionSearchService;
            _fieldDomainPropertiesManagementService = fieldDomainPropertiesManagementService;
            _fieldService = fieldService;
            _valueListService = valueListService;
            _userGridOptionManagementService = userGridOptionManagementService;
            _referenceFieldTransformationManager = referenceFieldTransformationManager;
            _licenceManagementService = licenceManagementService;
            _uncrossedTableUpdateService = uncrossedTableUpdateService;
            _fieldCategoryService = fieldCategoryService;
            _portalMenuCalculationService = portalMenuCalculationService;
            _translationContext = translationContext;
            _referenceDataManagementService = referenceDataManagementService;
            _schedulingExecutorService = schedulingExecutorService;
            _scheduleService = scheduleService;
        }

        /// <summary>
        /// Creates the type when metadataTypeModel.Id is null and updates it otherwise. Every
        /// failure, including a null model, is caught, logged and reported in the returned result
        /// rather than thrown. The model's InternalName may be rewritten with a numeric suffix for
        /// new types.
        /// </summary>
        public MetadataTypeManagementResult Save(IParameterElementModel metadataTypeModel, long metadataCategoryId, long userId, long? portalMenuAssociationLinkTypeId = null, string color = null, bool showInPortal = false,
                                                 bool allowComments = false, bool isVisible = false, bool activateDataQuality = false, string pictureKey = null, bool showCreationUserInList = false, bool showCreationTimeInList = false,
                                                 bool showUpdateUserInList = false, bool showUpdateTimeInList = false, bool isReferenceData = false, bool enableRanking = false, bool detectedByBrowserExtension = false,
                                                 bool usedForMarketplace = false, string abreviation = null, bool usedForAiSearch = false)
        {
            // The result is filled in step by step, so after an exception it keeps whatever had
            // been set before the failure.
            MetadataTypeManagementResult result = new MetadataTypeManagementResult();

            try
            {
                // This throw is caught by the catch at the end of the method, so a null model
                // yields an AddError result instead of an exception.
                if (metadataTypeModel == null)
                {
                    throw new ArgumentNullException(nameof(metadataTypeModel));
                }

                Logger.Debug($"Update or create metadata type \"{metadataTypeModel.InternalName}\" passed by service management");
                // Keeps the name as requested: if DefineUniqueMetadataTypeInternalNameForCreation
                // later renames the model to "Name_1", the entity gets the suffixed internal name
                // while the translations below still use this original name as the main label.
                var internalName = metadataTypeModel.InternalName;

                // test MetadataType DisplayLabel existance
                bool isNew = !metadataTypeModel.Id.HasValue;
                // For a new type, a label collision is a hard failure, but an internal-name
                // collision is resolved by picking a suffixed name.
                if (isNew)
                {
                    if (_metadataTypeService.ExistsLabel(metadataTypeModel.InternalName, metadataTypeModel.Id))
                    {
                        result.MetadataTypeManagementResultEnum = MetadataTypeManagementResultEnum.AlreadyExist;
                        result.MetadataTypeName = metadataTypeModel.InternalName;
                        return result;
                    }

                    if (_metadataTypeService.ExistsInternalName(metadataTypeModel.InternalName, metadataTypeModel.Id))
                    {
                        DefineUniqueMetadataTypeInternalNameForCreation(metadataTypeModel);
                    }
                }
                else if (_metadataTypeService.Exists(metadataTypeModel.InternalName, metadataTypeModel.Id))
                {
                    // For an existing type, any match reported by Exists stops the update before
                    // anything is changed.
                    result.MetadataTypeManagementResultEnum = MetadataTypeManagementResultEnum.AlreadyExist;
                    result.MetadataTypeName = metadataTypeModel.InternalName;
                    return result;
                }

                MetadataType metadataType;

                if (isNew)
                {
                    metadataType = new MetadataType(_entityTranslationProvider, _metadataCategoryService);
                    metadataType.SetInternalFields(metadataTypeModel.InternalName, metadataTypeModel.InternalDescription);
                    // A new type starts visible. This matters for the change flags computed below,
                    // though the portal block that uses them only runs for existing types.
                    metadataType.IsVisible = true;
                    // New types go after the last type of the target category; the first type of
                    // an empty category starts at 1.
                    metadataType.DisplayOrder = (_metadataTypeService.GetByMetadataCategory(metadataCategoryId).Max(x => x.DisplayOrder) ?? 0) + 1;
                }
                else
                {
                    // An existing entity is loaded, so the flags computed next compare its stored
                    // values with the requested ones.
                    metadataType = _metadataTypeService.GetById(metadataTypeModel.Id.Value);
                }

                var category = _metadataCategoryService.GetById(metadataCategoryId);
                // These change flags must be computed before the property assignments below
                // overwrite the old values. Family change counts only for existing types, since a
                // new entity has no category yet.
                bool metadataFamilyChanged = metadataType.IsVisible != isVisible || metadataType.ShowInPortalMenu != showInPortal || (!metadataType.IsNew && metadataType.MetadataCategory.MetadataFamilyId != category.MetadataFamilyId);
                var functionalFamily = _metadataFamilyService.GetById(category.MetadataFamilyId.Value);
                // The type belongs in the portal only if it is visible, shown in the portal, and
                // its target category is in the "Functional" family.
                bool createPortalMenu = isVisible && showInPortal && functionalFamily.InternalName == "Functional";
                // Compares against the requested id even when showInPortal is false. For example,
                // stored null and requested 5 with showInPortal false gives true, although null is
                // what gets stored.
                bool portalMenuAssociationLinkTypeChanged = metadataType.PortalMenuAssociationLinkTypeId != portalMenuAssociationLinkTypeId;
                bool showInPortalChanged = metadataType.ShowInPortalMenu != showInPortal;
                bool isVisibleChanged = metadataType.IsVisible != isVisible;

                metadataType.MetadataCategoryId = metadataCategoryId;
                // The portal link type is kept only while the type is shown in the portal;
                // otherwise it is cleared.
                metadataType.PortalMenuAssociationLinkTypeId = showInPortal ? portalMenuAssociationLinkTypeId : null;
                metadataType.Color = color;
                metadataType.AllowComments = allowComments;
                metadataType.ShowInPortalMenu = showInPortal;
                metadataType.IsVisible = isVisible;
                metadataType.ShowCreationUserInList = showCreationUserInList;
                metadataType.ShowCreationTimeInList = showCreationTimeInList;
                metadataType.ShowUpdateUserInList = showUpdateUserInList;
                metadataType.ShowUpdateTimeInList = showUpdateTimeInList;
                metadataType.IsReferenceData = isReferenceData;
                metadataType.EnableRanking = enableRanking;
                metadataType.DetectedByBrowserExtension = detectedByBrowserExtension;
                metadataType.UsedForDataMarketplace = usedForMarketplace;

                // Marketplace use forces AI search on; otherwise the AI search flag given is kept
                // only for types in the "Functional" family, so moving a type out of that family
                // switches it off.
                usedForAiSearch = usedForMarketplace || (category.MetadataFamily.InternalName == "Functional" && usedForAiSearch);
                // Captured before the assignment so the indexer run further down knows whether the
                // AI search flag actually flipped.
                bool aiSearchUsageChanged = metadataType.UsedForAiSearch != usedForAiSearch;
                metadataType.UsedForAiSearch = usedForAiSearch;

                // A picture key is only filled in when none is stored yet; an existing key is
                // never replaced here.
                if (pictureKey != null && string.IsNullOrEmpty(metadataType.PictureKey))
                {
                    metadataType.PictureKey = pictureKey;
                }

                // Hiding a type first deletes parent-reference fields on other types that point at
                // this type's fields, before the type itself is saved.
                if (!isVisible)
                {
                    FindDeleteParentFieldsForMetadataType(metadataType);
                }

                // Persisting here assigns the Id for new types; every later step depends on
                // metadataType.Id.
                _metadataTypeService.Save(metadataType);

                // Portal upkeep applies only to existing types with a loaded category; new types
                // get portal entries through the menu update further down or later calls.
                if (!isNew && metadataType.MetadataCategory != null)
                {
                    if (metadataFamilyChanged)
                    {
                        // A type that no longer qualifies for the portal (hidden, not shown, or
                        // moved out of "Functional") has its portal entries removed.
                        if (!createPortalMenu)
                        {
                            _portalMenuCalculationService.RemoveMetadataTypeInPortal(metadataType.Id.Value);
                        }

                        // When visibility or the portal flag flipped, the stored portal position
                        // is cleared on the entity so it does not carry over.
                        if (showInPortalChanged || isVisibleChanged)
                        {
                            metadataType.PortalDisplayOrder = null;
                        }

                        // Tells the caller that the portal menu must be reloaded.
                        result.RequirePortalRefresh = true;
                    }
                    else if (portalMenuAssociationLinkTypeChanged)
                    {
                        // Only reached when family, visibility and portal flag are unchanged but
                        // the portal link type differs.
                        _portalMenuCalculationService.UpdateAssociationDefinitionUsedInPortalForMetadataType(metadataType);
                    }
                }

                // The indexer runs only when the AI search flag flipped and the module is active.
                // If no "AiSearchIndexer" schedule exists, First throws and the caught error
                // becomes AddError/UpdateError, although the type itself was already saved.
                if (aiSearchUsageChanged && _licenceManagementService.AiSearchModuleIsActivate())
                {
                    var schedule = _scheduleService.GetByAlias("AiSearchIndexer").First();
                    _schedulingExecutorService.Run(new[] { schedule.Id.Value }, null, true).FirstOrDefault();
                }

                if (isReferenceData)
                {
                    // The second argument is true for existing types and false for new ones, the
                    // same rule used for the field helpers below.
                    _referenceDataManagementService.EnableReferenceData(metadataType, !isNew);
                }
                else
                {
                    _referenceDataManagementService.DisableReferenceDataOnMetadataType(metadataType);
                }

                // ToolUrl visibility follows the browser-extension/marketplace flags and the field
                // is created if missing; passing !isNew asks for a report-table refresh only for
                // existing types.
                ManageFieldOnMetadataType(metadataType, "ToolUrl", detectedByBrowserExtension || usedForMarketplace, !isNew);

                // ToolTechnology is only ensured when needed; when both flags are off it is left
                // as it is, not hidden.
                if (detectedByBrowserExtension || usedForMarketplace)
                {
                    ManageFieldOnMetadataType(metadataType, "ToolTechnology", true, !isNew);
                }

                ManageRankingFieldOnMetadataType(enableRanking, metadataType, userId, !isNew);

                // Both helpers check for an existing data-quality association definition first, so
                // repeated saves with the same flag change nothing.
                if (activateDataQuality)
                {
                    EnableDataQualityOnMetadataType(metadataType);
                }
                else
                {
                    DisableDataQualityOnMetadataType(metadataType);
                }

                if (isNew)
                {
                    var translationLanguage = _translationContext.GetTranslationLanguage();
                    var defaultApplicationLanguage = _translationContext.GetDefaultApplicationLanguage();

                    // When the user works in another language, a default-language translation is
                    // written first. Its main label is the requested internal name, so the main
                    // translation exists in the default application language.
                    if (translationLanguage.Id != defaultApplicationLanguage.Id)
                    {
                        var defaultTranslation = new TranslationLabelValueHolder()
                        {
                            Description = metadataTypeModel.InternalDescription,
                            Abbreviation = abreviation,
                            MainLabel = internalName // Internal name for creation -> MainTranslation must be in the default application language
                        };

                        _translationUpdateService.UpdateEntityTranslation(metadataType, defaultTranslation, null, defaultApplicationLanguage);
                    }
                }

                // This translation is written in the current translation language. For updates the
                // label is the currently stored internal name, so an identical label does not
                // produce a duplicate.
                var translation = new TranslationLabelValueHolder()
                {
                    Description = metadataTypeModel.InternalDescription,
                    Abbreviation = abreviation,
                    MainLabel = isNew ? internalName : metadataTypeModel.InternalName //To prevent duplicates while updating ensure to send the same display label as saved in DB currently
                };

                _translationUpdateService.UpdateEntityTranslation(metadataType, translation);

                _menuManagementService.UpdateMenuForMetadataType(metadataType);

                // Default fields and temporary tables are only built for a new type. The table
                // build runs in the background, and Save does not wait for it.
                if (isNew)
                {
                    _fieldsManagementService.CreateDefaultFieldsForMetadataType(metadataType);
                    CreateTemporaryUncrossedTableAfterMetadataTypeCreate(metadataType.Id.Value);
                }

                Logger.Debug($"End of create or update of {metadataType.PrintableIdentifier}, about to update its translations");

                result.MetadataTypeId = metadataType.Id;
                // Read after the translations were written, so the returned name is the translated
                // label.
                result.MetadataTypeName = metadataType.GetLabel();
                result.MetadataType = metadataType;

                if (isNew)
                {
                    result.MetadataTypeManagementResultEnum = MetadataTypeManagementResultEnum.AddSuccess;
                }
                else
                {
                    result.MetadataTypeManagementResultEnum = MetadataTypeManagementResultEnum.UpdateSuccess;
                }

                // Hiding an existing type through Save does the same role-right and grid-option
                // cleanup as MetadataTypeDelete and reports DeleteSuccess, overriding
                // UpdateSuccess.
                if (!metadataType.IsVisible && !isNew)
                {
                    // Loads every role-right row and filters in memory by the type's Id.
                    var roleRightMetadataToDelete = _roleRightMetadataService.GetAll()
                                                                         .Where(rrm => rrm.MetadataTypeId == metadataType.Id)
                                                                         .ToList();

                    if (roleRightMetadataToDelete.Any())
                    {
                        _roleRightMetadataService.DeleteListPhysical(roleRightMetadataToDelete);
                    }

                    _userGridOptionManagementService.DeleteByMetadataTypeIds(new List<long>() { metadataType.Id.Value });

                    result.MetadataTypeManagementResultEnum = MetadataTypeManagementResultEnum.DeleteSuccess;
                }

                Logger.Debug($"End of saving the Metadata Type with id {metadataType.Id}");
            }
            catch (Exception ex)
            {
                // result.MetadataType is set only near the end of the try block, so for early
                // failures the logged internal name is empty.
                Logger.Error(ex, "error saving Metadata Type with internal name " + result.MetadataType?.InternalName);
                // The error kind depends only on whether the model had an Id: a null model or a
                // model without an Id gives AddError, otherwise UpdateError.
                if (metadataTypeModel == null || !metadataTypeModel.Id.HasValue)
                {
                    result.MetadataTypeManagementResultEnum = MetadataTypeManagementResultEnum.AddError;
                }
                else
                {
                    result.MetadataTypeManagementResultEnum = MetadataTypeManagementResultEnum.UpdateError;
                }
            }

            return result;
        }

        /// <summary>
        /// When an InternalName already exists, it must be changed, a new metadataType will be created
        /// </summary>
        /// <param name="metadataTypeModel"></param>
        private void DefineUniqueMetadataTypeInternalNameForCreation(IParameterElementModel metadataTypeModel)
        {
            // Suffixes always start from the original name, so they never stack. Example: if
            // "Risk" and "Risk_1" exist, the loop tries "Risk_1" and then "Risk_2", and the model
            // is set to "Risk_2".
            var internalName = metadataTypeModel.InternalName;
            int index = 1;
            string tryInternalName = internalName + "_" + index;
            while (_metadataTypeService.ExistsInternalName(tryInternalName, metadataTypeModel.Id))
            {
                index += 1;
                tryInternalName = internalName + "_" + index;
            }

            metadataTypeModel.InternalName = tryInternalName.ToString();
        }

        /// <summary>
        /// The task is started and not awaited or stored. Save returns before the tables exist, and
        /// an exception inside the task never reaches Save's catch.
        /// </summary>
        private void CreateTemporaryUncrossedTableAfterMetadataTypeCreate(long metadataTypeId)
        {
            Task tableCreationTask = new Task(() =>
                                   {
                                       _uncrossedTableUpdateService.CreateTemporaryTablesAfterMetadataTypeCreation(new MetadataTypesParameters { MetadataTypeIds = new List<long> { metadataTypeId } });
                                   });
            tableCreationTask.Start();
        }

        /// <summary>
        /// Ensures a named special field on the type and sets its visibility. Only "ToolTechnology"
        /// and "ToolUrl" are created when missing; any other key that is not found is just logged.
        /// An existing field is saved only when its visibility actually differs.
        /// </summary>
        private void ManageFieldOnMetadataType(MetadataType metadataType, string fieldKey, bool isVisible, bool recomputeReportTable)
        {
            var field = _fieldService.GetFieldByName(fieldKey, metadataType, allowMissing: true);
            if (field == null)
            {
                Logger.Info($"The {fieldKey} field doesn't exist on metadata type {metadataType.GetLabel()}");
                if (fieldKey == "ToolTechnology")
                {
                    Logger.Info($"Create {fieldKey} field on metadata type {metadataType.GetLabel()}");
                    // ToolTechnology is created without the visibility argument, unlike ToolUrl
                    // below.
                    var result = _fieldsManagementService.CreateToolTechnologyField(metadataType);
                    // The report table is refreshed only for existing types and only after a
                    // successful add; new types get their tables from the background creation at
                    // the end of Save.
                    if (recomputeReportTable && result.FieldManagementResultEnum == FieldManagementResultEnum.AddSuccess)
                    {
                        RefreshUncrossedTableAfterFieldChange(true, result.FieldId.Value);
                    }
                }

                if (fieldKey == "ToolUrl")
                {
                    Logger.Info($"Create {fieldKey} field on metadata type {metadataType.GetLabel()}");
                    var result = _fieldsManagementService.CreateToolUrlField(metadataType, isVisible);
                    if (recomputeReportTable && result.FieldManagementResultEnum == FieldManagementResultEnum.AddSuccess)
                    {
                        RefreshUncrossedTableAfterFieldChange(true, result.FieldId.Value);
                    }
                }
            }
            else if (field.IsVisible != isVisible)
            {
                field.IsVisible = isVisible;
                _fieldService.Save(field);
            }
        }

        /// <summary>
        /// Adds or removes the "Ranking" field. A field whose DeleteTime is set counts as absent
        /// when enabling, so a soft-deleted ranking field is recreated rather than revived.
        /// </summary>
        private void ManageRankingFieldOnMetadataType(bool enable, MetadataType metadataType, long userId, bool recomputeReportTable)
        {
            var field = _fieldService.GetForMetadataType("Ranking", null, metadataType.Id.Value);
            if (enable)
            {
                if (field == null || field.DeleteTime.HasValue)
                {
                    _fieldsManagementService.CreateRankingField(metadataType);
                    // Re-read after creation because CreateRankingField's result is not used, and
                    // the new field's Id is needed for the refresh.
                    field = _fieldService.GetForMetadataType("Ranking", null, metadataType.Id.Value);

                    if (recomputeReportTable)
                    {
                        if (metadataType.Id.HasValue && field != null)
                        {
                            RefreshUncrossedTableAfterFieldChange(true, field.Id.Value);
                        }
                    }
                }
            }
            else
            {
                // Deletion is skipped when the field is already soft-deleted, but the delete
                // refresh below still runs for any found field attached to a type, regardless of
                // recomputeReportTable.
                if (field != null)
                {
                    if (!field.DeleteTime.HasValue)
                    {
                        _fieldsManagementService.FieldDelete(field.Id.Value);
                    }
                }

                if (field != null)
                {
                    if (field.MetadataTypeId != null)
                    {
                        RefreshUncrossedTableAfterFieldChange(false, field.Id.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Despite its parameter name, this refreshes for any single field id; the ToolUrl and
        /// ToolTechnology paths pass their own field ids too.
        /// </summary>
        private void RefreshUncrossedTableAfterFieldChange(bool addField, long rankingFieldId)
        {
            var refreshParameters = new FieldsChangesParameters { FieldIds = new List<long>() { rankingFieldId } };
            if (addField)
            {
                _uncrossedTableUpdateService.RefreshTemporaryTableAfterFieldsCreate(refreshParameters);
            }
            else
            {
                _uncrossedTableUpdateService.RefreshTemporaryTableAfterFieldsDelete(refreshParameters);
            }
        }

        /// <summary>
        /// Creates two undeletable association definitions with the "Neutral" link type. One is
        /// visible and not flagged as data quality, between "Controls" and this type, and receives
        /// the threshold fields. The other is hidden and flagged as data quality, linking
        /// "Controls", this type and "Campaigns", and receives the value fields. Nothing happens if
        /// a data-quality definition already exists for the type.
        /// </summary>
        private void EnableDataQualityOnMetadataType(MetadataType metadataType)
        {
            if (!_associationDefinitionSearchService.FindDataQualityAssociationDefinitionForMetadataType(metadataType).Any())
            {
                var controlsMetadataType = _metadataTypeService.GetByName("Controls");
                var campaignMetadataType = _metadataTypeService.GetByName("Campaigns");
                var firstMetadataTypes = new List<MetadataType> { controlsMetadataType, metadataType };
                var linksMetadataTypes = new List<MetadataType> { controlsMetadataType, metadataType, campaignMetadataType };
                var associationLinkType = _associationLinkTypeService.GetByName("Neutral");
                long? associationDefinitionId = SaveAssociationDefinitionWithMetadataTypes(firstMetadataTypes, associationLinkType!.Id, true, false, "Utilisé dans le cadre de la qualité de données", "Used as part of the data quality");
                long? associationDefinitionValueId = SaveAssociationDefinitionWithMetadataTypes(linksMetadataTypes, associationLinkType!.Id, false, true, "Utilisé dans le cadre de la qualité de données", "Used as part of the data quality");
                _fieldsManagementService.CreateDataQualityThresholdFieldsForAssociationDefinition(associationDefinitionId);
                _fieldsManagementService.CreateDataQualityValueFieldsForAssociationDefinition(associationDefinitionValueId);
            }
        }

        /// <summary>
        /// Undoes EnableDataQualityOnMetadataType. The threshold definition is taken as the first
        /// non-self association between "Controls" and this type. Its ThresholdType domain
        /// properties are physically deleted before both definitions are deleted, each with true as
        /// the second argument.
        /// </summary>
        private void DisableDataQualityOnMetadataType(MetadataType metadataType)
        {
            if (_associationDefinitionSearchService.FindDataQualityAssociationDefinitionForMetadataType(metadataType).Any())
            {
                var controlsMetadataType = _metadataTypeService.GetByName("Controls");
                var firstMetadataTypes = new List<MetadataType> { controlsMetadataType, metadataType };
                var thresholdAssociationDefinition = _associationDefinitionSearchService.FindAssociationDefinitionsBetweenMetadataTypesWithoutSelfAssociations(firstMetadataTypes).FirstOrDefault();
                var associationDefinitionValue = _associationDefinitionSearchService.FindDataQualityAssociationDefinitionForMetadataType(metadataType).FirstOrDefault();

                var thresholdField = _fieldService.GetFieldByName("ThresholdType", thresholdAssociationDefinition);
                if (thresholdField != null)
                {
                    var thresholdValueList = _valueListService.GetByName("ThresholdType");
                    _fieldDomainPropertiesManagementService.PhysicalDeleteForAllDomains(thresholdField.Id.Value, thresholdValueList.Id.Value);
                }

                _associationDefinitionManagementService.AssociationDefinitionDelete(thresholdAssociationDefinition.Id.Value, true);
                _associationDefinitionManagementService.AssociationDefinitionDelete(associationDefinitionValue.Id.Value, true);
            }
        }

        /// <summary>
        /// Saves one association definition over the given types and returns the new definition's
        /// Id. The label joins the types' labels with single spaces, for example "Controls" and
        /// "Supplier" give "Controls Supplier". TrimEnd only strips trailing whitespace left by the
        /// last label.
        /// </summary>
        private long? SaveAssociationDefinitionWithMetadataTypes(IEnumerable<MetadataType> metadataTypes, long? associationLinkTypeId, bool isVisible, bool isDataQuality, string frenchDescription = null, string englishDescription = null)
        {
            var entriesMetadataTypes = metadataTypes.ToList();
            var linkMetadataTypeDefinition = new AssociationDefinitionEntry
            {
                MetadataTypes = entriesMetadataTypes,
                AssociationLinkTypeId = associationLinkTypeId,
                IsVisible = isVisible,
                ShowInPortal = false,
                IsDataQuality = isDataQuality,
                LabelName = string.Join(" ", entriesMetadataTypes.Select(m => m.GetLabel())).TrimEnd(),
                FrenchLabelDescription = frenchDescription,
                EnglishLabelDescription = englishDescription,
                UserDeletable = false
            };

            var result = _associationDefinitionManagementService.Save(linkMetadataTypeDefinition);

            return result.Id;
        }

        /// <summary>
        /// Makes a hidden type visible again, then reapplies its portal entry if it is still
        /// flagged for the portal and refreshes its menu. An unknown id gives UpdateError without
        /// any change.
        /// </summary>
        public MetadataTypeManagementResult ShowMetadataType(long id)
        {
            MetadataTypeManagementResult result = new MetadataTypeManagementResult();

            var metadataType = _metadataTypeService.GetById(id, true);
            if (metadataType != null)
            {
                try
                {
                    result.MetadataTypeId = metadataType.Id;
                    result.MetadataTypeName = metadataType.GetLabel();
                    result.MetadataType = metadataType;
                    metadataType.IsVisible = true;

                    _metadataTypeService.Save(metadataType);

                    if (metadataType.ShowInPortalMenu)
                    {
                        _portalMenuCalculationService.ApplyChangeForType(id);
                    }

                    _menuManagementService.UpdateMenuForMetadataType(metadataType);

                    result.MetadataTypeManagementResultEnum = MetadataTypeManagementResultEnum.UpdateSuccess;
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, $"error update MetadataType with id {id}");
                    result.MetadataTypeManagementResultEnum = MetadataTypeManagementResultEnum.UpdateError;
                }
            }
            else
            {
                result.MetadataTypeManagementResultEnum = MetadataTypeManagementResultEnum.UpdateError;
            }

            return result;
        }

        /// <summary>
        /// Hides the type rather than removing its row. Its parent-reference fields elsewhere are
        /// cleaned up before the save, then its menu, role rights and grid options are removed.
        /// Portal entries are not touched here; MetadataTypesDelete handles them for the whole
        /// batch.
        /// </summary>
        public MetadataTypeManagementResult MetadataTypeDelete(long id)
        {
            MetadataTypeManagementResult result = new MetadataTypeManagementResult();

            var metadataType = _metadataTypeService.GetById(id, true);
            if (metadataType != null)
            {
                try
                {
                    result.MetadataTypeId = metadataType.Id;
                    result.MetadataTypeName = metadataType.GetLabel();
                    result.MetadataType = metadataType;
                    metadataType.IsVisible = false;

                    //if metadataType contains reference fields to parent metadataType
                    FindDeleteParentFieldsForMetadataType(metadataType);
                    _metadataTypeService.Save(metadataType);

                    //Also delete related menu if exists
                    var relatedMetadataTypeMenu = _metadataTypeMenuService.GetByMetadataTypeId(metadataType.Id.Value);

                    //the metadatatypeMenu contains the menu
                    if (relatedMetadataTypeMenu != null)
                    {
                        long menuId = relatedMetadataTypeMenu.MenuId;
                        var menu = _menuService.GetById(menuId);
                        _menuManagementService.DeleteMenu(menu);
                    }

                    var roleRightMetadataToDelete = _roleRightMetadataService.GetAll()
                                                                         .Where(rrm => rrm.MetadataTypeId == metadataType.Id)
                                                                         .ToList();

                    if (roleRightMetadataToDelete.Any())
                    {
                        _roleRightMetadataService.DeleteListPhysical(roleRightMetadataToDelete);
                    }

                    _userGridOptionManagementService.DeleteByMetadataTypeIds(new List<long>() { metadataType.Id.Value });

                    result.MetadataTypeManagementResultEnum = MetadataTypeManagementResultEnum.DeleteSuccess;
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, $"error delete MetadataType with id {id}");
                    result.MetadataTypeManagementResultEnum = MetadataTypeManagementResultEnum.DeleteError;
                }
            }
            else
            {
                result.MetadataTypeManagementResultEnum = MetadataTypeManagementResultEnum.DeleteError;
            }

            return result;
        }

        /// <summary>
        /// Each id is processed on its own, so one failure leaves a DeleteError entry for that id
        /// while the rest continue. Afterwards, one portal removal call covers only the types that
        /// were shown in the portal and deleted successfully.
        /// </summary>
        public IEnumerable<MetadataTypeManagementResult> MetadataTypesDelete(List<long> listId)
        {
            var results = new List<MetadataTypeManagementResult>();
            foreach (long id in listId)
            {
                results.Add(MetadataTypeDelete(id));
            }

            var removedIdsFromPortal = results.Where(mt => mt.MetadataType?.ShowInPortalMenu == true && mt.MetadataTypeManagementResultEnum == MetadataTypeManagementResultEnum.DeleteSuccess)
                .Select(r => r.MetadataTypeId.Value).ToList();

            if (removedIdsFromPortal.Count > 0)
            {
                _portalMenuCalculationService.RemoveMetadataTypesInPortal(removedIdsFromPortal);
            }

            return results;
        }

        /// <summary>
        /// Sets the type's DisplayOrder and, when a menu is given, applies the same order to the
        /// menu. A null type returns a result whose status was never assigned.
        /// </summary>
        public MetadataTypeManagementResult UpdateMetadataTypeOrder(MetadataType metadataType, Menu menu, int order)
        {
            var result = new MetadataTypeManagementResult();

            if (metadataType != null)
            {
                try
                {
                    metadataType.DisplayOrder = order;
                    _metadataTypeService.Save(metadataType);

                    if (menu != null)
                    {
                        _menuManagementService.UpdateOrderForMenuObject(menu, order);
                    }

                    result.MetadataTypeManagementResultEnum = MetadataTypeManagementResultEnum.UpdateSuccess;
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, $"error while updating display order for MetadataType with id {metadataType.Id}");
                    result.MetadataTypeManagementResultEnum = MetadataTypeManagementResultEnum.UpdateError;
                }
            }

            return result;
        }

        /// <summary>
        /// Collects this type's field ids, then scans every parent-reference field belonging to
        /// other types. A field is deleted when its ReferenceField resolves to one of those ids. A
        /// failed delete is logged and the scan continues with the next field.
        /// </summary>
        private void FindDeleteParentFieldsForMetadataType(MetadataType metadataType)
        {
            var metadataTypeFields = _fieldService.GetAllForMetadataType(metadataType).Select(f => f.Id).ToList();

            // Query to retrieve a list of ParentReference field (Field) which are linked to the MetadataType's Field
            var referenceFieldsLinkedToMetadataTypeParent = _fieldService.GetAll().ToList()
                .Where(f => f.MetadataTypeId != metadataType.Id)
                .Where(f => f.DataType.IsParentReferenceField())
                .ToList();

            if (referenceFieldsLinkedToMetadataTypeParent.Any())
            {
                foreach (var referenceField in referenceFieldsLinkedToMetadataTypeParent)
                {
                    string referenceFieldId = referenceField.ReferenceField;
                    var parentFieldIdAssociated = _referenceFieldTransformationManager.GetParentFieldByReferenceFieldId(referenceFieldId);

                    try
                    {
                        //Delete ParentReference Field using management service layer
                        if (parentFieldIdAssociated != null && metadataTypeFields.Contains(parentFieldIdAssociated))
                        {
                            _fieldsManagementService.FieldDelete(referenceField.Id.Value);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex, $"error while trying to delete reference field with id {parentFieldIdAssociated.Value} by calling the management service method");
                    }
                }
            }
            else
            {
                // Reached when no other type has any parent-reference field at all.
                Logger.Info("No reference fields found in the database, abort finding and deleting metadata type parent fields");
            }
        }

        #region Licencing

        /// <summary>
        /// Licence checks run when this method is called, but the category filters are deferred
        /// LINQ and apply when the caller enumerates the result. Without the GDPR module, types in
        /// the "GDPR" category are left out; without QUAL, types in "DataQuality" are left out.
        /// </summary>
        public IEnumerable<MetadataType> GetAllForLicensing()
        {
            var types = _metadataTypeService.GetAll();
            if (!_licenceManagementService.IsModuleAvailable(LicenceModuleCode.GDPR))
            {
                types = types.Where(mt => mt.MetadataCategory.InternalName != "GDPR");
            }

            if (!_licenceManagementService.IsModuleAvailable(LicenceModuleCode.QUAL))
            {
                types = types.Where(mt => mt.MetadataCategory.InternalName != "DataQuality");
            }
            
            return types;
        }

        /// <summary>
        /// Same licence filtering as GetAllForLicensing, applied to the visible, ordered set from
        /// the type service.
        /// </summary>
        public IEnumerable<MetadataType> GetAllVisibleForLicensing()
        {
            var types = _metadataTypeService.GetAllVisibleOrdered();
            if (!_licenceManagementService.IsModuleAvailable(LicenceModuleCode.GDPR))
            {
                types = types.Where(mt => mt.MetadataCategory.InternalName != "GDPR");
            }

            if (!_licenceManagementService.IsModuleAvailable(LicenceModuleCode.QUAL))
            {
                types = types.Where(mt => mt.MetadataCategory.InternalName != "DataQuality");
            }
            
            return types;
        }

        public IEnumerable<MetadataType> GetAllOrderedForLicensing(bool visibleOnly = false)
        {
            // Visibility is filtered after sorting; Where keeps the order OrderBy produced.
            return visibleOnly ? GetAllForLicensing().OrderBy(mt => mt.DisplayOrder).Where(mt => mt.IsVisible)
                : GetAllForLicensing().OrderBy(mt => mt.DisplayOrder);
        }

        public IEnumerable<MetadataType> GetAllVisibleOnPortal()
        {
            // Portal types are the licensed ones that are visible, flagged for the portal and in
            // the "Functional" family, the same conditions Save uses for createPortalMenu.
            return GetAllForLicensing().Where(m => m.IsVisible && m.ShowInPortalMenu && m.MetadataCategory.MetadataFamily.InternalName == "Functional").OrderBy(DefaultOrderer.DisplayOrderOrderer<MetadataType>());
        }

        /// <summary>
        /// Returns true when at least one selected domain alone grants edition on every mandatory
        /// field of the type that sits in a visible category other than "Internal". Rights are
        /// grouped per domain, so two domains each covering half of the fields do not add up to a
        /// pass.
        /// </summary>
        public bool CheckCreationRightsForMetadataType(MetadataType metadataType, INavigationRightsCache navigationRights,
                                                       List<long> selectedRoles, List<long> selectedDomains)
        {
            // Only rights for this type, in a selected domain and role, with AllowEdition set, are
            // kept, then grouped by DomainId.
            var domains = navigationRights.AllUserDomainRoleMetadataRights
                                          .Where(umtr => umtr.MetadataTypeId == metadataType.Id && selectedDomains.Contains(umtr.DomainId.Value) &&
                                                         selectedRoles.Contains(umtr.RoleId.Value) && umtr.AllowEdition)
                                          .GroupBy(drmr => drmr.DomainId)
                                          .ToList();

            List<long?> visibleFieldCategoryIdsWithoutInternal = _fieldCategoryService.GetAll()
                                                                                      .Where(fc => fc.IsVisible && fc.InternalName != "Internal")
                                                                                      .Select(fc => fc.Id)
                                                                                      .ToList();

            var mandatoryFieldsForTheMetadataType = _fieldService.GetAllForMetadataType(metadataType)
                                                                 .Where(f => f.IsMandatory && visibleFieldCategoryIdsWithoutInternal.Contains(f.FieldCategoryId))
                                                                 .ToList();

            foreach (var rights in domains)
            {
                // A field is covered when the domain has a right for the field's category, and, if
                // the field requires extended edition, that right also allows it. Example: with no
                // mandatory fields, All returns true, so any domain with at least one qualifying
                // right passes; with no qualifying domains the loop never runs and the result is
                // false.
                bool hasAllFieldsForCreation = mandatoryFieldsForTheMetadataType.All(f => rights.Any(drmr => drmr.FieldCategoryId == f.FieldCategoryId && (!f.RequireExtendedEdition || (f.RequireExtendedEdition && drmr.AllowExtendedEdition))));

                if (hasAllFieldsForCreation)
                {
                    return true;
                }
            }

            return false;
        }

        #endregion

        /// <summary>
        /// Static NLog logger named after this class, shared by all instances; static
        /// initialization makes it available before any method runs.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
    }
}
