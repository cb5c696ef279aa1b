/*
 * Four string options setting who may see metadata: everyone, roles able to do a transition or a
 * workflow transition, or subscribers.
 */
namespace CalreVik.Contracts.Constants.Workflows
{
    public static class MetadataVisibilityOptionsKeys
    {
        public const string ForAll = "ForAll";
        public const string ForRolesCanDoTransition = "ForRolesCanDoTransition";
        public const string ForRolesCanDoWorkflowTransition = "ForRolesCanDoWorkflowTransition";
        public const string ForMetadataSubscribers = "ForMetadataSubscribers";
    }
}
