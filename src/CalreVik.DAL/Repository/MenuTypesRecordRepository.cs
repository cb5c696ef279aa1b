using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.DAL.EF6;

namespace CalreVik.DAL.Repository;

/// <summary>
/// MenuTypesRecord EF repository.
/// </summary>
public class MenuTypesRecordRepository(CalreVikContextProvider contextProvider)
    : CreateUpdateRepositoryBase<CalreVik7Entities, MenuTypesRecord>(contextProvider),
        IMenuTypesRecordRepository
{
    /// <summary>
    /// Get MenuTypesRecord by Id or null if it not exists.
    /// </summary>
    /// <param name="id">Key value.</param>
    /// <returns>MenuTypesRecord or null if it not exists.</returns>
    public MenuTypesRecord GetById(long id) => GetFirst(e => e.MenuTypeId == id);

    /// <summary>
    /// Gets MenuTypesRecord by internal name or null if it does not exists.
    /// </summary>
    /// <param name="name">Menu type internal name.</param>
    /// <returns>Menu type meta data.</returns>
    public MenuTypesRecord GetByInternalName(string name) => GetFirst(m => m.InternalName == name);
}
