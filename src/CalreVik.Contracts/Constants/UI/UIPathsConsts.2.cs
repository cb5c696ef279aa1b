/*
 * Holds fixed folder and file locations, written with Windows backslash separators, plus
 * app-relative page addresses and query-parameter names used to build links. Every member is a
 * const. C# copies each value into every assembly that reads it, so a change reaches that assembly
 * only after it is rebuilt.
 */
namespace CalreVik.Contracts.Constants.UI
{
    /// <summary>
    /// Several picture folders come in pairs: a default under media and an override under
    /// media\\Custom. LogoPictureDefaultPath and LogoPicturesPath are one pair, and WelcomePicture
    /// and MetadataTypePictures follow the same split.
    /// </summary>
    public static class UIPathsConsts
    {
        public const string HomePicturesDefaultPath = "media\\connectionscreen";
        public const string UserPicturesDefaultPath = "media\\userpictures";
        public const string LogoPictureDefaultPath = "media\\applicationLogo";
        public const string LogoPicturesPath = "media\\Custom\\applicationLogo";
        public const string WelcomePicturesPath = "media\\Custom\\WelcomePicture";
        public const string WelcomePictureDefaultPath = "media\\WelcomePicture";
        /// <summary>
        /// Unlike the other entries, this one begins with a backslash. Path.Combine treats such a
        /// value as rooted and drops any base path given before it, so plain concatenation and
        /// Path.Combine give different results.
        /// </summary>
        public const string TempImport = "\\tempImport";

        //Less & Css Paths
        public const string LessDefaultPath = "less";
        /// <summary>
        /// These are bare folder names with no media prefix and no separator.
        /// </summary>
        public const string CssDefaultPath = "css";

        //Metadata/Assoc.TypesDefauls Pictures
        public const string MetadataTypeDefaultPicturesPath = "media\\MetadataTypePictures";
        public const string MetadataTypePicturesPath = "media\\Custom\\MetadataTypePictures";

        //Portal Metadata related
        public const string DataQualityPicturesPath = "media\\DataQualityPictures";

        public const string UploadedFilesPath = "media\\Files";

        //connectivity agent Logs Path
        public const string ConnectivityExecutionLogsPath = "connectivityAgentLogs";

        //schedule agent's file name
        public const string ScheduleAgentFileGenerationPath = @"jsonconfigfile\templateconfigfile.json";
        public const string ScheduleAgentMsiFilePath = @"msi\CalreVik.Connectivity.Installer.msi";
    }

    /// <summary>
    /// Page addresses are app-relative and start with a slash.
    /// </summary>
    public static class UIUrlsConsts
    {
        public const string LoginPage = "/Account/LogIn";
        public const string LogoutPage = "/Account/LogOut";
        public const string UserProfilePage = "/Account/Profile";
        public const string RightErrorPage = "/Errors/RightError";
        public const string ErrorPage = "/Errors/Error";
        public const string LoggedUserStartupPage = "/Home/Index";
        public const string PortalMetadataInstancePage = "/Portal/PortalMetadata/PortalMetadataInstanceAction";
        public const string PortalRelatedMetadataInstancePage = "/Portal/PortalMetadata/RelatedMetadata";
        public const string StatisticsMetadataList = "/DashboardStatistics/MetadataList";
        /// <summary>
        /// The four entries from here on are query-parameter names rather than page addresses, so
        /// they carry no leading slash.
        /// </summary>
        public const string MetadataIdParameter = "metadataId";
        public const string BreadcrumbParameter = "breadcrumb";
        public const string InitialMetadataIdParameter = "initialMetadataId";
        public const string initialMetadataBreadcrumbParameter = "initialMetadataBreadcrumb";
        public const string DashboardPage = "/Dashboard/Dashboard";
        public const string AdvancedModuleMetadataInstancePage = "/AdvancedModule/Metadata/MetadataInstanceAction";
        public const string AdvancedModuleGridPage = "/AdvancedModule/Metadata/ShowTypeServer";
        public const string ScheduleByTechnologyPage = "/Import/ScheduleByTechnology/Schedule";
        public const string MetadataCsvImport = "/Import/MetadataCsvImport/Import";
        public const string AssociationCsvImport = "/Import/AssociationCsvImport/AssociationImport";
        public const string DataQualityCsvImport = "/Import/DataQualityCsvImport/DataQualityImport";
        public const string TranslationsCsvImport = "/Import/MetadataTranslationsCsvImport/Import";
        public const string CsvImportResult = "/Import/ResultsCsvImport";
        public const string CsvMetadataUpload = "/Import/MetadataCsvImport/UploadFiles";
        public const string CsvAssociationUpload = "/Import/AssociationCsvImport/UploadFiles";
        public const string CsvDataQualityUpload = "/Import/DataQualityCsvImport/UploadFiles";
        public const string CsvMetadataTranslationsUpload = "/Import/MetadataTranslationsCsvImport/UploadFiles";
        /// <summary>
        /// This is the only address that ends with a slash, so text appended directly lands after a
        /// separator; appending 42 gives /ImpactAnalysis/AnalysisReport/GetAnalysisReport/42.
        /// </summary>
        public const string AnalysisReportResultPage = "/ImpactAnalysis/AnalysisReport/GetAnalysisReport/";
    }
}
