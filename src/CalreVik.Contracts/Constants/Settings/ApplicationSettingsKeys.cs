/*
 * Declares the keys of application settings, grouped by region, with a few int defaults beside
 * them. Keys follow several conventions: nameof values equal to the member name, literals with an
 * "App_" prefix, and keys concatenated at compile time from ApplicationSettingsCategoriesKeys. The
 * member name does not always predict the value, as with SmtpServer_Port being
 * "App_SmtpServer_ServerPort", so lookups should use the constant. No code here links a Default_
 * int to its key; they are related only by name.
 */
namespace CalreVik.Contracts.Constants.Settings;

public static class ApplicationSettingsKeys
{
    #region "AppMenu"

    public const string PortalMenu_LastDateTimeUpdate = nameof(PortalMenu_LastDateTimeUpdate);

    #endregion

    #region "Impact analysis"

    public const string ImpactAnalysis_DisplayingTooltip = nameof(ImpactAnalysis_DisplayingTooltip);

    #endregion

    #region "Technical"
    
    /// <summary>
    /// Concatenating constants yields a constant; with Technical being "Technical" this is
    /// "App_Technical_ExecuteSeeding".
    /// </summary>
    public const string Technical_ExecuteSeeding = "App_" + ApplicationSettingsCategoriesKeys.Technical + "_ExecuteSeeding";
        
    /// <summary>
    /// The Seeding_ keys carry no "App_" or category prefix; their values are the member names.
    /// </summary>
    public const string Seeding_SeedEntities = nameof(Seeding_SeedEntities);
    
    public const string Seeding_SeedAzureEntities = nameof(Seeding_SeedAzureEntities);
    
    public const string Seeding_SeedTranslations = nameof(Seeding_SeedTranslations);
    
    public const string Seeding_SeedTestData = nameof(Seeding_SeedTestData);

    /// <summary>
    /// Execution and re-execution timeouts are separate keys, and no default for either is declared
    /// in this class.
    /// </summary>
    public const string Technical_TimeOut_StoredProcedureExecution = nameof(Technical_TimeOut_StoredProcedureExecution);
    public const string Technical_TimeOut_StoredProcedureReexecution = nameof(Technical_TimeOut_StoredProcedureReexecution);
    
    public const string Technical_FullTextSearch = nameof(Technical_FullTextSearch);

    public const string Technical_ThresholdSearchResult = nameof(Technical_ThresholdSearchResult);

    public const string Technical_BulkSave_BatchSize = nameof(Technical_BulkSave_BatchSize);

    public const string Technical_ThresholdAsyncExport = nameof(Technical_ThresholdAsyncExport);

    public const string Technical_ExportExpirationDays = nameof(Technical_ExportExpirationDays);

    public const string Technical_RecycleBinHistoryDays = nameof(Technical_RecycleBinHistoryDays);
    
    /// <summary>
    /// Unlike Technical_ExecuteSeeding this key has no "App_" prefix: its value is
    /// "Technical_WorkflowTransitionValidationStartHour", the same form as its nameof neighbours.
    /// </summary>
    public const string WorkflowTransitionValidationStartHour = ApplicationSettingsCategoriesKeys.Technical + "_WorkflowTransitionValidationStartHour";
    
    public const string Technical_DataMarketplaceHistoryDayForStatistic = nameof(Technical_DataMarketplaceHistoryDayForStatistic);
    
    /// <summary>
    /// Same form, giving "Technical_AiSearchIndexerStartHour"; unlike the workflow start hour, no
    /// default is declared for it here.
    /// </summary>
    public const string AiSearchIndexerStartHour = ApplicationSettingsCategoriesKeys.Technical + "_AiSearchIndexerStartHour";

    /// <summary>
    /// Defaults named after the keys above: batch size 50000, search threshold 500, async export
    /// threshold 3000 (the underscore is only a digit separator), export expiry 7, recycle bin
    /// history 30, marketplace statistic history 100 and workflow start hour 0.
    /// </summary>
    public const int Default_BulkSave_BatchSize = 50000;
    public const int Default_ThresholdSearchResult = 500;
    public const int Default_ThresholdAsyncExport = 3_000;
    public const int Default_ExportExpirationDay = 7;
    public const int Default_RecycleBinHistoryDay = 30;
    public const int Default_DataMarketplaceHistoryDayForStatistic = 100;
    public const int Default_WorkflowTransitionValidationStartHour = 0;
    

    #endregion

    #region "Smtp"

    /// <summary>
    /// The SMTP keys are literals with the "App_" prefix; Port and Password map to
    /// "App_SmtpServer_ServerPort" and "App_SmtpServer_ServerPassword", so the value cannot be
    /// derived from the member name.
    /// </summary>
    public const string SmtpServer_ServerName = "App_SmtpServer_ServerName";
    public const string SmtpServer_Port = "App_SmtpServer_ServerPort";
    public const string SmtpServer_SecurityOption = "App_SmtpServer_SecurityOption";
    public const string SmtpServer_EnableAuthentication = "App_SmtpServer_EnableAuthentication";
    public const string SmtpServer_UserName = "App_SmtpServer_UserName";
    public const string SmtpServer_Password = "App_SmtpServer_ServerPassword";

    #endregion

    #region "WebPortal"

    public const string Portal_AbsoluteUrl = "App_Portal_AbsoluteUrl";

    #endregion

    #region "ExternalConnections"

    /// <summary>
    /// These keys share the "App_ExternalConnections_" prefix except AzureAd_Authentication, whose
    /// value "AzureAd_Authentication" has neither the "App_" nor the category prefix.
    /// </summary>
    public const string ExternalConnections_WindowsAuthentication = "App_ExternalConnections_WindowsAuthentication";
    public const string ExternalConnections_WindowsDomainNames = "App_ExternalConnections_WindowsDomainNames";
    public const string AzureAd_Authentication = "AzureAd_Authentication";
    public const string ExternalConnections_AzureAdAuthenticationNeedClaimGroup = "App_ExternalConnections_AzureAdAuthenticationNeedClaimGroup";
    public const string ExternalConnections_ADFSAuthentication = "App_ExternalConnections_ADFSAuthentication";
    public const string ExternalConnections_ADFSAuthenticationNeedClaimGroup = "App_ExternalConnections_ADFSAuthenticationNeedClaimGroup";
    public const string ExternalConnections_OpenIdAuthentication = "App_ExternalConnections_OpenIdAuthentication";
    public const string ExternalConnections_OpenIdAuthenticationNeedClaimGroup = "App_ExternalConnections_OpenIdAuthenticationNeedClaimGroup";

    #endregion

    #region "Browser Extension"

    /// <summary>
    /// Browser extension keys are literals prefixed with "App_BrowserExtension_", distinct from the
    /// BrowserExtensionUrlDetection category name.
    /// </summary>
    public const string BrowserExtension_AuthorizeUse = "App_BrowserExtension_AuthorizeUse";
    public const string BrowserExtension_EdgeStoreAccessUrl = "App_BrowserExtension_EdgeStoreAccessUrl";
    public const string BrowserExtension_GoogleStoreAccessUrl = "App_BrowserExtension_GoogleStoreAccessUrl";
    public const string BrowserExtension_UrlDetection = "App_BrowserExtension_UrlDetection";

    #endregion

    #region "Security"

    /// <summary>
    /// Security_ApplicationId has the value "App_Security_Application_Id", with an underscore
    /// inside "Application_Id" that the member name lacks.
    /// </summary>
    public const string Security_ForgotPasswordTokenLifeTime = "App_Security_ForgotPasswordTokenLifeTime";

    public const string Security_ApplicationId = "App_Security_Application_Id";

    #endregion

    #region "UICustomization"

    /// <summary>
    /// Every UICustomization value equals its member name: all use nameof except
    /// DisplayApplicationEnvironmentVersionNumber, a literal with the same text.
    /// </summary>
    public const string UICustomization_ThemeMainColor = nameof(UICustomization_ThemeMainColor);
    public const string UICustomization_ThemeSecondaryColor = nameof(UICustomization_ThemeSecondaryColor);
    public const string UICustomization_ThemeFontColor = nameof(UICustomization_ThemeFontColor);
    public const string UICustomization_ApplicationLogoPath = nameof(UICustomization_ApplicationLogoPath);
    public const string UICustomization_ApplicationEnvironmentLabel = nameof(UICustomization_ApplicationEnvironmentLabel);
    public const string UICustomization_DisplayApplicationEnvironmentLabel = nameof(UICustomization_DisplayApplicationEnvironmentLabel);
    public const string UICustomization_DisplayApplicationEnvironmentVersionNumber = "UICustomization_DisplayApplicationEnvironmentVersionNumber";
    public const string UICustomization_WelcomePicturePath = nameof(UICustomization_WelcomePicturePath);
    public const string UICustomization_MarketplacePicturePath = nameof(UICustomization_MarketplacePicturePath);

    #endregion

    #region "Notification"

    /// <summary>
    /// Notification_Periodicity_Day and Notification_Periodicity_Hour begin with the text of
    /// Notification_Periodicity, so a prefix comparison on that key would also match them.
    /// </summary>
    public const string Notification_Periodicity = nameof(Notification_Periodicity);
    public const string Notification_Periodicity_Day = nameof(Notification_Periodicity_Day);
    public const string Notification_Periodicity_Hour = nameof(Notification_Periodicity_Hour);
    public const string Notification_Action_ValidateMetadata = nameof(Notification_Action_ValidateMetadata);
    public const string Notification_Action_CreateMetadata = nameof(Notification_Action_CreateMetadata);
    public const string Notification_Action_UpdateMetadata = nameof(Notification_Action_UpdateMetadata);
    public const string Notification_Action_AddComments = nameof(Notification_Action_AddComments);
    public const string Notification_Action_EndConnectivity = nameof(Notification_Action_EndConnectivity);
    public const string Notification_Action_EndConnectivityWithWarning = nameof(Notification_Action_EndConnectivityWithWarning);
    public const string Notification_Action_EndConnectivityWithError = nameof(Notification_Action_EndConnectivityWithError);

    #endregion

    #region "Menu"

    /// <summary>
    /// The value "Separator_Labels" differs by an underscore from the category name
    /// "SeparatorLabels".
    /// </summary>
    public const string Separator_Labels = nameof(Separator_Labels);

    #endregion

    #region "Help"

    /// <summary>
    /// With Help being "Help" this becomes "App_Help_Display".
    /// </summary>
    public const string Help_Display = "App_" + ApplicationSettingsCategoriesKeys.Help + "_Display";

    #endregion

    #region "Storeds procedures"

    /// <summary>
    /// A literal equal to its name; its default of 30 sits next to it rather than with the
    /// Technical defaults.
    /// </summary>
    public const string Technical_StoredProcedure_ExpirationDays = "Technical_StoredProcedure_ExpirationDays";
    public const int Default_StoredProcedure_ExpirationDays = 30;

    #endregion
}
