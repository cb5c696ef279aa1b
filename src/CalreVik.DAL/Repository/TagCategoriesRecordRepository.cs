/*
 * Repository for tag category records, looked up by key or by internal name.
 */
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.DAL.EF6;

namespace CalreVik.DAL.Repository;

/// <summary>
/// TagCategoriesRecord EF repository.
/// </summary>
public class TagCategoriesRecordRepository(CalreVikContextProvider contextProvider)
    : CreateUpdateRepositoryBase<CalreVik7Entities, TagCategoriesRecord>(contextProvider),
        ITagCategoriesRecordRepository
{
    public TagCategoriesRecord GetById(long id) => GetFirst(e => e.TagCategoryId == id);

    /// <summary>
    /// Matches InternalName against the argument and returns the first record found.
    /// </summary>
    public TagCategoriesRecord GetByInternalName(string internalName) => GetFirst(e => e.InternalName == internalName);
}
