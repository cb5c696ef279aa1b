/*
 * Declares the operations on TranslationLabel entities, which can be read per TranslationItem.
 * Each of the five write members takes an optional IUserInfos that defaults to null, so callers
 * can pass the acting user or leave it out. Unlike the group and item services, no pre-save
 * validation member is declared.
 */
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Entities.Globalization;

namespace CalreVik.BLL.Core.Services.Globalization.Abstractions;
public interface ITranslationLabelService
{
    IEnumerable<TranslationLabel> GetAll();
    TranslationLabel? GetById(long id, bool allowNonExisting = false);
    void ClearCache();
    void Save(TranslationLabel translationLabel, IUserInfos? user = null);
    void SaveList(IList<TranslationLabel> translationLabels, IUserInfos? user = null);
    void DeletePhysical(TranslationLabel translationLabel, IUserInfos? user = null);
    void DeletePhysical(long translationLabelId, IUserInfos? user = null);
    void DeleteListPhysical(IList<TranslationLabel> translationLabels, IUserInfos? user = null);
    IEnumerable<TranslationLabel> GetAllForItem(TranslationItem item);
}
