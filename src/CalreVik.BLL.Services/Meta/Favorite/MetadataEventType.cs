/*
 * Four metadata event kinds, numbered 0 to 3 in declaration order.
 */
using CalreVik.BLL.Services.Globalization.Attributes;

namespace CalreVik.BLL.Services.Meta.Favorite
{
    public enum MetadataEventType
    {
        MetadataAdded,
        MetadataUpdated,
        MetadataCommentsAdded,
        MetadataCardsAdded,
    }

}
