using System.Collections.Generic;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Collections.AISearch;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.BLL.Services.NavigationContext;

namespace CalreVik.BLL.Services.Meta.InstanceSearch.AISearch
{
    /// <summary>
    /// Content search through the AI search backend. One overload takes the navigation rights and
    /// context. The other takes precomputed role rights and allowed state ids, for callers without
    /// a navigation context.
    /// </summary>
    public interface IMetadataInstanceAiSearchService
    {

        /// <summary>
        /// Gets the metadata by content.
        /// </summary>
        /// <param name="content">The content.</param>
        /// <param name="languageId">Language id</param>
        /// <param name="userRights">The user's business rights rules.</param>
        /// <param name="navigationContextManager"></param>
        /// <param name="forDataMarketplace"></param>
        /// <returns>List of AISearchMetadataInstancesList model</returns>
        AiSearchMetadataInstancesList GetByContent(string content, long languageId, INavigationRightsCache userRights, INavigationContextManager navigationContextManager, bool forDataMarketplace);

        /// <summary>
        /// Gets the metadata by content.
        /// </summary>
        /// <param name="content">The content.</param>
        /// <param name="languageId">Language id</param>
        /// <param name="allUserDomainRoleMetadataRights">List of role rights for active roles</param>
        /// <param name="allowedStateIds">List of state ids </param>
        /// <param name="forDataMarketplace"></param>

        /// <returns>List of AISearchMetadataInstancesList model</returns>
        AiSearchMetadataInstancesList GetByContent(string content, long languageId, List<DomainRoleMetadataRights> allUserDomainRoleMetadataRights, List<long> allowedStateIds, bool forDataMarketplace);
    }
}
