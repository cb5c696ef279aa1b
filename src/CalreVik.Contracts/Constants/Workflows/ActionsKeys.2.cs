/*
 * Keys for the eight workflow actions, each value spelled exactly like its member name. By prefix
 * they fall into the three ActionCategoriesKey groups: two web notifications, four emails and two
 * deletes.
 */
namespace CalreVik.Contracts.Constants.Workflows
{
    public static class ActionsKeys
    {
        public const string WebNotificationToRolesConcernedByArrivalState = "WebNotificationToRolesConcernedByArrivalState";
        public const string WebNotificationToRolesConcernedByRelativeStates = "WebNotificationToRolesConcernedByRelativeStates";
        public const string SendingEmailToEverybody = "SendingEmailToEverybody";
        public const string SendingEmailToSubscribers = "SendingEmailToSubscribers";
        public const string SendingEmailToRolesConcernedByArrivalState = "SendingEmailToRolesConcernedByArrivalState";
        public const string SendingEmailToRolesConcernedByRelativeStates = "SendingEmailToRolesConcernedByRelativeStates";
        public const string DeleteMetadata = "DeleteMetadata";
        public const string DeleteAssociation = "DeleteAssociation";
    }
}
