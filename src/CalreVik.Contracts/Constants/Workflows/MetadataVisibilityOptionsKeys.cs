/*
 * Defines visibility option keys as string constants whose values equal their own identifiers
 * through nameof.
 */
namespace CalreVik.Contracts.Constants.Workflows;

public static class MetadataVisibilityOptionsKeys
{
    public const string ForAll = nameof(ForAll);
    public const string ForRolesCanDoTransition = nameof(ForRolesCanDoTransition);
    public const string ForRolesCanDoWorkflowTransition = nameof(ForRolesCanDoWorkflowTransition);
}
