/*
 * Three contexts; SimpleSearch is 0 and so the default, Dashboard is 2.
 */
namespace CalreVik.Contracts.Constants.Widgets;

public enum LastFavoritesUpdatesContextEnum
{
    SimpleSearch,
    MarketplaceSearch,
    Dashboard
}
