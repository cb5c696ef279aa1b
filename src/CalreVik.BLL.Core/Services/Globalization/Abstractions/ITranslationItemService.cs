/*
 * Declares the operations on TranslationItem entities, which are found within a TranslationGroup
 * by text key, by entity id or as the group's full list. Listing, saving, validation and physical
 * deletion are declared as well.
 */
using CalreVik.Framework.ModelValidation;
using CalreVik.BLL.Core.Entities.Globalization;

namespace CalreVik.BLL.Core.Services.Globalization.Abstractions;
public interface ITranslationItemService
{
    IEnumerable<TranslationItem> GetAll();
    TranslationItem? GetById(long id, bool allowNonExisting = false);
    void ClearCache();
    void Save(TranslationItem translationItem);
    void SaveList(IList<TranslationItem> translationItems);
    void DeletePhysical(TranslationItem translationItem);
    void DeletePhysical(long translationItemId);
    void DeleteListPhysical(IList<TranslationItem> translationItems);
    IEnumerable<IEntityModelError>? GetViolationsBeforeSave(TranslationItem translationItem);
    /// <summary>
    /// Keyed lookup inside one group; null when the group holds no item under that key.
    /// </summary>
    TranslationItem? GetByNameAndGroup(TranslationGroup group, string translationItemKey);
    IEnumerable<TranslationItem> GetAllForGroup(TranslationGroup group);
    /// <summary>
    /// Finds the item by the id of an entity rather than by a text key, still within the given
    /// group; null when none matches.
    /// </summary>
    TranslationItem? GetByEntityIdAndGroup(TranslationGroup group, long entityId);
}
