/*
 * Declares the operations on Language entities: listing, lookup by id, cache clearing, single and
 * list saves, physical deletes and a pre-save validation check. It also finds the default
 * language, the visible ones, or a language by ISO name or CultureInfo.
 */
using CalreVik.Framework.ModelValidation;
using System.Globalization;
using CalreVik.BLL.Core.Entities.Globalization;

namespace CalreVik.BLL.Core.Services.Globalization.Abstractions;
public interface ILanguageService
{
    IEnumerable<Language> GetAll();
    Language? GetById(long id, bool allowNonExisting = false);
    void ClearCache();
    void Save(Language language);
    void SaveList(IList<Language> languages);
    void DeletePhysical(Language language);
    void DeletePhysical(long languageId);
    void DeleteListPhysical(IList<Language> languages);
    IEnumerable<IEntityModelError>? GetViolationsBeforeSave(Language language);
    Language GetDefaultLanguage();
    long GetDefaultLanguageId();
    IEnumerable<Language> GetAllVisible();
    Language GetByISO(string isoName);
    /// <summary>
    /// Unlike GetByISO, this returns a nullable Language, so callers must handle a culture that
    /// matches no language.
    /// </summary>
    Language? GetByCultureInfo(CultureInfo cultureInfo);
}
