/*
 * Read and create/update contract for SessionsRecord, with a single-record lookup by id and a List
 * query by user id.
 */
using System.Collections.Generic;
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;
namespace CalreVik.DAL.Repository.Abstractions
{
    public interface ISessionsRecordRepository : IReadDataRepository<SessionsRecord>, ICreateUpdateDataRepository<SessionsRecord>
    {
        public SessionsRecord GetById(long id);
        public List<SessionsRecord> GetByUserId(long userId);
    }
}
