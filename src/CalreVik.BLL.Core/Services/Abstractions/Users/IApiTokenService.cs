/*
 * Declares a contract over ApiToken entities: list all, look up by one id, a list of ids or a user
 * id, save one or many, and delete physically by entity, id or list.
 */
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Entities.Workflows;
using System.Collections.Generic;

namespace CalreVik.BLL.Core.Services.Abstractions.Users
{
    public interface IApiTokenService
    {
        IEnumerable<ApiToken> GetAll();
        /// <summary>
        /// allowNonExisting defaults to true here, unlike the value-list lookups in this layer,
        /// which default it to false.
        /// </summary>
        ApiToken GetById(long id, bool allowNonExisting = true);
        List<ApiToken> GetByIds(List<long> apiTokenIds);
        List<ApiToken> GetAllForUser(long userId, bool includeExpired = false, bool includeRevoked = false, bool includeExtensionUsage = false);
        void Save(ApiToken apiToken);
        void SaveList(IList<ApiToken> apiTokens);
        void DeletePhysical(ApiToken apiToken);
        void DeletePhysical(long apiTokenId);
        void DeleteListPhysical(IList<ApiToken> apiTokens);
    }
}
