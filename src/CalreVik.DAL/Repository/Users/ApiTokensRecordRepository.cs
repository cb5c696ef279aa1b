using System;
using System.Collections.Generic;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Criteria.Criteria;
using CalreVik.Framework.DAL.EF6;
using System.Linq.Expressions;
using LinqKit;


namespace CalreVik.DAL.Repository.Users
{
    /// <summary>
    /// Repository for ApiTokens_Record
    /// </summary>
    public class ApiTokensRecordRepository : CreateUpdateRepositoryBase<CalreVik7Entities, ApiTokensRecord>, IApiTokensRecordRepository
    {
        /// <summary>
        /// .Ctor
        /// </summary>
        /// <param name="contextProvider"></param>
        public ApiTokensRecordRepository(CalreVikContextProvider contextProvider) : base(contextProvider)
        {
        }

        /// <summary>
        /// Get By Id.
        /// </summary>
        /// <param name="id"></param>
        public ApiTokensRecord GetById(System.Int64 id)
        {
            // Returns the first token with this id, whether it is revoked or expired.
            return this.GetFirst(e => e.TokenId == id);
        }

        /// <summary>
        /// Get token entities for a given user. By defaults doesn't allow revoked or expired, neither extension category.
        /// </summary>
        public IEnumerable<ApiTokensRecord> GetByUserId(long userId, bool allowExpired = false, bool allowRevoked = false, bool allowExtensionUsage = false)
        {
            // Each allow flag turns off its own filter. The expiry check uses the current UTC
            // time, so ExpirationDate is compared as UTC. A token that expires at exactly now
            // counts as expired.
            return GetList(t => t.UserId == userId &&
                (allowRevoked || t.Revoked == false) &&
                (allowExpired || DateTime.UtcNow < t.ExpirationDate) &&
                (allowExtensionUsage || t.ExtensionUsage == false)
            );
        }
    }
}
