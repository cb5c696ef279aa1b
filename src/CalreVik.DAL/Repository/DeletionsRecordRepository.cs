/*
 * Repository for deletion records; it adds only a lookup by key to the shared create-update base.
 */
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.DAL.EF6;

namespace CalreVik.DAL.Repository;

/// <summary>
/// DeletionsRecord EF repository.
/// </summary>
public class DeletionsRecordRepository(CalreVikContextProvider contextProvider)
    : CreateUpdateRepositoryBase<CalreVik7Entities, DeletionsRecord>(contextProvider),
        IDeletionsRecordRepository
{
    /// <summary>
    /// Filters on DeletionId and takes the first match.
    /// </summary>
    public DeletionsRecord GetById(long id) => GetFirst(e => e.DeletionId == id);
}
