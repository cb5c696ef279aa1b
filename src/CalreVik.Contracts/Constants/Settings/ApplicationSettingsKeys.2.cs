/*
 * Lists the keys under which application settings are stored, plus two int defaults. The key text
 * follows no single rule: some values carry an App_ prefix and some do not, and some differ from
 * their constant names, so the literal value is what has to match. The constant names loosely
 * follow the categories in ApplicationSettingsCategoriesKeys, such as Smtp and UICustomization.
 */
namespace CalreVik.Contracts.Constants.Settings
{
    public static class ApplicationSettingsKeys
    {
        public const string PortalMenu_LastDateTimeUpdate = "PortalMenu_LastDateTimeUpdate";
        public const string ImpactAnalysis_DisplayingTooltip = "ImpactAnalysis_DisplayingTooltip";

        /// <summary>
        /// Technical_ExecuteSeeding carries the App_ prefix, while the three Seeding_ keys below it
        /// do not.
        /// </summary>
        public const string Technical_ExecuteSeeding = "App_Technical_ExecuteSeeding";
        public const string Seeding_SeedEntities = "Seeding_SeedEntities";
        public const string Seeding_SeedTranslations = "Seeding_SeedTranslations";
        public const string Seeding_SeedTestData = "Seeding_SeedTestData";
        public const string Technical_TimeOut_StoredProcedureExecution = "Technical_TimeOut_StoredProcedureExecution";
        public const string Technical_FullTextSearch = "Technical_FullTextSearch";
        /// <summary>
        /// These search and batch keys pair with the int defaults just below:
        /// Default_ThresholdSearchResult is 500 and Default_BulkSave_BatchSize is 50000.
        /// </summary>
        public const string Technical_ThresholdSearchResult = "Technical_ThresholdSearchResult";
        public const string Technical_BulkSave_BatchSize = "Technical_BulkSave_BatchSize";

        public const int Default_BulkSave_BatchSize = 50000;
        public const int Default_ThresholdSearchResult = 500;

        public const string SmtpServer_ServerName = "App_SmtpServer_ServerName";
        /// <summary>
        /// The port and password constants lack Server in their names, but their values read
        /// ServerPort and ServerPassword.
        /// </summary>
        public const string SmtpServer_Port = "App_SmtpServer_ServerPort";
        public const string SmtpServer_SecurityOption = "App_SmtpServer_SecurityOption";
        public const string SmtpServer_EnableAuthentication = "App_SmtpServer_EnableAuthentication";
        public const string SmtpServer_UserName = "App_SmtpServer_UserName";
        public const string SmtpServer_Password = "App_SmtpServer_ServerPassword";

        public const string Portal_AbsoluteUrl = "App_Portal_AbsoluteUrl";

        public const string ExternalConnections_WindowsAuthentication = "App_ExternalConnections_WindowsAuthentication";
        public const string ExternalConnections_WindowsDomainNames = "App_ExternalConnections_WindowsDomainNames";
        /// <summary>
        /// AzureAd_Authentication has no App_ prefix, unlike the other external connection keys
        /// around it.
        /// </summary>
        public const string AzureAd_Authentication = "AzureAd_Authentication";
        public const string ExternalConnections_AzureAdAuthenticationNeedClaimGroup = "App_ExternalConnections_AzureAdAuthenticationNeedClaimGroup";
        public const string ExternalConnections_ADFSAuthentication = "App_ExternalConnections_ADFSAuthentication";
        public const string ExternalConnections_ADFSAuthenticationNeedClaimGroup = "App_ExternalConnections_ADFSAuthenticationNeedClaimGroup";

        /// <summary>
        /// The forgot-password token lifetime is the only key under the Security prefix.
        /// </summary>
        public const string Security_ForgotPasswordTokenLifeTime = "App_Security_ForgotPasswordTokenLifeTime";

        /// <summary>
        /// The UICustomization keys carry no App_ prefix, and each value equals its constant name.
        /// </summary>
        public const string UICustomization_ThemeMainColor = "UICustomization_ThemeMainColor";
        public const string UICustomization_ThemeFontColor = "UICustomization_ThemeFontColor";
        public const string UICustomization_ApplicationLogoPath = "UICustomization_ApplicationLogoPath";
        public const string UICustomization_ApplicationEnvironmentLabel = "UICustomization_ApplicationEnvironmentLabel";
        public const string UICustomization_WelcomePicturePath = "UICustomization_WelcomePicturePath";

        /// <summary>
        /// Periodicity has a base key with Day and Hour variants. Each Action key names one event,
        /// and three of them cover the end of connectivity at plain, warning and error level.
        /// </summary>
        public const string Notification_Periodicity = "Notification_Periodicity";
        public const string Notification_Periodicity_Day = "Notification_Periodicity_Day";
        public const string Notification_Periodicity_Hour = "Notification_Periodicity_Hour";
        public const string Notification_Action_ValidateMetadata = "Notification_Action_ValidateMetadata";
        public const string Notification_Action_CreateMetadata = "Notification_Action_CreateMetadata";
        public const string Notification_Action_UpdateMetadata = "Notification_Action_UpdateMetadata";
        public const string Notification_Action_AddComments = "Notification_Action_AddComments";
        public const string Notification_Action_EndConnectivity = "Notification_Action_EndConnectivity";
        public const string Notification_Action_EndConnectivityWithWarning = "Notification_Action_EndConnectivityWithWarning";
        public const string Notification_Action_EndConnectivityWithError = "Notification_Action_EndConnectivityWithError";

        public const string Separator_Labels = "Separator_Labels";

        /// <summary>
        /// Help_Display is stored as App_Help_Display, unlike Separator_Labels above, whose value
        /// equals its name.
        /// </summary>
        public const string Help_Display = "App_Help_Display";
    }
}
