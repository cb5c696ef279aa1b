using System.Collections.Generic;
using CalreVik.DAL.Model;
using CalreVik.Framework.Criteria.Criteria;
using CalreVik.Framework.DAL.EF6;
using CalreVik.DAL.Repository.Abstractions;

namespace CalreVik.DAL.Repository
{
    /// <summary>
    /// Repository for UserTokens_Record
    /// </summary>
    public class UserTokensRecordRepository : CreateUpdateRepositoryBase<CalreVik7Entities, UserTokensRecord>, IUserTokensRecordRepository
    {
        /// <summary>
        /// .Ctor
        /// </summary>
        /// <param name="contextProvider"></param>
        public UserTokensRecordRepository(CalreVikContextProvider contextProvider) : base(contextProvider)
        {
        }

        /// <summary>
        /// Get By Id.
        /// </summary>
        /// <param name="id"></param>
        public UserTokensRecord GetById(System.Int64 id)
        {
            return this.GetFirst(e => e.UserTokenId == id);
        }

        /// <summary>
        /// Get all tokens with a given value that are neither disabled nor used
        /// </summary>
        public IEnumerable<UserTokensRecord> GetByToken(string token)
        {
            // A token counts as usable only while both DateDisabled and DateUsage are null. Once
            // one is set, the token drops out of this lookup.
            return this.GetList(t => t.TokenValue.Equals(token)
                && t.DateDisabled == null && t.DateUsage == null);
        }

        /// <summary>
        /// Get all tokens with a given value, without filtering on their dates
        /// </summary>
        public IEnumerable<UserTokensRecord> GetByTokenNoFilterDate(string token)
        {
            // Returns disabled and already-used tokens too. Use it only where the history of a
            // token value matters, not to check whether it is still valid.
            return this.GetList(t => t.TokenValue.Equals(token));
        }

        /// <summary>
        /// Get all token with a userId
        /// </summary>
        public IEnumerable<UserTokensRecord> GetByUserId(long userId)
        {
            // Same usability rule as GetByToken: disabled or used tokens of the user are left out.
            return this.GetList(t => t.UserId == userId
               && t.DateDisabled == null && t.DateUsage == null);
        }

        /// <summary>
        /// Get all token with a userId
        /// </summary>
        public IEnumerable<UserTokensRecord> GetByUserIdNoFilterDate(long userId)
        {
            // Returns every token of the user, whatever its dates.
            return this.GetList(t => t.UserId == userId);
        }
    }
}
