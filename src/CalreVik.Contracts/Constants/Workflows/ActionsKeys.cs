/*
 * Defines the action keys as string constants. Each one equals its own identifier through nameof,
 * so renaming a constant also changes the text stored or compared.
 */
namespace CalreVik.Contracts.Constants.Workflows;

public static class ActionsKeys
{
    /// <summary>
    /// Because these are const, each value is copied into every compiled caller, so a changed value
    /// takes effect only after those callers are rebuilt.
    /// </summary>
    public const string WebNotificationToRolesConcernedByArrivalState = nameof(WebNotificationToRolesConcernedByArrivalState);
    public const string WebNotificationToRolesConcernedByRelativeStates = nameof(WebNotificationToRolesConcernedByRelativeStates);
    public const string SendingEmailToEverybody = nameof(SendingEmailToEverybody);
    public const string SendingEmailToSubscribers = nameof(SendingEmailToSubscribers);
    public const string SendingEmailToRolesConcernedByArrivalState = nameof(SendingEmailToRolesConcernedByArrivalState);
    public const string SendingEmailToRolesConcernedByRelativeStates = nameof(SendingEmailToRolesConcernedByRelativeStates);
    // metadata actions
    public const string DeleteMetadata = nameof(DeleteMetadata);
    // association actions
    public const string DeleteAssociation = nameof(DeleteAssociation);
}
