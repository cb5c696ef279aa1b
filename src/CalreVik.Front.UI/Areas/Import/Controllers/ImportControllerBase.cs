/*
 * Supplies import controllers with the scheduling, settings, connectivity, CSV import, file and
 * hosting services they use, each exposed as a protected property. Every property resolves its
 * service through the inherited GetService call the first time it is read and keeps the result in
 * a private backing field. Later reads on the same controller instance reuse that field, and a
 * service that no action touches is never resolved. No call order is required: a derived
 * controller simply reads whichever properties it needs.
 */
namespace CalreVik.Front.UI.Areas.Import.Controllers
{
    using CalreVik.BLL.Core.Services.Scheduler;
    using Framework.IoC;
    using Front.BLL.MVC;
    using Front.BLL.MVC.Controllers;
    using Framework.FileSystem;
    using CalreVik.BLL.Core.Services.Abstractions.Settings;
    using CalreVik.BLL.Services.Associations.Import;
    using CalreVik.BLL.Services.Connectivity.ApiClient;
    using CalreVik.BLL.Services.Meta.Import;
    using CalreVik.BLL.Services.Scheduling.Management.Schedules;
    using CalreVik.BLL.Services.Scheduling.Management.ScheduleSettings;
    using CalreVik.Front.BLL.ImportCsvModelService;
    using CalreVik.Front.BLL.ScheduleTriggerModelService;

    /// <summary>
    /// Adds no behaviour beyond the lazy accessors, so a subclass reads these protected properties
    /// instead of resolving the services itself.
    /// </summary>
    public class ImportControllerBase : CalreVikControllerBase
    {
        /// <summary>
        /// Each backing field starts as null and is written only by its matching property below;
        /// nothing else in the class assigns them.
        /// </summary>
        private IScheduleTechnologyService _scheduleTechnologyService;
        private IScheduleAgentService _scheduleAgentService;
        private IScheduleTechnologyMenuService _scheduleTechnologyMenuService;
        private IScheduleTriggerModelService _scheduleTriggerModelService;
        private IScheduleConnectorService _scheduleConnectorService;
        private IScheduleFrequencyService _scheduleFrequencyService;
        private IScheduleService _scheduleService;
        private IScheduleSettingService _scheduleSettingService;
        private ISchedulesManagementService _schedulesManagementService;
        private IScheduleSettingsManagementService _scheduleSettingsManagementService;
        private IScheduleTriggerService _scheduleTriggerService;
        private ISettingCategoryService _settingCategoryService;
        private IConnectivityApiClient _connectivityApiClient;
        private IImportCsvModelService _importCsvModelService;
        private IMetadataCsvImportService _metadataCsvImportService;
        private IAssociationCsvImportService _associationCsvImportService;
        private IScheduleExecutionService _scheduleExecutionService;
        private IFileManager _fileManager;
        private IWebsiteHostingHelper _hostingHelper;


        /// <summary>
        /// The ?? operator returns the cached field when it is not null; otherwise the assignment
        /// calls GetService, stores the result and yields it. For example, the first read of
        /// ScheduleService calls GetService&lt;IScheduleService&gt;() once, and a second read
        /// returns the same stored instance. If GetService returned null, the field would stay null
        /// and the next read would call GetService again.
        /// </summary>
        protected IScheduleService ScheduleService =>
            _scheduleService ?? (_scheduleService = GetService<IScheduleService>());

        protected IConnectivityApiClient ConnectivityApiClient =>
            _connectivityApiClient ?? (_connectivityApiClient = GetService<IConnectivityApiClient>());

        protected IScheduleSettingService ScheduleSettingService =>
            _scheduleSettingService ?? (_scheduleSettingService = GetService<IScheduleSettingService>());

        protected IScheduleTriggerService ScheduleTriggerService =>
            _scheduleTriggerService ?? (_scheduleTriggerService = GetService<IScheduleTriggerService>());

        protected ISchedulesManagementService SchedulesManagementService =>
            _schedulesManagementService ?? (_schedulesManagementService = GetService<ISchedulesManagementService>());

        /// <summary>
        /// The one-line accessors from here on follow the same cache-on-first-read pattern, each
        /// pairing one field with one interface type.
        /// </summary>
        protected IScheduleSettingsManagementService ScheduleSettingsManagementService => _scheduleSettingsManagementService ?? (_scheduleSettingsManagementService = GetService<IScheduleSettingsManagementService>());

        protected ISettingCategoryService SettingCategoryService => _settingCategoryService ?? (_settingCategoryService = GetService<ISettingCategoryService>());

        protected IScheduleTechnologyService ScheduleTechnologyService => _scheduleTechnologyService ?? (_scheduleTechnologyService = GetService<IScheduleTechnologyService>());

        protected IScheduleAgentService ScheduleAgentService => _scheduleAgentService ?? (_scheduleAgentService = GetService<IScheduleAgentService>());

        protected IScheduleTriggerModelService ScheduleTriggerModelService => _scheduleTriggerModelService ?? (_scheduleTriggerModelService = GetService<IScheduleTriggerModelService>());

        protected IScheduleTechnologyMenuService ScheduleTechnologyMenuService => _scheduleTechnologyMenuService ?? (_scheduleTechnologyMenuService = GetService<IScheduleTechnologyMenuService>());

        protected IScheduleConnectorService ScheduleConnectorService => _scheduleConnectorService ?? (_scheduleConnectorService = GetService<IScheduleConnectorService>());

        protected IScheduleFrequencyService ScheduleFrequencyService => _scheduleFrequencyService ?? (_scheduleFrequencyService = GetService<IScheduleFrequencyService>());

        /// <summary>
        /// The CSV import services are resolved only when an action reads them, so a request that
        /// only works with schedules never resolves them.
        /// </summary>
        protected IImportCsvModelService ImportCsvModelService => _importCsvModelService ?? (_importCsvModelService = GetService<IImportCsvModelService>());

        protected IMetadataCsvImportService MetadataCsvImportService => _metadataCsvImportService ?? (_metadataCsvImportService = GetService<IMetadataCsvImportService>());

        protected IAssociationCsvImportService AssociationCsvImportService => _associationCsvImportService ?? (_associationCsvImportService = GetService<IAssociationCsvImportService>());

        protected IScheduleExecutionService ScheduleExecutionService => _scheduleExecutionService ?? (_scheduleExecutionService = GetService<IScheduleExecutionService>());

        /// <summary>
        /// FileManager and HostingHelper come from the framework and front BLL namespaces rather
        /// than the scheduling ones, but they are cached the same way, per controller object.
        /// </summary>
        protected IFileManager FileManager => _fileManager ?? (_fileManager = GetService<IFileManager>());

        protected IWebsiteHostingHelper HostingHelper => _hostingHelper ?? (_hostingHelper = GetService<IWebsiteHostingHelper>());
    }
}
