/*
 * Repository contract for API token records: shared read and create/update operations, lookup by
 * id, and a per-user query.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;
using System.Collections.Generic;

namespace CalreVik.DAL.Repository.Abstractions;

public interface IApiTokensRecordRepository : IReadDataRepository<ApiTokensRecord>, ICreateUpdateDataRepository<ApiTokensRecord>
{
    ApiTokensRecord GetById(long id);

    /// <summary>
    /// All three flags default to false, so a call that passes only userId runs with every
    /// allowance switched off.
    /// </summary>
    IEnumerable<ApiTokensRecord> GetByUserId(long userId, bool allowExpired = false, bool allowRevoked = false, bool allowExtensionUsage = false);
}
