using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.DAL.EF6;

namespace CalreVik.DAL.Repository;

/// <summary>
/// LicenceModulesRecord EF repository.
/// </summary>
public class LicenceModulesRecordRepository(CalreVikContextProvider contextProvider)
    : CreateUpdateRepositoryBase<CalreVik7Entities, LicenceModulesRecord>(contextProvider),
        ILicenceModulesRecordRepository
{
    /// <summary>
    /// Get LicenceModulesRecord by Id or null if it not exists.
    /// </summary>
    /// <param name="id">Key value.</param>
    /// <returns>LicenceModulesRecord or null if it not exists.</returns>
    public LicenceModulesRecord GetById(long id) => GetFirst(e => e.ModuleId == id);
}
