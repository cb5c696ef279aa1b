/*
 * Declares the writes for translations: add or update by entity name and description, keyed
 * updates by group and item key, entity updates from translation values, and deletion. The two
 * value-based calls return a TranslationLabelResult and default preserveExistingIfNewNull to true.
 * User and language default to null throughout.
 */
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Globalization.Abstractions;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Services.Globalization.Attributes;

namespace CalreVik.BLL.Services.Globalization;

public interface ITranslationUpdateService
{
    /// <summary>
    /// Only name is required; description, user and language default to null. It returns nothing,
    /// unlike the two label-returning methods.
    /// </summary>
    public void AddOrUpdateTranslation(ITranslatableEntity entity, string name, string description = null,
        IUserInfos user = null, ILanguage language = null);

    /// <summary>
    /// Used for adding or updating keyed element translations (like ValueListChoice, RelationEnd, DataQualityThreshold)
    /// </summary>
    TranslationLabelResult AddOrUpdateKeyedElementTranslation(
        string groupKey, string itemKey, ITranslationValues values, 
        IUserInfos user = null, ILanguage language = null, bool preserveExistingIfNewNull = true);

    /// <summary>
    /// Used for updating translation for concrete ITranslatableEntity instances (like Field, ListChoice).
    /// </summary>
    TranslationLabelResult UpdateEntityTranslation(
        ITranslatableEntity entity, ITranslationValues values,
        IUserInfos user = null, ILanguage language = null, bool preserveExistingIfNewNull = true);

    void DeleteEntityTranslation(ITranslatableEntity entity, IUserInfos user = null);
}

/// <summary>
/// UpdateSuccess and AlreadyExist take implicit values 0 and 1, and each carries a
/// LocalizedDescription attribute with a group string and a key string.
/// </summary>
public enum TranslationResultEnum
{
    [LocalizedDescription("Translations.Action","updateSuccess")]
    UpdateSuccess,
    
    [LocalizedDescription("Translations.Action","alreadyExist")]
    AlreadyExist
}
