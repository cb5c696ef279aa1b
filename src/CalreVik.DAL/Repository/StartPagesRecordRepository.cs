/*
 * Repository for start page records, looked up by key or by internal name.
 */
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.DAL.EF6;

namespace CalreVik.DAL.Repository;

/// <summary>
/// StartPagesRecord EF repository.
/// </summary>
public class StartPagesRecordRepository(CalreVikContextProvider contextProvider)
    : CreateUpdateRepositoryBase<CalreVik7Entities, StartPagesRecord>(contextProvider),
        IStartPagesRecordRepository
{
    public StartPagesRecord GetById(long id) => GetFirst(e => e.StartPageId == id);

    /// <summary>
    /// Compares InternalName with the argument and takes the first matching page.
    /// </summary>
    public StartPagesRecord GetByName(string internalName) => GetFirst(e => e.InternalName == internalName);
}
