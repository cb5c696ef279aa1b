using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.DAL.Base;
using CalreVik.Framework.DAL.EF6;

namespace CalreVik.DAL.Repository;

/// <summary>
/// Languages EF repository.
/// </summary>
public class LanguagesRecordRepository(CalreVikContextProvider contextProvider)
    : CreateUpdateRepositoryBase<CalreVik7Entities, LanguagesRecord>(contextProvider),
        ILanguagesRecordRepository
{
    /// <summary>
    /// Get LanguagesRecord by Id or null if it not exists.
    /// </summary>
    /// <param name="id">Key value.</param>
    /// <returns>LanguagesRecord or null if it not exists.</returns>
    public LanguagesRecord GetById(long id) => GetFirst(e => e.LanguageId == id);

    /// <summary>
    /// Gets all languages ordered by display order.
    /// </summary>
    /// <returns>Ordered languages.</returns>
    public IList<LanguagesRecord> GetAllOrdered() => GetAllOrdered(l => l.DisplayOrder);

    /// <summary>
    /// Get Language by its ISO name.
    /// </summary>
    /// <param name="key">ISOName.</param>
    /// <returns>Language record or null if it does not exist.</returns>
    public LanguagesRecord GetByISOName(string key) => GetFirst(t => key == t.ISOName);

    /// <summary>
    /// Get default language in the database.
    /// </summary>
    /// <returns>Default language record instance.</returns>
    public LanguagesRecord GetDefaultLanguage()
    {
        // If several rows are flagged as default, the first row the query returns is used. If none
        // is flagged, the result is null.
        return GetFirst(l => l.IsDefault);
    }
}
