/*
 * Declares one metadata search for a filter id and a FilterMenuElementEnum filter type. The search
 * combines a search key and language id with the user, their navigation rights cache and their
 * navigation context.
 */
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Services.Common.SearchResults;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.Search;

namespace CalreVik.BLL.Services.Marketplace
{
    public interface IMarketplaceSearchManagementService
    {
        SearchMetadataInstancesList GetMetadataForFilter(long filterId, FilterMenuElementEnum filterType, string searchKey, long languageId,
            IUserExtendedInfos user, INavigationRightsCache userRights, INavigationContextManager navigationContext);
    }
}
