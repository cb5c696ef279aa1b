/*
 * Repository contract for field domain property records: shared read and create/update operations
 * plus lookup by id.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;

namespace CalreVik.DAL.Repository.Abstractions;

public interface IFieldDomainPropertiesRecordRepository : IReadDataRepository<FieldDomainPropertiesRecord>, ICreateUpdateDataRepository<FieldDomainPropertiesRecord>
{
    FieldDomainPropertiesRecord GetById(long id);
}
