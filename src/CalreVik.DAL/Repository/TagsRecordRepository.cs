/*
 * Repository for tag records, with lookups by key and by internal name and a list of non-deleted
 * tags.
 */
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.DAL.EF6;

namespace CalreVik.DAL.Repository;

/// <summary>
/// TagsRecord EF repository.
/// </summary>
public class TagsRecordRepository(CalreVikContextProvider contextProvider)
    : CreateUpdateRepositoryBase<CalreVik7Entities, TagsRecord>(contextProvider),
        ITagsRecordRepository
{
    public TagsRecord GetById(long id) => GetFirst(e => e.TagId == id);

    public TagsRecord GetByInternalName(string internalName) => GetFirst(e => e.InternalName == internalName);

    /// <summary>
    /// Delegates to the base class's generic non-deleted query for TagsRecord.
    /// </summary>
    public IList<TagsRecord> GetAllNonDeleted() => base.GetAllNonDeleted<TagsRecord>();
}
