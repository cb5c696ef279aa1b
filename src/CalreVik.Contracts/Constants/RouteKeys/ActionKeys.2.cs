/*
 * Action name strings, grouped in regions by area. Every value comes from nameof, so it is exactly
 * the field name, and renaming a field changes the string every caller receives. Most fields are
 * const, but several detail, create and setup actions are static fields. Both kinds yield the same
 * text. Const values are compiled into callers, while static ones are read at run time and can't
 * be used where a constant is required.
 */
using System;

namespace CalreVik.Contracts.Constants.RouteKeys
{
    public static class ActionKeys
    {
        #region Site map
        public const string Index = nameof(Index);
        public const string MetadataList = nameof(MetadataList);
        #endregion

        #region Metadata Instances
        /// <summary>
        /// Portal variants sit beside their plain counterparts, for example
        /// PortalMetadataInstanceAction and MetadataInstanceAction. Each is its own string, so the
        /// two are never equal.
        /// </summary>
        public const string RelatedMetadata = nameof(RelatedMetadata);
        public const string PortalMetadataInstanceActionForParent = nameof(PortalMetadataInstanceActionForParent);
        public const string MetadataInstanceCreateParent = nameof(MetadataInstanceCreateParent);
        public const string PortalMetadataInstanceAction = nameof(PortalMetadataInstanceAction);
        public const string MetadataInstanceCreateCard = nameof(MetadataInstanceCreateCard);
        public const string PortalAssociationInstanceAction = nameof(PortalAssociationInstanceAction);
        public const string MetadataInstanceAction = nameof(MetadataInstanceAction);
        public const string MetadataInstanceCreate = nameof(MetadataInstanceCreate);
        public const string ShowTypeServer = nameof(ShowTypeServer);
        public const string AssociationInstanceCreate = nameof(AssociationInstanceCreate);
        public const string AssociationInstanceAction = nameof(AssociationInstanceAction);
        public const string UserCommentsList = nameof(UserCommentsList);
        public const string MetadataInstancesByWorkflow = nameof(MetadataInstancesByWorkflow);
        #endregion

        #region Security
        /// <summary>
        /// Each security entity has a const list action and static detail and create actions. The
        /// statics can't appear in attribute arguments or switch case labels.
        /// </summary>
        public const string DomainsList = nameof(DomainsList);
        public static string DomainDetails = nameof(DomainDetails);
        public static string DomainCreate = nameof(DomainCreate);

        public const string DomainGroupsList = nameof(DomainGroupsList);
        public static string DomainGroupDetails = nameof(DomainGroupDetails);
        public static string DomainGroupCreate = nameof(DomainGroupCreate);

        public const string UsersList = nameof(UsersList);
        public static string UserDetails = nameof(UserDetails);
        public static string UserCreate = nameof(UserCreate);

        public const string UserGroupsList = nameof(UserGroupsList);
        /// <summary>
        /// These two break the XDetails and XCreate pattern of the other entities. Because nameof
        /// yields the field name, the values are exactly DetailUserGroup and UserGroupsCreate.
        /// </summary>
        public static string DetailUserGroup = nameof(DetailUserGroup);
        public static string UserGroupsCreate = nameof(UserGroupsCreate);

        public const string RolesList = nameof(RolesList);
        public static string RoleDetails = nameof(RoleDetails);
        public static string RoleCreate = nameof(RoleCreate);
        #endregion

        #region Metadata
        public const string MetadataTypesList = nameof(MetadataTypesList);
        public static string MetadataDetails = nameof(MetadataDetails);
        /// <summary>
        /// MetadataTypesOrderList is static, even though the other list actions are const.
        /// </summary>
        public static string MetadataTypesOrderList = nameof(MetadataTypesOrderList);
        public static string MetadataCreate = nameof(MetadataCreate);

        public const string MetadataAssociationsList = nameof(MetadataAssociationsList);
        public static string MetadataAssociationDetails = nameof(MetadataAssociationDetails);

        /// <summary>
        /// All four value list actions are const, unlike the detail and create actions in the
        /// security and metadata regions.
        /// </summary>
        public const string ListOfValuesList = nameof(ListOfValuesList);
        public const string ListOfValuesCreate = nameof(ListOfValuesCreate);
        public const string ListOfValuesDetails = nameof(ListOfValuesDetails);
        public const string ValueListChoicesOrder = nameof(ValueListChoicesOrder);
        #endregion

        #region Workflow
        /// <summary>
        /// WorkFlowList spells WorkFlow with a capital F, while WorkflowAction and WorkflowCreate
        /// don't, and the values keep that spelling.
        /// </summary>
        public const string WorkFlowList = nameof(WorkFlowList);
        public const string WorkflowAction = nameof(WorkflowAction);
        public const string WorkflowCreate = nameof(WorkflowCreate);
        #endregion

        #region Language
        public const string LanguageCreate = nameof(LanguageCreate);
        #endregion

        #region Tags
        public const string TagsList = nameof(TagsList);
        #endregion

        #region Setup
        public const string SetupSmtp = nameof(SetupSmtp);
        public const string SetupAuthentication = nameof(SetupAuthentication);
        public const string LogsList = nameof(LogsList);
        public const string SecurityTree = nameof(SecurityTree);
        public const string MetaModel = nameof(MetaModel);

        /// <summary>
        /// These two setup actions are static; the rest of the Setup region is const.
        /// </summary>
        public static string SetupSubscriber = nameof(SetupSubscriber);
        public static string SetupPortal = nameof(SetupPortal);
        #endregion       

        #region Import
        /// <summary>
        /// All import actions are const. ScheduleImportAction belongs to this region, while
        /// CreateScheduleImport sits under Schedule.
        /// </summary>
        public const string Import = nameof(Import);
        public const string AssociationImport = nameof(AssociationImport);
        public const string DataQualityImport = nameof(DataQualityImport);
        public const string ReadFiles = nameof(ReadFiles);
        public const string ScheduleImportAction = nameof(ScheduleImportAction);
        #endregion

        #region Schedule
        /// <summary>
        /// History, HistoryDetail and the two schedule import creation actions are const; the agent
        /// detail and create actions are static.
        /// </summary>
        public const string History = nameof(History);
        public const string HistoryDetail = nameof(HistoryDetail);
        public const string CreateScheduleImportByCategory = nameof(CreateScheduleImportByCategory);
        public const string CreateScheduleImport = nameof(CreateScheduleImport);

        public const string Schedule = nameof(Schedule);
        public static string ScheduleAgentCreate = nameof(ScheduleAgentCreate);
        public static string ScheduleAgentDetails = nameof(ScheduleAgentDetails);
        #endregion

        #region Impact Analysis
        public const string ImpactAnalysis = nameof(ImpactAnalysis);
        public const string GetAnalysisReport = nameof(GetAnalysisReport);
        #endregion

        #region Analysis
        /// <summary>
        /// Every action from here to the end of the class is const.
        /// </summary>
        public const string CacheManagement = nameof(CacheManagement);
        public const string SessionInfos = nameof(SessionInfos);
        public const string RuntimeInfos = nameof(RuntimeInfos);
        public const string BuildInfos = nameof(BuildInfos);
        public const string WebsiteAdministration = nameof(WebsiteAdministration);
        public const string VerifyModel = nameof(VerifyModel);
        public const string CompositeKeyMaintenance = nameof(CompositeKeyMaintenance);
        #endregion

        #region Search
        public const string MetadataSearchResults = nameof(MetadataSearchResults);
        #endregion
    }
}
