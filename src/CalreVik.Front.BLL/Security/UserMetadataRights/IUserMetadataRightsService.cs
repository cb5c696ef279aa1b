/*
 * Declares the navigation access outcomes, a service that lists domain role rights on metadata
 * types for a wanted access level, and the access levels themselves.
 */
using CalreVik.BLL.Services.Security.UserSecurity;

using System.Collections.Generic;

namespace CalreVik.Front.BLL.Security.UserMetadataRights
{
    public enum CheckNavigationRightAccessResultEnum
    {
        AccessDeniedFromMetadataType,
        AccessDeniedFromWorkflowState,
        AccessOk,
    }

    public interface IUserMetadataRightsService
    {
        /// <summary>
        /// Both filters are optional and default to null, so a call may pass only the access level.
        /// </summary>
        List<DomainRoleMetadataRights> GetUserMetadataTypeRights(UserMetadataRightsAccessEnum accessWanted, List<long> metadataTypeIds = null, long? domainId = null);
    }

    public enum UserMetadataRightsAccessEnum
    {
        /// <summary>
        /// Values start at 1, so the default value of this enum, 0, matches no member.
        /// </summary>
        Read = 1,
        Edition = 2,
        ExtendedEdition = 3,
        Delete = 4,
    }
}
