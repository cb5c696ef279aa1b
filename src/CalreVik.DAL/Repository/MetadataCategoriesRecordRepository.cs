using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.DAL.EF6;

namespace CalreVik.DAL.Repository;

/// <summary>
/// MetadataCategoriesRecord EF repository.
/// </summary>
public class MetadataCategoriesRecordRepository(CalreVikContextProvider contextProvider)
    : CreateUpdateRepositoryBase<CalreVik7Entities, MetadataCategoriesRecord>(contextProvider),
        IMetadataCategoriesRecordRepository
{
    /// <summary>
    /// Get MetadataCategoriesRecord by Id or null if it not exists.
    /// </summary>
    /// <param name="id">Key value.</param>
    /// <returns>MetadataCategoriesRecord or null if it not exists.</returns>
    public MetadataCategoriesRecord GetById(long id) => GetFirst(e => e.MetadataCategoryId == id);

    /// <summary>
    /// Gets all categories in the DB by input parent family Id.
    /// </summary>
    /// <param name="parentFamilyId">Parent family Id or null if they're searched in all categories.</param>
    /// <returns>Metadata categories.</returns>
    public List<MetadataCategoriesRecord> GetCategories(long? parentFamilyId) =>
        GetList(t => parentFamilyId == null || t.MetadataFamilyId == parentFamilyId.Value, null);
}
