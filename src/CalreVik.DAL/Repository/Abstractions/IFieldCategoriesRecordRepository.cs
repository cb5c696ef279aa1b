/*
 * Repository contract for field category records: shared read, create/update and deletable-entity
 * read interfaces, plus lookup by id.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;

namespace CalreVik.DAL.Repository.Abstractions;

public interface IFieldCategoriesRecordRepository : IReadDataRepository<FieldCategoriesRecord>, ICreateUpdateDataRepository<FieldCategoriesRecord>, IReadDeletableEntityRepository<FieldCategoriesRecord>
{
    FieldCategoriesRecord GetById(long id);
}
