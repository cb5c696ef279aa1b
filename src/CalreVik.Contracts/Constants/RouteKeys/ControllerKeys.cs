/*
 * Declares controller route names as string constants, almost all set through nameof so each value
 * equals its member name. The exceptions are Home, a literal with the same text, and
 * SynonymsCustomization, which takes its value from FieldsKeys.Synonyms and is therefore
 * "Synonyms" rather than its own name. Blank lines group the controllers by part of the
 * application, and many values reappear as the controller segment of the literal paths in
 * UIUrlsConsts, which do not follow renames here.
 */
using CalreVik.Contracts.Constants.Meta;

namespace CalreVik.Contracts.Constants.RouteKeys;

/// <summary>
/// This static class contains the keys for mvc controllers
/// Don't change or reorganize the values, unless you duplicate the portal and migrate configurable labels and configurations
/// </summary>
public static class ControllerKeys
{
    /// <summary>
    /// Dashboard has the same value as AreaKeys.Dashboard, and the path "/Dashboard/Dashboard" in
    /// UIUrlsConsts uses that text for both area and controller.
    /// </summary>
    public const string Dashboard = nameof(Dashboard);
    /// <summary>
    /// Home is a literal with the same text as its name, so it behaves like the nameof entries but
    /// would keep "Home" if the member were renamed.
    /// </summary>
    public const string Home = "Home";
    public const string Account = nameof(Account);
    public const string Errors = nameof(Errors);
    public const string Health = nameof(Health);

    /// <summary>
    /// The search controllers are six separate keys; DataMarketplaceSearch also appears as the
    /// first segment of the marketplace search paths in UIUrlsConsts.
    /// </summary>
    public const string FullTextSearch = nameof(FullTextSearch);
    public const string Search = nameof(Search);
    public const string AdvancedSearch = nameof(AdvancedSearch);
    public const string SimpleSearch = nameof(SimpleSearch);
    public const string SearchAction = nameof(SearchAction);
    public const string DataMarketplaceSearch = nameof(DataMarketplaceSearch);

    public const string ImpactAnalysis = nameof(ImpactAnalysis);
    /// <summary>
    /// AnalysisReport matches the controller segment of
    /// "/ImpactAnalysis/AnalysisReport/GetAnalysisReport/" in UIUrlsConsts.
    /// </summary>
    public const string AnalysisReport = nameof(AnalysisReport);
    public const string ImpactAnalysisMetadata = nameof(ImpactAnalysisMetadata);

    /// <summary>
    /// PortalMetadata matches the controller segment of the portal paths in UIUrlsConsts
    /// ("/Portal/PortalMetadata/..."), so renaming it would leave those paths out of step.
    /// </summary>
    public const string PortalMetadata = nameof(PortalMetadata);
    public const string PortalAssociation = nameof(PortalAssociation);
    public const string Metadata = nameof(Metadata);
    public const string Association = nameof(Association);
    /// <summary>
    /// MetadataGrid matches "/AdvancedModule/MetadataGrid/ShowTypeServer" and Metadata matches
    /// "/AdvancedModule/Metadata/MetadataInstanceAction" in UIUrlsConsts.
    /// </summary>
    public const string MetadataGrid = nameof(MetadataGrid);
    public const string UserComments = nameof(UserComments);
    public const string WorkflowsFilter = nameof(WorkflowsFilter);
    public const string DataQualityManagement = nameof(DataQualityManagement);

    public const string ImpactAnalysisManagement = nameof(ImpactAnalysisManagement);
    public const string TasksManagement = nameof(TasksManagement);
    public const string RecycleBin = nameof(RecycleBin);
    public const string Visualization = nameof(Visualization);
    
    /// <summary>
    /// ConnectivityConnection and the CsvImport keys below match the controller segments of the
    /// "/Import/..." paths in UIUrlsConsts, for example MetadataCsvImport in
    /// "/Import/MetadataCsvImport/Import".
    /// </summary>
    public const string ConnectivityConnection = nameof(ConnectivityConnection);
    
    public const string MetadataCsvImport = nameof(MetadataCsvImport);
    public const string AssociationCsvImport = nameof(AssociationCsvImport);
    public const string DataQualityCsvImport = nameof(DataQualityCsvImport);
    public const string MetadataTranslationsCsvImport = nameof(MetadataTranslationsCsvImport);
    public const string ResultsCsvImport = nameof(ResultsCsvImport);
    
    /// <summary>
    /// ScheduleByTechnology matches the controller segment of
    /// "/Import/ScheduleByTechnology/Schedule" in UIUrlsConsts.
    /// </summary>
    public const string Schedule = nameof(Schedule);
    public const string ScheduleHistory = nameof(ScheduleHistory);
    public const string ScheduleHistoryDetail = nameof(ScheduleHistoryDetail);
    public const string ScheduleByTechnology = nameof(ScheduleByTechnology);
    public const string ScheduleFrequencies = nameof(ScheduleFrequencies);
    
    public const string Tag = nameof(Tag);
    public const string DashboardStatistics = nameof(DashboardStatistics);
    
    public const string Domains = nameof(Domains);
    public const string DomainGroups = nameof(DomainGroups);
    public const string Users = nameof(Users);
    public const string UserGroups = nameof(UserGroups);
    public const string Roles = nameof(Roles);

    public const string MetadataStructure = nameof(MetadataStructure);
    public const string MetadataTypesOrder = nameof(MetadataTypesOrder);
    public const string AssociationDefinitions = nameof(AssociationDefinitions);
    public const string FieldCategories = nameof(FieldCategories);
    public const string Workflows = nameof(Workflows);
    public const string Languages = nameof(Languages);
    
    public const string CustomInterface = nameof(CustomInterface);
    public const string ListOfValues = nameof(ListOfValues);
    public const string FieldWeighting = nameof(FieldWeighting);
    public const string ValueListChoicesOrder = nameof(ValueListChoicesOrder);
    public const string TagsCustomization = nameof(TagsCustomization);
    public const string PortalPersonalization = nameof(PortalPersonalization);
    /// <summary>
    /// Assigned from FieldsKeys.Synonyms, this resolves to "Synonyms", so the route text changes
    /// whenever that field key changes.
    /// </summary>
    public const string SynonymsCustomization = FieldsKeys.Synonyms;

    public const string Licenses = nameof(Licenses);
    public const string ApplicationSettings = nameof(ApplicationSettings);
    public const string ScheduleAgents = nameof(ScheduleAgents);
    public const string LogViewer = nameof(LogViewer);
    public const string SecurityOverview = nameof(SecurityOverview);
    
    public const string MetaModel = nameof(MetaModel);
    public const string Utilization = nameof(Utilization);
    public const string Administration = nameof(Administration);
    public const string Integrity = nameof(Integrity);

    public const string DataMaintenance = nameof(DataMaintenance);
    public const string AiSearchManagement = nameof(AiSearchManagement);
    public const string StoredProcedureManagement = nameof(StoredProcedureManagement);
    public const string UserImpactAnalysis = nameof(UserImpactAnalysis);
    public const string UserFavorites = nameof(UserFavorites);

    public const string UserTasks = nameof(UserTasks);
    public const string UserExport = nameof(UserExport);

    public const string UserApiToken = nameof(UserApiToken);
    /// <summary>
    /// ProfileUser matches the controller segment of "/Common/ProfileUser/Profile" in UIUrlsConsts.
    /// </summary>
    public const string ProfileUser = nameof(ProfileUser);

    public const string CommonMetadata = nameof(CommonMetadata);

    /// <summary>
    /// Navigation matches "/Navigation/GoBack" in UIUrlsConsts.
    /// </summary>
    public const string Export = nameof(Export);
    public const string Navigation = nameof(Navigation);
    public const string Favorite = nameof(Favorite);
    public const string Widget = nameof(Widget);
    /// <summary>
    /// DataMarketplace equals AreaKeys.DataMarketplace, which is why the marketplace page path is
    /// "/DataMarketplace/DataMarketplace".
    /// </summary>
    public const string DataMarketplace = nameof(DataMarketplace);
    public const string Menu = nameof(Menu);
}
