/*
 * Contract giving the active user and their navigation rights. It can reload those rights,
 * optionally forced, reload data marketplace rights for selected roles, and invalidate them.
 */
using System.Collections.Generic;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Services.NavigationContext;

namespace CalreVik.Front.BLL.Authentication.NavigationContext
{
    public interface IActiveUserRightsProvider
	{
		bool IsAvailable();
		IUserExtendedInfos GetActiveUser();
		void ReloadNavigationRights();
		INavigationRightsCache GetNavigationRights(bool forceReload = false);
		void ReloadDataMarketplaceRights(IUserExtendedInfos user, List<long> selectedRolesIds);
		void Invalidate();
	}
}
