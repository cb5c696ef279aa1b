/*
 * Collects controller action names as string fields so that callers can refer to an action through
 * a symbol instead of a repeated literal. The class has no methods and no other state. A first
 * group of compile-time constants is followed by a second group of static fields, and callers read
 * whichever field they need. Apart from GoBackAction, every value is spelled exactly like its
 * field name, so renaming a controller method means changing both the field and its string
 * together.
 */
namespace CalreVik.Contracts.Constants.RouteKeys;

/// <summary>
/// Controller action names used in routing. These must match the method names on the controllers
/// exactly.
/// </summary>
public static class ActionKeys
{
    #region Action

    /// <summary>
    /// Names in this block are compile-time constants, so they can be used in attributes and switch
    /// cases.
    /// </summary>
    public const string Index = "Index";
    /// <summary>
    /// Because these are const, the C# compiler copies each value into every assembly that reads
    /// it, so after changing a value here any project that uses it must be rebuilt or it keeps the
    /// old string.
    /// </summary>
    public const string Login = "Login";
    public const string MetadataList = "MetadataList";
    public const string SaveDomainsFilterPortal = "SaveDomainsFilterPortal";
    public const string GetPortalHierarchyForMetadataType = "GetPortalHierarchyForMetadataType";
    public const string GetTagsForPortalMenuContent = "GetTagsForPortalMenuContent";
    public const string RelatedMetadata = "RelatedMetadata";
    /// <summary>
    /// Several entries share long stems: PortalMetadataInstanceAction, its ForParent variant,
    /// MetadataInstanceCreate, MetadataInstanceCreateParent and MetadataInstanceCreateCard are five
    /// separate names, so pick the field by its full name and not by prefix or autocomplete.
    /// </summary>
    public const string PortalMetadataInstanceActionForParent = "PortalMetadataInstanceActionForParent";
    public const string MetadataInstanceCreateParent = "MetadataInstanceCreateParent";
    public const string PortalMetadataInstanceAction = "PortalMetadataInstanceAction";
    public const string MetadataInstanceCreateCard = "MetadataInstanceCreateCard";
    public const string AddMetadataToFavorites = "AddMetadataToFavorites";
    public const string RemoveMetadataFromFavorites = "RemoveMetadataFromFavorites";
    public const string PortalAssociationInstanceAction = "PortalAssociationInstanceAction";
    /// <summary>
    /// SaveDomainsFilterMarketplace differs from SaveDomainsFilterPortal only in its suffix, so
    /// each must keep pointing at its own method.
    /// </summary>
    public const string SaveDomainsFilterMarketplace = "SaveDomainsFilterMarketplace";
    public const string GetFilteredDataMarketplace = "GetFilteredDataMarketplace";
    public const string GetMetadataForFilter = "GetMetadataForFilter";
    public const string MetadataInstanceAction = "MetadataInstanceAction";
    public const string MetadataInstanceCreate = "MetadataInstanceCreate";
    public const string ShowTypeServer = "ShowTypeServer";
    public const string AssociationInstanceCreate = "AssociationInstanceCreate";
    public const string AssociationInstanceAction = "AssociationInstanceAction";
    public const string UserCommentsList = "UserCommentsList";
    public const string MetadataInstancesByWorkflow = "MetadataInstancesByWorkflow";
    public const string ReportDetail = "ReportDetail";
    public const string DomainsList = "DomainsList";
    public const string DomainGroupsList = "DomainGroupsList";
    public const string UsersList = "UsersList";
    public const string UserGroupsList = "UserGroupsList";
    public const string RolesList = "RolesList";
    /// <summary>
    /// MetadataTypesList is a constant, while the similar MetadataTypesOrderList further down is a
    /// mutable static field, so only this one can be used in an attribute.
    /// </summary>
    public const string MetadataTypesList = "MetadataTypesList";
    public const string MetadataAssociationsList = "MetadataAssociationsList";
    public const string ListOfValuesList = "ListOfValuesList";
    public const string ListOfValuesCreate = "ListOfValuesCreate";
    public const string ListOfValuesDetails = "ListOfValuesDetails";
    public const string ValueListChoicesOrder = "ValueListChoicesOrder";
    /// <summary>
    /// WorkFlowList capitalises the F, while WorkflowAction and WorkflowCreate on the next lines do
    /// not, so each string must keep the exact casing of its own controller method.
    /// </summary>
    public const string WorkFlowList = "WorkFlowList";
    public const string WorkflowAction = "WorkflowAction";
    public const string WorkflowCreate = "WorkflowCreate";
    public const string LanguageCreate = "LanguageCreate";
    public const string TagsList = "TagsList";
    public const string CreateOrUpdateSynonym = "CreateOrUpdateSynonym";
    public const string AddSynonymItem = "AddSynonymItem";
    /// <summary>
    /// GetAllSynonyms and DeleteSynonyms are distinct from GetAllSynonymsForGrid and
    /// DeleteSynonymsMaps further down, so a change to one of these pairs does not carry over to
    /// the other.
    /// </summary>
    public const string GetAllSynonyms = "GetAllSynonyms";
    public const string DeleteSynonyms = "DeleteSynonyms";
    public const string GetAllWeightableFields = "GetAllWeightableFields";
    public const string GetWeights = "GetWeights";
    /// <summary>
    /// UpdateFieldWeighting and UpdateFieldsWeighting on the next line differ only by the letter s,
    /// so the two names are easy to swap by mistake.
    /// </summary>
    public const string UpdateFieldWeighting = "UpdateFieldWeighting";
    public const string UpdateFieldsWeighting = "UpdateFieldsWeighting";
    public const string GetMetadataCategories = "GetMetadataCategories";
    public const string GetFieldCategories = "GetFieldCategories";
    public const string SetupSmtp = "SetupSmtp";
    public const string SetupAuthentication = "SetupAuthentication";
    public const string SetupBrowserExtension = "SetupBrowserExtension";
    public const string LogsList = "LogsList";
    public const string PreviewFile = "PreviewFile";
    public const string SecurityTree = "SecurityTree";
    public const string MetaModel = "MetaModel";
    public const string Import = "Import";
    public const string AssociationImport = "AssociationImport";
    public const string DataQualityImport = "DataQualityImport";
    public const string ReadFiles = "ReadFiles";
    public const string ScheduleImportAction = "ScheduleImportAction";
    public const string History = "History";
    public const string HistoryDetail = "HistoryDetail";
    public const string CreateScheduleImportByCategory = "CreateScheduleImportByCategory";
    public const string CreateScheduleImport = "CreateScheduleImport";
    public const string Schedule = "Schedule";
    public const string DiscoverExtendElements = "DiscoverExtendElements";
    /// <summary>
    /// DiscoverExtendFlowTableElements is a separate action from DiscoverExtendElements, not an
    /// overload of it.
    /// </summary>
    public const string DiscoverExtendFlowTableElements = "DiscoverExtendFlowTableElements";
    public const string GetListOfConnections = "GetListOfConnections";
    public const string ConnectivityConnectionAction = "ConnectivityConnectionAction";
    public const string ImpactAnalysis = "ImpactAnalysis";
    public const string GetAnalysisReport = "GetAnalysisReport";
    public const string GetAllImpactAnalysesForUser = "GetAllImpactAnalysesForUser";
    public const string GetAllUserFavorites = "GetAllUserFavorites";
    public const string GetAllSubMetadataForFavorite = "GetAllSubMetadataForFavorite";
    public const string DeleteFavorites = "DeleteFavorites";
    public const string CacheManagement = "CacheManagement";
    public const string SessionInfos = "SessionInfos";
    public const string RuntimeInfos = "RuntimeInfos";
    public const string BuildInfos = "BuildInfos";
    public const string WebsiteAdministration = "WebsiteAdministration";
    public const string AiSearchAdministration = "AiSearchAdministration";
    /// <summary>
    /// This name only adds a ForGrid suffix to GetAllSynonyms, so both strings must be changed on
    /// their own if either method is renamed.
    /// </summary>
    public const string GetAllSynonymsForGrid = "GetAllSynonymsForGrid";
    public const string DeleteSynonymsMaps = "DeleteSynonymsMaps";
    public const string RunIndexer = "RunIndexer";
    public const string VerifyModel = "VerifyModel";
    public const string CompositeKeyMaintenance = "CompositeKeyMaintenance";
    public const string MetadataSearchResults = "MetadataSearchResults";
    public const string MetadataSearchByContent = "MetadataSearchByContent";
    public const string SearchModeSave = "SearchModeSave";
    public const string GetFilteredSearchResult = "GetFilteredSearchResult";
    public const string LoadContentForTab = "LoadContentForTab";
    /// <summary>
    /// The value is "GoBack"; only the field name carries the "Action" suffix.
    /// </summary>
    public const string GoBackAction = "GoBack";

    /// <summary>
    /// These are mutable static fields, not constants, so they cannot appear in attributes or
    /// switch cases, and any code can reassign them at runtime.
    /// </summary>
    public static string DomainDetails = "DomainDetails";
    /// <summary>
    /// A static field is read at run time, so a new value reaches every reader without rebuilding
    /// them. The same holds for any assignment to it anywhere in the process, which changes the
    /// name for every later reader.
    /// </summary>
    public static string DomainCreate = "DomainCreate";
    public static string DomainAction = "DomainAction";
    public static string RightError = "RightError";
    public static string DomainGroupDetails = "DomainGroupDetails";
    public static string DomainGroupCreate = "DomainGroupCreate";
    public static string UserDetails = "UserDetails";
    public static string UserCreate = "UserCreate";
    /// <summary>
    /// Word order here differs from the neighbouring entries ("DetailUserGroup"), so the action
    /// name is spelled differently from its siblings.
    /// </summary>
    public static string DetailUserGroup = "DetailUserGroup";
    /// <summary>
    /// UserGroupsCreate uses the plural Groups, unlike DomainGroupCreate above and DetailUserGroup,
    /// so its spelling cannot be worked out from the neighbouring entries.
    /// </summary>
    public static string UserGroupsCreate = "UserGroupsCreate";
    public static string RoleDetails = "RoleDetails";
    public static string RoleCreate = "RoleCreate";
    public static string RoleAction = "RoleAction";
    public static string MetadataDetails = "MetadataDetails";
    /// <summary>
    /// MetadataTypesOrderList is a different name from the MetadataTypesList constant, and because
    /// this one is mutable it can diverge at run time while that one cannot.
    /// </summary>
    public static string MetadataTypesOrderList = "MetadataTypesOrderList";
    public static string MetadataCreate = "MetadataCreate";
    public static string MetadataAssociationDetails = "MetadataAssociationDetails";
    /// <summary>
    /// FieldCategoriesList is not the same action as the GetFieldCategories constant, even though
    /// both names mention field categories.
    /// </summary>
    public static string FieldCategoriesList = "FieldCategoriesList";
    public static string SetupSubscriber = "SetupSubscriber";
    public static string SetupPortal = "SetupPortal";
    public static string ScheduleAgentCreate = "ScheduleAgentCreate";
    /// <summary>
    /// ScheduleAgentDetails closes the static group. A new name belongs in the constant block if it
    /// must appear in an attribute or switch, and here only if it has to be assignable.
    /// </summary>
    public static string ScheduleAgentDetails = "ScheduleAgentDetails";

    #endregion
}
