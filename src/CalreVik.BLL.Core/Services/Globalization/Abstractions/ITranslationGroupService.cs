/*
 * Declares the operations on TranslationGroup entities: listing, lookup by id, cache clearing,
 * saving, physical deletion and pre-save validation. It also finds a group by translation type and
 * key.
 */
using CalreVik.Framework.ModelValidation;
using CalreVik.BLL.Core.Entities.Globalization;

namespace CalreVik.BLL.Core.Services.Globalization.Abstractions;
public interface ITranslationGroupService
{
    IEnumerable<TranslationGroup> GetAll();
    TranslationGroup? GetById(long id, bool allowNonExisting = false);
    void ClearCache();
    void Save(TranslationGroup translationGroup);
    void SaveList(IList<TranslationGroup> translationGroups);
    void DeletePhysical(TranslationGroup translationGroup);
    void DeletePhysical(long translationGroupId);
    void DeleteListPhysical(IList<TranslationGroup> translationGroups);
    /// <summary>
    /// The result is a nullable sequence of model errors, so callers checking whether a group can
    /// be saved must handle null as well as an empty sequence.
    /// </summary>
    IEnumerable<IEntityModelError>? GetViolationsBeforeSave(TranslationGroup translationGroup);
    /// <summary>
    /// The lookup needs both the type and the group key; null means no group matches that pair.
    /// </summary>
    TranslationGroup? GetByTypeAndName(TranslationType translationType, string groupKey);
}
