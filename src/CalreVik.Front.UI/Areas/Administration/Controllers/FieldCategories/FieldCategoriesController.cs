/*
 * Serves the administration screens for field categories: it lists them for a Kendo grid, creates
 * and updates them, deletes them in bulk, reorders them, and reports which metadata types and
 * association definitions depend on fields in given categories. Hiding a category that is
 * currently visible first runs the dependency check; if anything is reported, the save is not
 * performed. Instead the report goes into session under a random key, which the client passes to
 * GetFieldCategoriesAttachment to render it once. Visibility changes and deletions reload
 * navigation rights, and reordering clears saved grid options for the affected metadata types.
 */
using RouteKeys = CalreVik.Contracts.Constants.RouteKeys;
using System;
using System.Collections.Generic;
using System.Linq;
using Kendo.Mvc.Extensions;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.Contracts.Constants;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.MVC.Models;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.BLL.Notification;
using CalreVik.Front.UI.Areas.Administration.Models.FieldCategories;
using Microsoft.AspNetCore.Mvc;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.Meta.FieldCategories;
using CalreVik.BLL.Services.Meta.Fields;
using CalreVik.BLL.Services.Portal;
using CalreVik.BLL.Services.Security;
using CalreVik.BLL.Services.UserGridOptions;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Helpers;
using Kendo.Mvc.UI;
using Newtonsoft.Json.Linq;
using NLog;

namespace CalreVik.Front.UI.Areas.Administration.Controllers.FieldCategories
{
    /// <summary>
    /// Routes every action under the Administration area and attaches the Custom_FieldCategory
    /// feature key to the whole class.
    /// </summary>
    [Area("Administration")]
    [FeatureRequirementAttribute("Custom_FieldCategory")]
    public class FieldCategoriesController : CalreVikControllerBase
    {
        
        /// <summary>
        /// The management service saves, deletes and lists categories and returns result enums; the
        /// plain category service below is used only for lookups by id.
        /// </summary>
        private readonly IFieldCategoryManagementService _fieldCategoryManagementService;
        private readonly IEntityTranslationProvider _entityTranslationProvider;
        private readonly IFieldService _fieldService;
        private readonly IUserSecurityService _userSecurityService;
        private readonly IFieldCategoryService _fieldCategoryService;
        private readonly IMetadataTypeService _metadataTypeService;
        private readonly IAssociationDefinitionService _associationDefinitionService;
        /// <summary>
        /// Passed into the Load calls of the entity view models built by the dependency report.
        /// </summary>
        private readonly IUrlHelper _urlHelper;
        private readonly IUserGridOptionManagementService _userGridOptionManagementService;
        private readonly IPortalMenuService _portalMenuService;
        private readonly IFieldsManagementService _fieldsManagementService;

        /// <summary>
        /// One static logger shared by all controller instances.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// All dependencies are stored exactly as supplied, with no null checks.
        /// </summary>
        public FieldCategoriesController(IFieldCategoryManagementService fieldCategoryManagementService,
            IEntityTranslationProvider entityTranslationProvider, IFieldService fieldService, IUserSecurityService userSecurityService, IFieldCategoryService fieldCategoryService, IMetadataTypeService metadataTypeService, IAssociationDefinitionService associationDefinitionService, IUrlHelper urlHelper, IUserGridOptionManagementService userGridOptionManagementService, IPortalMenuService portalMenuService, IFieldsManagementService fieldsManagementService)
        {
            _fieldCategoryManagementService = fieldCategoryManagementService;
            _entityTranslationProvider = entityTranslationProvider;
            _fieldService = fieldService;
            _userSecurityService = userSecurityService;
            _fieldCategoryService = fieldCategoryService;
            _metadataTypeService = metadataTypeService;
            _associationDefinitionService = associationDefinitionService;
            _urlHelper = urlHelper;
            _userGridOptionManagementService = userGridOptionManagementService;
            _portalMenuService = portalMenuService;
            _fieldsManagementService = fieldsManagementService;
        }
        /// <summary>
        /// Returns only the page shell and its labels; the category rows are not part of this
        /// model.
        /// </summary>
        [RequireAuthenticationAttribute]
        public IActionResult FieldCategoriesList()
        {
            var mainViewModel = new CalreVikViewModelBase
            {
                AreaLabel = "Administration",
                ActionLabel = RouteKeys.ActionKeys.FieldCategoriesList,
                ControllerLabel = "FieldCategories",
                DisplayingHelp = true,
                DisplayingUserProfileButton = true,
            };
            return View("FieldCategoriesList", mainViewModel);
        }

        /// <summary>
        /// Fetches every category, drops internal ones, maps each to a grid row, then lets
        /// ToDataSourceResult apply the request's paging, sorting and filtering in memory.
        /// </summary>
        public IActionResult GetAllFieldCategories([DataSourceRequest] DataSourceRequest request)
        {
            Logger.Debug("Executing GetAllFieldCategories");
            // Keeps the service's ordering; ToList materializes the query once before the
            // projection.
            var fieldCategories = _fieldCategoryManagementService.GetAllOrdered().Where(fc => !fc.IsInternalCategory).ToList();
            var fieldCategoriesModels = fieldCategories.Select(fc =>
            {
                var fieldCategoryViewModel = new FieldCategoryGridViewModel();
                fieldCategoryViewModel.Load(fc);
                return fieldCategoryViewModel;
            });
            return Json(fieldCategoriesModels.ToDataSourceResult(request));
        }

        /// <summary>
        /// Returns HTTP 200 in every outcome, either a session key for a pending dependency report
        /// or a UserNotification whose type carries the severity.
        /// </summary>
        [HttpPost]
        public IActionResult CreateOrUpdateFieldCategory(FieldCategoryGridViewModel fieldCategoryViewModel) {
            // Only an existing category (Id present) being posted as hidden can trigger the
            // dependency check; new categories skip it.
            if (fieldCategoryViewModel.Id.HasValue && !fieldCategoryViewModel.IsVisible)
            {
                var fieldCategory = _fieldCategoryService.GetById(fieldCategoryViewModel.Id.Value);
                // Compares with the stored state, so only a visible-to-hidden transition is
                // checked; re-saving an already hidden category goes straight to the save.
                if (fieldCategory.IsVisible)
                {
                    // With forDeletion false, only fields that carry a constraint are reported
                    // (identification, last main label, or referenced).
                    var fieldCategoriesReferencesViewModel = GenerateFieldCategoriesAssignmentModel(new List<long>()
                        { fieldCategoryViewModel.Id.Value }, false);
                    if (fieldCategoriesReferencesViewModel != null)
                    {
                        // When dependencies exist, the method returns here without saving; the
                        // client must fetch the report with this key from
                        // GetFieldCategoriesAttachment.
                        var generateRandomString = StringGenerationTools.GenerateRandomString(10) ?? "";
                        ContextAccessor.SetElementInSession(generateRandomString, fieldCategoriesReferencesViewModel);
                        return new JsonResult(new { Key = generateRandomString});
                    }
                }
            }
            // Reached for non-hiding saves and for hides with nothing to report.
            if (fieldCategoryViewModel != null && ModelState.IsValid)
            {
                // Builds a fresh entity from the posted values instead of loading the stored one;
                // a null Id makes the save an insert.
                var fieldCategory = new FieldCategory(_entityTranslationProvider)
                {
                    Id = fieldCategoryViewModel.Id,
                    IsVisible = fieldCategoryViewModel.IsVisible,
                    PictureKey = fieldCategoryViewModel.PictureKey,
                    DisplayOrder = fieldCategoryViewModel.DisplayOrder,
                    UserUpdatable = fieldCategoryViewModel.UserUpdatable,
                    UserDeletable = fieldCategoryViewModel.UserDeletable
                };
                // Label and description go through SetInternalFields rather than the initializer.
                fieldCategory.SetInternalFields(fieldCategoryViewModel.Label, fieldCategoryViewModel.Description);
                var fieldCategoryManagementResult = _fieldCategoryManagementService.SaveOrUpdate(fieldCategory, NavigationContextManager.UserId);
                // After a visibility change, rights are reloaded and the cached "NavigationMenu"
                // session entry is dropped so the menu is rebuilt on its next use.
                if (fieldCategoryManagementResult.ChangeVisibility)
                {
                    ActiveUserRightsProvider.ReloadNavigationRights();
                    ContextAccessor.RemoveFromSession("NavigationMenu");
                    // Finds the metadata types owning fields of this category; the portal menu
                    // timestamp is bumped only if at least one of them is shown in the portal
                    // menu.
                    var fields = _fieldService.GetForFieldCategoryIds(new List<long>(){fieldCategoryViewModel.Id.Value});
                    var metadataTypeIds = fields.Where(fc => fc.MetadataTypeId != null).Select(fc => fc.MetadataTypeId.Value).Distinct().ToList();
                    var metadataTypes = _metadataTypeService.GetByIds(metadataTypeIds);
                    if (metadataTypes.Any(mt => mt.ShowInPortalMenu))
                    {
                        _portalMenuService.SetPortalMenuLastDateTimeUpdate();
                    }
                }
                // Both success outcomes return the stored id, which is copied back onto the posted
                // model.
                if (fieldCategoryManagementResult.FieldManagementResultEnum == FieldCategoryManagementResultEnum.AddSuccess || fieldCategoryManagementResult.FieldManagementResultEnum == FieldCategoryManagementResultEnum.UpdateSuccess)
                {
                    fieldCategoryViewModel.Id = fieldCategoryManagementResult.FieldCategoryId.Value;
                }
                // Outcome mapping: AlreadyExist gives an info notice, NonUpdatable and
                // Add/UpdateError give errors, and every other value gives success; each message
                // is the enum's description formatted with the label.
                if (fieldCategoryManagementResult.FieldManagementResultEnum == FieldCategoryManagementResultEnum.AlreadyExist)
                {
                    var userNotification = new UserNotification("info",
                        EnumTools.GetDescriptionFormat(fieldCategoryManagementResult.FieldManagementResultEnum,
                            fieldCategoryViewModel.Label));
                    return Ok(userNotification);
                }
                if (fieldCategoryManagementResult.FieldManagementResultEnum == FieldCategoryManagementResultEnum.NonUpdatable)
                {
                    var userNotification = new UserNotification("error",
                        EnumTools.GetDescriptionFormat(fieldCategoryManagementResult.FieldManagementResultEnum,
                            fieldCategoryViewModel.Label));
                    return Ok(userNotification);
                }
                if (fieldCategoryManagementResult.FieldManagementResultEnum == FieldCategoryManagementResultEnum.AddError || fieldCategoryManagementResult.FieldManagementResultEnum == FieldCategoryManagementResultEnum.UpdateError)
                {
                    var userNotification = new UserNotification("error",
                        EnumTools.GetDescriptionFormat(fieldCategoryManagementResult.FieldManagementResultEnum,
                            fieldCategoryViewModel.Label));
                    return Ok(userNotification);
                }
                else
                {
                    var userNotification = new UserNotification("success",
                        EnumTools.GetDescriptionFormat(fieldCategoryManagementResult.FieldManagementResultEnum,
                            fieldCategoryViewModel.Label));
                    return Ok(userNotification);
                }
                    
            }

            // Fallback for an invalid model state: a generic Error description with no label.
            var result = new UserNotification("error",
                EnumTools.GetDescriptionFormat(FieldCategoryManagementResultEnum.Error));
            return Ok(result);
        }
        
        
        
        /// <summary>
        /// Deletes the given categories in one service call and turns the per-category results into
        /// at most three grouped notifications.
        /// </summary>
        [HttpPost]
        public IActionResult FieldCategoriesDelete(List<long> fieldCategoryIds)
        {
            List<UserNotification> notifications = new List<UserNotification>();
            List<string> fieldCategoriesDeleted = new List<string>();
            List<string> fieldCategoriesNonDeletable = new List<string>();
            List<string> erroneousDeletions = new List<string>();
            
            // An empty selection returns a single info notice and never reaches the service.
            if (!fieldCategoryIds.Any())
            {
                var result = new UserNotification
                {
                    NameEntity = UITranslationProvider.GetLabel("Generic.Notifications","deleteEmpty"),
                    Message = UITranslationProvider.GetLabel("Generic.Notifications","deleteEmpty"),
                    Type = "info",
                };
                notifications.Add(result);
                return Ok(notifications);
            }

            
            // The service returns one result per category; ToList materializes them once before
            // grouping.
            var fieldCategoryManagementResults = _fieldCategoryManagementService.FieldCategoriesDelete(fieldCategoryIds).ToList();
            
            // Buckets category names by outcome; any other enum value is ignored and yields no
            // notification.
            foreach (var fieldCategoryManagementResult in fieldCategoryManagementResults)
            {
                switch (fieldCategoryManagementResult.FieldManagementResultEnum)
                {
                    case FieldCategoryManagementResultEnum.DeleteSuccess:
                        fieldCategoriesDeleted.Add(fieldCategoryManagementResult.FieldCategoryName);
                        break;
                    case FieldCategoryManagementResultEnum.NonDeletable:
                        fieldCategoriesNonDeletable.Add(fieldCategoryManagementResult.FieldCategoryName);
                        break;
                    case FieldCategoryManagementResultEnum.DeleteError:
                        erroneousDeletions.Add(fieldCategoryManagementResult.FieldCategoryName);
                        break;
                }
            }

            // Names are joined with a bare comma, e.g. ["A","B"] gives "A,B" and, with Count 2,
            // the MultipleDeleteSuccess description. Navigation rights are reloaded only when
            // something was actually removed.
            if (fieldCategoriesDeleted.Any())
            {
                var message = "";
                var listFieldCategoriesDeleted = String.Join(',', fieldCategoriesDeleted); 
                ActiveUserRightsProvider.ReloadNavigationRights();
                if (fieldCategoriesDeleted.Count>1)
                {
                    message = EnumTools.GetDescriptionFormat(FieldCategoryManagementResultEnum.MultipleDeleteSuccess, listFieldCategoriesDeleted);
                }
                else
                {
                    message = EnumTools.GetDescriptionFormat(FieldCategoryManagementResultEnum.DeleteSuccess, listFieldCategoriesDeleted);
                }
                var result = new UserNotification("success",
                    message);
                notifications.Add(result);
            }
            // Count above one picks the MultipleDeleteError description; a single name uses the
            // NonDeletable description.
            if(fieldCategoriesNonDeletable.Any())
            {
                var message = "";
                var listFieldCategoriesType = String.Join(',', fieldCategoriesNonDeletable);
                if (fieldCategoriesNonDeletable.Count>1)
                {
                    message = EnumTools.GetDescriptionFormat(FieldCategoryManagementResultEnum.MultipleDeleteError,
                        listFieldCategoriesType);
                }
                else
                {
                    message = EnumTools.GetDescriptionFormat(FieldCategoryManagementResultEnum.NonDeletable,
                        listFieldCategoriesType);
                }
                var result = new UserNotification("success",
                    message);
                notifications.Add(result);
            }

            // The same DeleteError description is used whatever the number of failures.
            if (erroneousDeletions.Any())
            {
                var listName = String.Join(',', erroneousDeletions);
                var message = EnumTools.GetDescriptionFormat(FieldCategoryManagementResultEnum.DeleteError, listName);
                var result = new UserNotification("error",
                    message);
                notifications.Add(result);
            }

            // Puts the longest message first, e.g. messages of 40, 25 and 12 characters come back
            // in that order.
            notifications = notifications.OrderByDescending(r=>r.Message.Length).ToList();
            return Ok(notifications);
        }

        /// <summary>
        /// Runs the check in deletion mode, so every entity with a field in these categories is
        /// listed. It renders the popin partial, or an empty JSON object when nothing is attached.
        /// </summary>
        public IActionResult CheckFieldCategoriesAssignments(List<long> fieldCategoryIds)
        {
            var fieldCategoriesAssignments = GenerateFieldCategoriesAssignmentModel(fieldCategoryIds, true);
            if (fieldCategoriesAssignments != null)
            {
                return PartialView("~/Areas/Common/Views/FieldCategories/_FieldCategoriesUsedByEntitiesPopinContent.cshtml", fieldCategoriesAssignments);
            }
            return new JsonResult(new {});
            
        }

        /// <summary>
        /// Wraps the assignments into the popin model, or returns null when none were found. The
        /// two rights flags come from the user's currently selected roles.
        /// </summary>
        private FieldCategoriesReferencesViewModel? GenerateFieldCategoriesAssignmentModel(List<long> fieldCategoryIds, bool forDeletion)
        {
            var fieldCategoriesAssignments = GetFieldCategoriesAssignments(fieldCategoryIds, forDeletion);

            if (fieldCategoriesAssignments.Any())
            {
                var referencesViewModel = new FieldCategoriesReferencesViewModel();
                var roleIds = NavigationContextManager.SelectedRoleIds;
                referencesViewModel.HasMetadataTypeCustomizationRights = _userSecurityService.RolesHaveApplicationFeature(roleIds, "Custom_Metadata");
                referencesViewModel.HasAssociationCustomizationRights = _userSecurityService.RolesHaveApplicationFeature(roleIds, "Custom_Association");
                // FromUpdate tells the popin whether it is shown for a hide/update rather than a
                // deletion.
                referencesViewModel.FromUpdate = !forDeletion;
                referencesViewModel.FieldCategories.AddRange(fieldCategoriesAssignments);
                return referencesViewModel;
            }

            return null;
        }

        //For each metadata type/association attached to the field categories provided, we report the fields attached to said entity
        private List<EntitiesUsingFieldCategories> GetFieldCategoriesAssignments(List<long> fieldCategoryIds, bool forDeletion = true)
        {
            // Fields are grouped by category, and each category gets one
            // EntitiesUsingFieldCategories holding one entity model per metadata type or
            // association definition. A category is kept only if at least one entity was recorded.
            var result = new List<EntitiesUsingFieldCategories>();
            var attachedFields = _fieldService.GetForFieldCategoryIds(fieldCategoryIds);
            // Relies on every returned field having a FieldCategoryId; a null one would throw when
            // Value is read.
            var attachedFieldsByFieldCategories = attachedFields.GroupBy(fc => fc.FieldCategoryId.Value).ToDictionary(k=>k.Key, v=>v.ToList());
            // The three translated constraint labels are fetched once and reused for every field.
            var identificationConstraint = UITranslationProvider.GetLabel("UI.Administration.FieldCategoriesList", "identificationField");
            var mainLabelConstraint = UITranslationProvider.GetLabel("UI.Administration.FieldCategoriesList", "mainLabelField");
            var referenceFieldConstraint = UITranslationProvider.GetLabel("UI.Administration.FieldCategoriesList", "referenceFieldLabel");

            foreach (var fieldCategory in attachedFieldsByFieldCategories)
            {
                var fieldCategoryModel =
                    _fieldCategoryService.GetById(fieldCategory.Key);
                var entitiesUsingFieldCategories = new EntitiesUsingFieldCategories()
                {
                    FieldCategoryLabel = fieldCategoryModel.GetLabel()
                };
                // Per-category cache of each metadata type's fields outside the checked
                // categories, so GetAllForMetadataTypeId runs once per type per category.
                Dictionary<long, List<Field>> otherFieldsForMetadataId = new Dictionary<long, List<Field>>();
                foreach (var field in fieldCategory.Value)
                {

                    // Fetched for every field, whichever branch follows; used below only for
                    // metadata type fields.
                    var fieldsThatReferencesField = _fieldsManagementService.GetFieldsThatReferenceGivenField(field);
                    
                    // Reuses the entity model already recorded for this type and id. Otherwise a
                    // new, unloaded model is created, and IsLoaded tells the two apart below.
                    var entity = entitiesUsingFieldCategories.Entities.FirstOrDefault(e =>
                                     (field.MetadataTypeId != null && e.Id == field.MetadataTypeId && e.Type == "MetadataType") ||
                                     (field.AssociationDefinitionId != null && e.Id == field.AssociationDefinitionId && e.Type=="AssociationDefinition")) ??
                                 new EntityWithFieldCategories();

                    // True when this field itself is flagged as part of the composite key.
                    var fieldIsPartOfCompositeKey = attachedFields.Any(f => f.IsPartOfCompositeKey && f.Id == field.Id);

                    if (field.MetadataTypeId != null)
                    {
                        if (!otherFieldsForMetadataId.ContainsKey(field.MetadataTypeId.Value))
                        {
                            var otherFields = _fieldService.GetAllForMetadataTypeId(field.MetadataTypeId.Value)
                                .Where(f => !fieldCategoryIds.Contains(f.FieldCategoryId.Value)).ToList();
                            otherFieldsForMetadataId.Add(field.MetadataTypeId.Value, otherFields);
                        }

                        var otherFieldsForMetadata = otherFieldsForMetadataId[field.MetadataTypeId.Value];

                        // Example: type with X (main label, category 5) and Y (category 7);
                        // checking [5] leaves [Y], which has no main label, so X gets the
                        // main-label constraint.
                        var notOtherFieldInMainLabel = !otherFieldsForMetadata.Any(f => f.IsMainLabel);
                        var fieldIsReferenced = fieldsThatReferencesField.Any();
                        // Deletion reports every field's entity. An update reports only key
                        // fields, the last main-label field, or fields other fields reference.
                        if (forDeletion || (fieldIsPartOfCompositeKey || (notOtherFieldInMainLabel && field.IsMainLabel)) || fieldIsReferenced)
                        {
                            // Loads and adds the entity only once; later fields of the same type
                            // reuse the model found above.
                            if (!entity.IsLoaded)
                            {
                                var metadata = _metadataTypeService.GetById(field.MetadataTypeId.Value);
                                entity.Load(metadata, _urlHelper);
                                entitiesUsingFieldCategories.Entities.Add(entity);
                            }

                            // Only the update report lists individual fields with constraint
                            // labels; the deletion report lists entities alone.
                            if (!forDeletion)
                            {
                                LoadAttachedFieldsAndTheirConstraints(entity, field,
                                    fieldIsPartOfCompositeKey, identificationConstraint,
                                    notOtherFieldInMainLabel, mainLabelConstraint,
                                    fieldIsReferenced, referenceFieldConstraint);
                            }
                        }

                    } else if (field.AssociationDefinitionId != null)
                    {
                        var associationDefinition =
                            _associationDefinitionService.GetById(field.AssociationDefinitionId.Value);
                        if (!forDeletion)
                        {
                            // In update mode, association fields are skipped unless some attached
                            // field in any checked category is a composite-key part.
                            if (!attachedFields.Any(f => f.IsPartOfCompositeKey))
                            {
                                continue;
                            }
                        }

                        // Association definitions already marked deleted are never reported.
                        if (!associationDefinition.IsDeleted)
                        {
                            if (!entity.IsLoaded)
                            {
                                entity.Load(associationDefinition, _urlHelper);
                                entitiesUsingFieldCategories.Entities.Add(entity);
                            }
                            if (!forDeletion)
                            {
                                // Passes false for the main-label and reference flags, so only the
                                // identification constraint can be attached here.
                                LoadAttachedFieldsAndTheirConstraints(entity, field,
                                    fieldIsPartOfCompositeKey, identificationConstraint, false,
                                    mainLabelConstraint, false,
                                    referenceFieldConstraint);

                                var toAdd = new FieldSimpleViewModel()
                                {
                                    FieldId = field.Id.Value,
                                    FieldLabel = field.GetLabel()
                                };
                                entity.Fields.Add(toAdd);
                                if (fieldIsPartOfCompositeKey)
                                {
                                    toAdd.AddConstraint(identificationConstraint);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Fields owned by neither kind of entity are logged and left out of the
                        // report.
                        Logger.Warn($"The field {field.InternalName} (ID: {field.Id}) is not attached to a metadata type or association definition");
                    }
                }

                if (entitiesUsingFieldCategories.Entities.Any())
                {
                    result.Add(entitiesUsingFieldCategories);
                }
            }

            return result;
        }

        /// <summary>
        /// Adds one row for the field and attaches each applicable constraint label independently,
        /// so a field can carry up to three labels.
        /// </summary>
        private void LoadAttachedFieldsAndTheirConstraints(EntityWithFieldCategories entityModel, Field field,
            bool deletePartOfCompositeKey, string identificationConstraint, bool notOtherFieldInMainLabel, string mainLabelConstraint, bool fieldIsReferenced, string referenceFieldConstraint)
        {
            var fieldSimpleViewModel = new FieldSimpleViewModel()
            {
                FieldId = field.Id.Value,
                FieldLabel = field.GetLabel()
            };
            entityModel.Fields.Add(fieldSimpleViewModel);
            // Requires both the caller's flag and the field's own composite-key flag.
            if (deletePartOfCompositeKey && field.IsPartOfCompositeKey)
            {
                fieldSimpleViewModel.AddConstraint(identificationConstraint);
            }

            if (notOtherFieldInMainLabel && field.IsMainLabel)
            {
                fieldSimpleViewModel.AddConstraint(mainLabelConstraint);
            }

            if (fieldIsReferenced)
            {
                fieldSimpleViewModel.AddConstraint(referenceFieldConstraint);
            }
        }

        /// <summary>
        /// Reads the report stored by CreateOrUpdateFieldCategory and removes it, so each key is
        /// consumed by its first read.
        /// </summary>
        [HttpGet]
        public IActionResult GetFieldCategoriesAttachment(string key)
        {
            var result = ContextAccessor.GetElementInSession<FieldCategoriesReferencesViewModel>(key);
            ContextAccessor.RemoveFromSession(key);
            return PartialView("~/Areas/Common/Views/FieldCategories/_FieldCategoriesUsedByEntitiesPopinContent.cshtml", result);
        }

        /// <summary>
        /// The posted order defines the new DisplayOrder as the list index. Example: stored A=0,
        /// B=1, C=2, posted [A,C,B]: A is unchanged and only logged, C is saved as 1 and B as 2.
        /// </summary>
        [HttpPost]
        public IActionResult UpdateFieldCategoriesOrder([FromBody] List<FieldCategoryGridViewModel> fieldActionViewModels)
        {
            List<UserNotification> notifications = new List<UserNotification>();
            UserNotification result;
            
            List<FieldCategoryManagementResult> fieldCategoryManagementResults = new List<FieldCategoryManagementResult>();
            
            for (int i = 0; i < fieldActionViewModels.Count; i++)
            {
                var fieldActionViewModel = fieldActionViewModels[i];
                // Each posted row must carry an Id; Value throws otherwise.
                var fieldCategory = _fieldCategoryService.GetById(fieldActionViewModel.Id.Value);
                if(fieldCategory.DisplayOrder != i)
                {
                    // The posted label and description are written back along with the new
                    // position.
                    fieldCategory.SetInternalFields(fieldActionViewModel.Label, fieldActionViewModel.Description);
                    fieldCategory.DisplayOrder = i;
                    var fieldCategoryManagementResult = _fieldCategoryManagementService.SaveOrUpdate(fieldCategory, NavigationContextManager.UserId);
                    
                    // Null results are dropped, so they produce neither a notification nor a
                    // grid-option cleanup.
                    if (fieldCategoryManagementResult != null)
                    {
                        fieldCategoryManagementResults.Add(fieldCategoryManagementResult);
                    }
                }
                else
                {
                    Logger.Debug($"{fieldCategory.PrintableIdentifier} has not been modified.");
                }
            }

            //Retrieving all modified field categories
            var fieldCategoryIds =
                fieldCategoryManagementResults.Select(r => r.FieldCategoryId.Value).ToList();
            //Retrieving all fields attached to these field categories
            var attachedFields = _fieldService.GetForFieldCategoryIds(fieldCategoryIds);
            //Removing, if any, column orders saved in the database for all metadata that reference these field categories
            var metadataTypeIds = attachedFields.Where(f => f.MetadataTypeId != null)
                .Select(f => f.MetadataTypeId.Value).Distinct().ToList();
            if (metadataTypeIds != null && metadataTypeIds.Any())
            {
                _userGridOptionManagementService.DeleteByMetadataTypeIds(metadataTypeIds);
            }
            
            // One notification per success or failure. Other outcomes add nothing, and if no
            // position changed the list stays empty.
            foreach (var fieldCategoryManagementResult in fieldCategoryManagementResults)
            {
                switch (fieldCategoryManagementResult.FieldManagementResultEnum)
                {
                    case FieldCategoryManagementResultEnum.UpdateSuccess:
                        var updateSuccess = UITranslationProvider.GetLabel("UI.Administration.FieldCategoriesList",
                            "updateFieldCategoriesOrderSuccess");
                        result = new UserNotification("success", updateSuccess);
                        notifications.Add(result);
                        break;
                    case FieldCategoryManagementResultEnum.UpdateError:
                        var updateFail = UITranslationProvider.GetLabel("UI.Administration.FieldCategoriesList",
                            "updateFieldCategoriesOrderError");
                        result = new UserNotification("error", updateFail);
                        notifications.Add(result);
                        break;
                }
            }

            // Collapses duplicates by message, keeping the first of each, so several successful
            // updates return a single success notice.
            return Ok(notifications.DistinctBy(x=>x.Message));
        }
    }
}
