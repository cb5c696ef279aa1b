/*
 * Declares data access for ValueListChoicesRecord with read, create/update and deletable-entity
 * read operations, plus lookup by id.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;

namespace CalreVik.DAL.Repository.Abstractions
{
    public interface IValueListChoicesRecordRepository : IReadDataRepository<ValueListChoicesRecord>, ICreateUpdateDataRepository<ValueListChoicesRecord>, IReadDeletableEntityRepository<ValueListChoicesRecord>
    {
        ValueListChoicesRecord GetById(long id);
    }
}
