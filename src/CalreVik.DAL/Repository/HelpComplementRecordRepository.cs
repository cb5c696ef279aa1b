/*
 * Repository for help complement records; it adds only a lookup by key to the shared create-update
 * base.
 */
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.DAL.EF6;

namespace CalreVik.DAL.Repository;

/// <summary>
/// HelpComplementRecord EF repository.
/// </summary>
public class HelpComplementRecordRepository(CalreVikContextProvider contextProvider)
    : CreateUpdateRepositoryBase<CalreVik7Entities, HelpComplementRecord>(contextProvider),
        IHelpComplementRecordRepository
{
    /// <summary>
    /// Filters on HelpComplementId and takes the first match.
    /// </summary>
    public HelpComplementRecord GetById(long id) => GetFirst(e => e.HelpComplementId == id);
}
