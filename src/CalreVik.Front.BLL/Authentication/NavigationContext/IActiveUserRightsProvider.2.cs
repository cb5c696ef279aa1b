using System.Collections.Generic;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Services.NavigationContext;

namespace CalreVik.Front.BLL.Authentication.NavigationContext
{
    /// <summary>
    ///     Interface retrieving current's user rights.
    ///     Handling context, depending on what's given to it
    /// </summary>
    public interface IActiveUserRightsProvider
    {
        /// <summary>
        ///     Return user rights context
        /// </summary>
        /// <returns>TRUE if available</returns>
        bool IsAvailable();

        /// <summary>
        ///     Return current user
        /// </summary>
        /// <returns>Current user</returns>
        IUserExtendedInfos GetActiveUser();

        /// <summary>
        ///     Reload current user navigation rights
        /// </summary>
        void ReloadNavigationRights();

        /// <summary>
        ///     Get current user navigation rights
        /// </summary>
        /// <param name="forceReload">Force data reload</param>
        /// <returns>NavigationRightsCache with context or null</returns>
        INavigationRightsCache GetNavigationRights(bool forceReload = false);

        /// <summary>
        ///     Reload the data marketplace part of the current user navigation rights
        /// </summary>
        void ReloadDataMarketplaceRights(IUserExtendedInfos user, List<long> selectedRolesIds);

        /// <summary>
        ///     Invalidate cache for rights
        /// </summary>
        void Invalidate();
    }
}
