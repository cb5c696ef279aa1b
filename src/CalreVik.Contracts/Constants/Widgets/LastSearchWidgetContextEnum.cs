/*
 * Two search contexts; SimpleSearch is 0 and the default, MarketplaceSearch is 1.
 */
namespace CalreVik.Contracts.Constants.Widgets;

public enum LastSearchWidgetContextEnum
{
    SimpleSearch,
    MarketplaceSearch
}
