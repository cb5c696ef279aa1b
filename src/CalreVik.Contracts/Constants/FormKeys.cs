namespace CalreVik.Contracts.Constants;

/// <summary>
/// Translation group of the form notifications.
/// </summary>
public static class CommonKeys
{
    public const string FormEntry = "Generic.Notifications";
}

/// <summary>
/// Keys of the form notifications: the notification types (UserNotification.Type) and the label keys
/// of the CommonKeys.FormEntry group, also used as ModelState keys.
/// </summary>
public static class FormKeys
{
    public static class Notifications
    {
        public const string Success = "success";
        public const string Error = "error";
        public const string Info = "info";

        public const string InvalidForm = "invalidForm";
        public const string DeleteEmpty = "deleteEmpty";
        public const string DomainAlreadyExists = "domainAlreadyExists";
        public const string DomainIsCommon = "domainIsCommon";
        public const string InsertSuccessRoleUserGroup = "insertSuccessRoleUserGroup";
        public const string InsertErrorRoleUserGroup = "insertErrorRoleUserGroup";
        public const string DeleteSuccessRoleUGFromDomain = "deleteSuccessRoleUGFromDomain";
        public const string DeleteErrorRoleUGFromDomain = "deleteErrorRoleUGFromDomain";
        public const string InsertDefaultRoleDomainForUser = "insertDefaultRoleDomainForUser";
    }
}
