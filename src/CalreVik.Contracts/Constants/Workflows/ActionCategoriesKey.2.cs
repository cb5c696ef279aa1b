/*
 * Three workflow action categories; WebNotification's stored value is "Notification", not its
 * member name.
 */
namespace CalreVik.Contracts.Constants.Workflows
{
    public static class ActionCategoriesKey
    {
        public const string WebNotification = "Notification";
        public const string Email = "Email";
        public const string Delete = "Delete";
    }
}
