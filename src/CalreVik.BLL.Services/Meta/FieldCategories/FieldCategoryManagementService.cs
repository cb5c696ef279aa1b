/*
 * Reorders, creates, updates and deletes field categories, and returns a
 * FieldCategoryManagementResult whose enum reports the outcome. Failures inside each try block
 * become error outcomes rather than exceptions. Storage goes through the field category service.
 * Saving also writes the trimmed name and description into the entity's translation. Deleting
 * first removes the category's role-right metadata physically, then marks the category deleted and
 * saves it. FieldCategoriesDelete runs the single delete once per id.
 */
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Security.Associations;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.Globalization;
using CalreVik.BLL.Services.UserGridOptions;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.Helpers;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.BLL.Services.Meta.FieldCategories;

/// <summary>
/// Name and id are set only once a category has been loaded or saved, so on early errors they stay
/// null.
/// </summary>
public class FieldCategoryManagementResult
{
    public string FieldCategoryName { get; set; }
    public long? FieldCategoryId { get; set; }
    public FieldCategoryManagementResultEnum FieldManagementResultEnum { get; set; }
    public bool ChangeVisibility { get; set; }
}

public class FieldCategoryManagementService : IFieldCategoryManagementService
{
    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

    private readonly IFieldCategoryService _fieldCategoryService;
    private readonly ITranslationUpdateService _translationUpdateService;
    private readonly INavigationContextManager _navigationContextManager;
    private readonly IFieldService _fieldService;
    private readonly IUserGridOptionManagementService _userGridOptionManagementService;
    private readonly IRoleRightMetadataService _roleRightMetadataService;

    public FieldCategoryManagementService(IFieldCategoryService fieldCategoryService,
                                          ITranslationUpdateService translationUpdateService,
                                          INavigationContextManager navigationContextManager,
                                          IFieldService fieldService,
                                          IUserGridOptionManagementService userGridOptionManagementService,
                                          IRoleRightMetadataService roleRightMetadataService)
    {
        _fieldCategoryService = fieldCategoryService;
        _translationUpdateService = translationUpdateService;
        _navigationContextManager = navigationContextManager;
        _fieldService = fieldService;
        _userGridOptionManagementService = userGridOptionManagementService;
        _roleRightMetadataService = roleRightMetadataService;
    }

    public IEnumerable<FieldCategory> GetAllOrdered()
    {
        return _fieldCategoryService.GetAllOrdered();
    }

    /// <summary>
    /// Only DisplayOrder is copied from the incoming object onto the stored category; every other
    /// incoming value is ignored. A null argument, a new category or an unknown id each throw here
    /// and end as ReorderError.
    /// </summary>
    public FieldCategoryManagementResult Reorder(FieldCategory fieldCategory)
    {
        var result = new FieldCategoryManagementResult();

        try
        {
            // Success is set first, and the catch overwrites it, so any exception below changes
            // the outcome.
            result.FieldManagementResultEnum = FieldCategoryManagementResultEnum.ReorderSuccess;

            if(fieldCategory == null)
            {
                throw new ArgumentNullException(nameof(fieldCategory));
            }

            if(fieldCategory.IsNew)
            {
                throw new Exception($"Unable to reorder a new field category");
            }

            var fieldCat = _fieldCategoryService.GetById(fieldCategory.Id!.Value, false, true);

            if(fieldCat != null)
            {
                fieldCat.DisplayOrder = fieldCategory.DisplayOrder;

                _fieldCategoryService.Save(fieldCat);

                result.FieldCategoryId = fieldCat.Id;
                result.FieldCategoryName = fieldCat.GetLabel();
            }
            else
            {
                throw new Exception($"Unable to find the field category with the id {fieldCategory.Id.Value}");
            }
        }
        catch(Exception e)
        {
            Logger.Error(e, "Error occurred while reordering the field category");

            result.FieldManagementResultEnum = FieldCategoryManagementResultEnum.ReorderError;
        }

        return result;
    }

    /// <summary>
    /// For a new category it sets the creation data and puts the category last in display order.
    /// For an existing one it refuses if the stored row is not user-updatable. It then rejects a
    /// duplicate internal name, and otherwise saves and writes the translation.
    /// </summary>
    public FieldCategoryManagementResult SaveOrUpdate(FieldCategory fieldCategory, long? userId)
    {
        var result = new FieldCategoryManagementResult();

        FieldCategory fieldCatDb = null;

        try
        {
            if(fieldCategory == null)
            {
                throw new ArgumentNullException(nameof(fieldCategory));
            }

            // Trimmed copies are taken before any change to the entity; they feed the translation
            // label and, for a new category, the stored internal name.
            var internalName = fieldCategory.InternalName.SafeTrim();
            var internalDescription = fieldCategory.InternalDescription.SafeTrim();

            fieldCategory.SetInternalFields(fieldCategory.InternalName, fieldCategory.InternalDescription);

            //Mode new
            if(fieldCategory.IsNew)
            {
                // Apostrophes in a new category's internal name become spaces, so " O'Neil " is
                // stored as "O Neil". The translation label keeps "O'Neil".
                fieldCategory.SetInternalFields(internalName.Replace("'", " "), internalDescription);
                fieldCategory.CreationUserId = userId;
                fieldCategory.UserUpdatable = true;
                fieldCategory.UserDeletable = true;
                fieldCategory.CreationTime = DateTime.UtcNow;

                // This appends the category after all others: with a current maximum of 7 it gets
                // 8.
                fieldCategory.DisplayOrder = _fieldCategoryService.GetMaxDisplayOrder() + 1;

                result.FieldManagementResultEnum = FieldCategoryManagementResultEnum.AddSuccess;
            }
            //Mode update
            else
            {
                // If no stored row is found, reading UserUpdatable throws below, and the general
                // catch reports UpdateError because the category is not new.
                fieldCatDb = _fieldCategoryService.GetById(fieldCategory.Id!.Value, false, true);

                if(!fieldCatDb.UserUpdatable)
                {
                    result.FieldManagementResultEnum = FieldCategoryManagementResultEnum.NonUpdatable;

                    result.FieldCategoryName = fieldCatDb.GetLabel();
                    result.FieldCategoryId = fieldCatDb.Id;

                    return result;
                }

                // The permission flags come from the stored row, so incoming values for them
                // cannot change them.
                fieldCategory.UserDeletable = fieldCatDb.UserDeletable;
                fieldCategory.UserUpdatable = fieldCatDb.UserUpdatable;
                result.FieldManagementResultEnum = FieldCategoryManagementResultEnum.UpdateSuccess;
            }

            //Check for existing
            if(_fieldCategoryService.Exists(fieldCategory.InternalName, fieldCategory.Id))
            {
                result.FieldManagementResultEnum = FieldCategoryManagementResultEnum.AlreadyExist;
                result.FieldCategoryName = fieldCategory.IsNew ? fieldCategory.InternalName : fieldCatDb.GetLabel();
                result.FieldCategoryId = fieldCategory.Id;
            }
            else
            {
                if(!fieldCategory.IsNew)
                {
                    // On update the stored internal name and description are put back, so edited
                    // text reaches only the translation.
                    fieldCategory.SetInternalFields(fieldCatDb.InternalName, fieldCatDb.InternalDescription);
                }

                _fieldCategoryService.Save(fieldCategory);

                var translationLabel = new TranslationLabelValueHolder
                {
                    MainLabel = internalName,
                    Description = internalDescription
                };

                _translationUpdateService.UpdateEntityTranslation(fieldCategory, translationLabel);

                result.FieldCategoryName = fieldCategory.GetLabel();
                result.FieldCategoryId = fieldCategory?.Id;
            }
        }
        catch(MissingElementException e)
        {
            Logger.Error(e, "Error occurred while saving the field category");

            result.FieldManagementResultEnum = FieldCategoryManagementResultEnum.UpdateError;
        }
        catch(Exception exc)
        {
            Logger.Error(exc, "Error occurred while saving the field category");

            // A null argument counts as an add, so it yields AddError.
            if(fieldCategory == null || fieldCategory.IsNew)
            {
                result.FieldManagementResultEnum = FieldCategoryManagementResultEnum.AddError;
            }
            else
            {
                result.FieldManagementResultEnum = FieldCategoryManagementResultEnum.UpdateError;
            }
        }

        return result;
    }

    /// <summary>
    /// GetById sits outside the try, so an exception from it reaches the caller. A missing category
    /// gives DeleteError with no name or id. A category that is not user-deletable is left
    /// untouched and gives NonDeletable.
    /// </summary>
    public FieldCategoryManagementResult FieldCategoryDelete(long id)
    {
        var result = new FieldCategoryManagementResult();

        var fieldCategory = _fieldCategoryService.GetById(id, true);

        if(fieldCategory != null)
        {
            if(fieldCategory.UserDeletable)
            {
                try
                {
                    result.FieldCategoryName = fieldCategory.GetLabel();
                    result.FieldCategoryId = fieldCategory.Id!.Value;

                    // Role rights are removed before the soft delete is saved. If Save then
                    // throws, the outcome becomes DeleteError, but the rights are already gone.
                    DeleteRoleRightsMetadataForCategory(id, fieldCategory);

                    fieldCategory.MarkForDeletion(_navigationContextManager.UserId);

                    // Set before Save so that the catch can replace it if Save throws.
                    result.FieldManagementResultEnum = FieldCategoryManagementResultEnum.DeleteSuccess;
                    
                    _fieldCategoryService.Save(fieldCategory);
                }
                catch
                {
                    // Any exception yields DeleteError, and the name and id already set stay in
                    // the result.
                    result.FieldManagementResultEnum = FieldCategoryManagementResultEnum.DeleteError;
                }
            }
            else
            {
                result.FieldCategoryName = fieldCategory.GetLabel();
                result.FieldCategoryId = fieldCategory.Id!.Value;

                result.FieldManagementResultEnum = FieldCategoryManagementResultEnum.NonDeletable;
            }
        }
        else
        {
            result.FieldManagementResultEnum = FieldCategoryManagementResultEnum.DeleteError;
        }

        return result;
    }

    /// <summary>
    /// The id parameter is used only in the log message; the lookup uses the entity's own Id.
    /// </summary>
    private void DeleteRoleRightsMetadataForCategory(long id, FieldCategory fieldCategory)
    {
        Logger.Debug($"Deleting rights for the field category with id {id}");
        
        var rolesRightsMetadata = _roleRightMetadataService.GetForFieldCategoryId(fieldCategory.Id!.Value).ToList();
        _roleRightMetadataService.DeleteListPhysical(rolesRightsMetadata);
    }

    public IEnumerable<FieldCategoryManagementResult> FieldCategoriesDelete(List<long> listId)
    {
        var result = new List<FieldCategoryManagementResult>();

        // One result per input id, in input order; a null list throws.
        foreach(var fieldCategoryId in listId)
        {
            result.Add(FieldCategoryDelete(fieldCategoryId));
        }

        return result;
    }
}
