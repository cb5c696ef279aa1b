/*
 * Declares data access for ValueListsRecord with read, create/update and deletable-entity read
 * operations, plus lookup by id.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;

namespace CalreVik.DAL.Repository.Abstractions
{
    public interface IValueListsRecordRepository : IReadDataRepository<ValueListsRecord>, ICreateUpdateDataRepository<ValueListsRecord>, IReadDeletableEntityRepository<ValueListsRecord>
    {
        ValueListsRecord GetById(long id);
    }
}
