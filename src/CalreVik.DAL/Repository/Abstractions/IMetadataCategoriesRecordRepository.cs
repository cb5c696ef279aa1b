/*
 * Repository contract for metadata category records: shared read and create/update operations,
 * lookup by id, and a category list filtered by parent family.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;
using System.Collections.Generic;

namespace CalreVik.DAL.Repository.Abstractions;

public interface IMetadataCategoriesRecordRepository : IReadDataRepository<MetadataCategoriesRecord>, ICreateUpdateDataRepository<MetadataCategoriesRecord>
{
    MetadataCategoriesRecord GetById(long id);

    /// <summary>
    /// parentFamilyId is nullable, so null is a valid argument.
    /// </summary>
    List<MetadataCategoriesRecord> GetCategories(long? parentFamilyId);
}
