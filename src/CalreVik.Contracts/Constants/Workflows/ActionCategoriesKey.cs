/*
 * WebNotification is the literal "Notification", unlike its name, while Email and Delete equal
 * their member names.
 */
namespace CalreVik.Contracts.Constants.Workflows;

public static class ActionCategoriesKey
{
    public const string WebNotification = "Notification";
    public const string Email = nameof(Email);
    public const string Delete = nameof(Delete);
}
