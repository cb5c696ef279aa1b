/*
 * Repository contract for field records: shared read, create/update and deletable-entity read
 * interfaces, plus lookups by id and internal name.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;

namespace CalreVik.DAL.Repository.Abstractions;

public interface IFieldsRecordRepository : IReadDataRepository<FieldsRecord>, ICreateUpdateDataRepository<FieldsRecord>, IReadDeletableEntityRepository<FieldsRecord>
{
    FieldsRecord GetById(long id);
    FieldsRecord GetByInternalName(string internalName);
}
