/*
 * Declares data access for UsersRecord, adding the deletable-entity read contract and lookups by
 * id or login.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;

namespace CalreVik.DAL.Repository.Abstractions
{
    public interface IUsersRecordRepository : IReadDataRepository<UsersRecord>, ICreateUpdateDataRepository<UsersRecord>, IReadDeletableEntityRepository<UsersRecord>
    {
        UsersRecord GetById(long id);

        /// <summary>
        /// Returns one record, with the caller choosing per call through includeDeleted whether
        /// deleted users are in scope.
        /// </summary>
        UsersRecord GetByLogin(string login, bool includeDeleted);
    }
}
