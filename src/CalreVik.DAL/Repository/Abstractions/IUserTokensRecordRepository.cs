/*
 * Declares data access for UserTokensRecord: inherited read and create/update operations, plus
 * lookups by id, token string and user id.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;
using System.Collections.Generic;

namespace CalreVik.DAL.Repository.Abstractions
{
    public interface IUserTokensRecordRepository : IReadDataRepository<UserTokensRecord>, ICreateUpdateDataRepository<UserTokensRecord>
    {
        UserTokensRecord GetById(long id);

        /// <summary>
        /// Token lookups return a sequence, so callers must handle zero or several matches for one
        /// token string.
        /// </summary>
        IEnumerable<UserTokensRecord> GetByToken(string token);

        IEnumerable<UserTokensRecord> GetByUserId(long userId);

        IEnumerable<UserTokensRecord> GetByTokenNoFilterDate(string token);

        IEnumerable<UserTokensRecord> GetByUserIdNoFilterDate(long userId);
    }
}
