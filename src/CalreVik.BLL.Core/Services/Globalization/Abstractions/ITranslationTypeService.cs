/*
 * Declares the operations on TranslationType entities, plus two accessors for particular types
 * used by the translation groups.
 */
using CalreVik.BLL.Core.Entities.Globalization;

namespace CalreVik.BLL.Core.Services.Globalization.Abstractions;
public interface ITranslationTypeService
{
    IEnumerable<TranslationType> GetAll();
    TranslationType? GetById(long id, bool allowNonExisting = false);
    void ClearCache();
    void Save(TranslationType translationType);
    void SaveList(IList<TranslationType> translationTypes);
    void DeletePhysical(TranslationType translationType);
    void DeletePhysical(long translationTypeId);
    void DeleteListPhysical(IList<TranslationType> translationTypes);
    /// <summary>
    /// This and GetEntitiesType have non-nullable returns, unlike GetById, so callers need no null
    /// check for these two types.
    /// </summary>
    TranslationType GetKeyedElementsType();
    TranslationType GetEntitiesType();
}
