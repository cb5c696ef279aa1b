/*
 * Repository for delete type records, looked up by key or by internal name.
 */
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.DAL.EF6;

namespace CalreVik.DAL.Repository;

/// <summary>
/// DeleteTypesRecord EF repository.
/// </summary>
public class DeleteTypesRecordRepository(CalreVikContextProvider contextProvider)
    : CreateUpdateRepositoryBase<CalreVik7Entities, DeleteTypesRecord>(contextProvider),
        IDeleteTypesRecordRepository
{
    public DeleteTypesRecord GetById(long id) => GetFirst(e => e.DeleteTypeId == id);

    /// <summary>
    /// The name argument is compared with InternalName, and the first match is returned.
    /// </summary>
    public DeleteTypesRecord GetByName(string name) => GetFirst(e => e.InternalName == name);
}
