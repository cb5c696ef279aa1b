/*
 * Same members and values as LastSearchWidgetContextEnum, but a distinct type, so values convert
 * only by cast.
 */
namespace CalreVik.Contracts.Constants.Widgets;

public enum LastVisualizationWidgetContextEnum
{
    SimpleSearch,
    MarketplaceSearch
}
