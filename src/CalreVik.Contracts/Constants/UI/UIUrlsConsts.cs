/*
 * Declares root-relative page paths in the form "/Area/Controller/Action" or "/Controller/Action",
 * plus three query parameter names. Segments match AreaKeys and ControllerKeys values, for example
 * "/Import/MetadataCsvImport/Import" uses ImportArea and MetadataCsvImport, but they are literals,
 * so renaming those constants does not update these paths.
 */
namespace CalreVik.Contracts.Constants.UI;

/// <summary>
/// Contains the URLs of the UI pages.
/// </summary>
public static class UIUrlsConsts
{
    public const string LoginPage = "/Account/LogIn";
    public const string LogoutPage = "/Account/LogOut";
    /// <summary>
    /// Both this and LoginPage target the Account controller; this one writes the action as "Login"
    /// rather than "LogIn" and adds the query string "?logout=true".
    /// </summary>
    public const string LogoutExternalAuthenticationPage = "/Account/Login?logout=true";
    public const string UserProfilePage = "/Common/ProfileUser/Profile";
    public const string RightErrorPage = "/Errors/RightError";
    public const string ErrorPage = "/Errors/Error";

    public const string LoggedUserStartupPage = "/Home/Index";

    public const string PortalMetadataInstancePage = "/Portal/PortalMetadata/PortalMetadataInstanceAction";
    public const string PortalRelatedMetadataInstancePage = "/Portal/PortalMetadata/RelatedMetadata";

    public const string StatisticsMetadataList = "/DashboardStatistics/MetadataList";

    /// <summary>
    /// These three are parameter names, not paths, written in camel case.
    /// </summary>
    public const string MetadataIdParameter = "metadataId";
    public const string BreadcrumbParameter = "breadcrumb";
    public const string InitialMetadataIdParameter = "initialMetadataId";

    public const string DataMarketplacePage = "/DataMarketplace/DataMarketplace";
    public const string DataMarketplaceSearch = "/DataMarketplaceSearch/MetadataSearchByContent";
    public const string DataMarketplaceFiltered = "/DataMarketplaceSearch/GetFilteredDataMarketplace";

    public const string DashboardPage = "/Dashboard/Dashboard";

    public const string AdvancedModuleMetadataInstancePage = "/AdvancedModule/Metadata/MetadataInstanceAction";
    public const string AdvancedModuleGridPage = "/AdvancedModule/MetadataGrid/ShowTypeServer";

    public const string ConnectionListPage =  "/Import/ConnectivityConnection/GetListOfConnections";
    public const string ScheduleByTechnologyPage = "/Import/ScheduleByTechnology/Schedule";
    public const string MetadataCsvImport =  "/Import/MetadataCsvImport/Import";
    public const string AssociationCsvImport = "/Import/AssociationCsvImport/AssociationImport";
    public const string DataQualityCsvImport = "/Import/DataQualityCsvImport/DataQualityImport";
    public const string TranslationsCsvImport = "/Import/MetadataTranslationsCsvImport/Import";
    /// <summary>
    /// CsvImportResult has only area and controller segments and no action.
    /// </summary>
    public const string CsvImportResult = "/Import/ResultsCsvImport";
    public const string CsvMetadataUpload = "/Import/MetadataCsvImport/UploadFiles";
    public const string CsvAssociationUpload = "/Import/AssociationCsvImport/UploadFiles";
    public const string CsvDataQualityUpload = "/Import/DataQualityCsvImport/UploadFiles";
    public const string CsvMetadataTranslationsUpload = "/Import/MetadataTranslationsCsvImport/UploadFiles";

    /// <summary>
    /// The trailing "/" means a value appended directly becomes the next path segment, for example
    /// "/ImpactAnalysis/AnalysisReport/GetAnalysisReport/42".
    /// </summary>
    public const string AnalysisReportResultPage = "/ImpactAnalysis/AnalysisReport/GetAnalysisReport/";

    /// <summary>
    /// The only path here under "/api"; it points at the API documentation page.
    /// </summary>
    public const string ApiSwaggerUrl = "/api/doc/index.html";

    public const string NavigationGoBackUrl = "/Navigation/GoBack";
}
