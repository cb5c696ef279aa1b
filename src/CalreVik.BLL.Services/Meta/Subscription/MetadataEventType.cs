/*
 * Kinds of metadata event, paired with a MetadataInstance in notifications.
 */
namespace CalreVik.BLL.Services.Meta.Subscription
{
    public enum MetadataEventType
    {
        MetadataAdded,
        MetadataUpdated,
        MetadataCommentsAdded,
        MetadataCardsAdded,
    }
}
