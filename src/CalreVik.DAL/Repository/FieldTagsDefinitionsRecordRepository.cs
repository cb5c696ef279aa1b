using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.DAL.EF6;

namespace CalreVik.DAL.Repository;

/// <summary>
/// FieldTagsDefinitionsRecord EF repository.
/// </summary>
public class FieldTagsDefinitionsRecordRepository(CalreVikContextProvider contextProvider)
    : CreateUpdateRepositoryBase<CalreVik7Entities, FieldTagsDefinitionsRecord>(contextProvider),
        IFieldTagsDefinitionsRecordRepository
{
    /// <summary>
    /// Get FieldTagsDefinitionsRecord by Id or null if it not exists.
    /// </summary>
    /// <param name="id">Key value.</param>
    /// <returns>FieldTagsDefinitionsRecord or null if it not exists.</returns>
    public FieldTagsDefinitionsRecord GetById(long id) => GetFirst(e => e.FieldTagsDefinitionId == id);
}
