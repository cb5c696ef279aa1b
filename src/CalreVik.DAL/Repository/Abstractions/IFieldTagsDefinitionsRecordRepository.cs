/*
 * Repository contract for field tag definition records: shared read and create/update operations
 * plus lookup by id.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;

namespace CalreVik.DAL.Repository.Abstractions;

public interface IFieldTagsDefinitionsRecordRepository : IReadDataRepository<FieldTagsDefinitionsRecord>, ICreateUpdateDataRepository<FieldTagsDefinitionsRecord>
{
    FieldTagsDefinitionsRecord GetById(long id);
}
