/*
 * Repository for context records, looked up by key or by internal name.
 */
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.DAL.EF6;

namespace CalreVik.DAL.Repository;

/// <summary>
/// ContextsRecord EF repository.
/// </summary>
public class ContextsRecordRepository(CalreVikContextProvider contextProvider)
    : CreateUpdateRepositoryBase<CalreVik7Entities, ContextsRecord>(contextProvider),
        IContextsRecordRepository
{
    public ContextsRecord GetById(long id) => GetFirst(e => e.ContextId == id);

    /// <summary>
    /// Matches InternalName exactly against the given name and takes the first hit.
    /// </summary>
    public ContextsRecord GetByName(string name) => GetFirst(e => e.InternalName == name);
}
