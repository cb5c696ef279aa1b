/*
 * Drives the creation and editing of import schedules for every connector category. The GET
 * actions build the schedule form from a technology, a category or an existing schedule. The
 * client then posts to GetParameterImport for the connection settings, and to DiscoverElements and
 * DiscoverExtendElements to ask the connectivity API, through the chosen agent, what can be
 * imported. Finally it posts to ScheduleImportAction, which saves one schedule for a CSV import or
 * one schedule per chosen discovered element otherwise, stores their settings, and runs new
 * schedules or refreshes edited ones. Discovered items travel as a tree of
 * DiscoverElementsActionViewModel nodes that the client posts back, and outcomes are reported
 * through the user notification manager.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Autofac;
using Kendo.Mvc.Extensions;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Core.Entities.Settings;
using CalreVik.BLL.Core.Entities.Settings.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Core.Services.Scheduler;
using CalreVik.BLL.Services.Associations.DefinitionSearch;
using CalreVik.BLL.Services.Associations.Import;
using CalreVik.BLL.Services.Connectivity.ApiClient;
using CalreVik.BLL.Services.Licence;
using CalreVik.BLL.Services.Meta.Import;
using CalreVik.BLL.Services.Meta.InstanceSearch;
using CalreVik.BLL.Services.Scheduling.Execution.Executor;
using CalreVik.BLL.Services.Scheduling.Management.ScheduleSettings;
using CalreVik.BLL.Services.Scheduling.Management.Schedules;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.Connectivity.Api.Dto;
using CalreVik.Connectivity.Common.Enums;
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Connectivity.Models.Cartography.Elements.Csv;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using CalreVik.Connectivity.Models.Cartography.Elements.ETL;
using CalreVik.Connectivity.Models.Cartography.Elements.Reporting;
using CalreVik.Contracts.Constants;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.FileSystem.FileImport.FlatFile;
using CalreVik.Framework.FileSystem.FileImport.Result;
using CalreVik.Framework.FileSystem.Types;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.Net;
using CalreVik.Framework.Net.GenericHttpClient;
using CalreVik.Front.BLL.ImportCsvModelService;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.MVC.Navigation;
using CalreVik.Front.BLL.MVC.RenderingHelper;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.BLL.Notification;
using CalreVik.Front.BLL.ScheduleTriggerModelService;
using CalreVik.Front.BLL.Session;
using CalreVik.Front.UI.Areas.Common.Models.Schedule;
using CalreVik.Front.UI.Areas.Common.Models.Settings;
using CalreVik.Front.UI.Areas.Import.Models.Import;
using CalreVik.Front.UI.Areas.Import.Models.Schedule;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Newtonsoft.Json;
using NLog;

using Language = CalreVik.BLL.Core.Entities.Globalization.Language;
using IMetadataTypeService = CalreVik.BLL.Core.Services.Abstractions.IMetadataTypeService;

namespace CalreVik.Front.UI.Areas.Import.Controllers
{
    /// <summary>
    /// Apart from the static logger, the only state is the injected services. The CSV import
    /// services are configured through properties just before each ReadFile call, so every input
    /// they use must be set on that same path.
    /// </summary>
    [Area("Import")]
    public class ScheduleController : CalreVikControllerBase
    {
        /// <summary>
        /// Shared by all instances; used for validation failures and discovery failures.
        /// </summary>
        private static readonly NLog.ILogger Logger = LogManager.GetCurrentClassLogger();
        private readonly IScheduleFrequencyService _scheduleFrequencyService;
        private readonly ISettingDefinitionService _settingDefinitionService;
        private readonly ISettingCategoryService _settingCategoryService;
        private readonly ISettingUsageService _settingUsageService;
        private readonly IScheduleSettingService _scheduleSettingService;
        private readonly IScheduleTechnologyService _scheduleTechnologyService;
        private readonly ISchedulesManagementService _schedulesManagementService;
        private readonly IScheduleSettingsManagementService _scheduleSettingsManagementService;
        private readonly IScheduleAgentService _scheduleAgentService;
        private readonly IConnectivityApiClient _connectivityApiClient;
        private readonly IScheduleService _scheduleService;
        private readonly IScheduleTriggerService _scheduleTriggerServices;
        private readonly IScheduleTechnologyMenuService _scheduleTechnologyMenuService;
        private readonly ILicenceManagementService _licenceManagementService;
        private readonly IScheduleTriggerModelService _scheduleTriggerModelService;
        private readonly IImportCsvModelService _importCsvModelService;
        private readonly IMetadataCsvImportService _metadataCsvImportService;
        private readonly IAssociationCsvImportService _associationCsvImportService;
        private readonly ILanguageService _languageService;
        private readonly IMetadataTypeService _metadataTypeService;
        private readonly IAssociationDefinitionService _associationDefinitionService;
        private readonly IAssociationDefinitionSearchService _associationDefinitionSearchService;
        private readonly IUITranslationProvider _translationProvider;
        private readonly ISchedulingExecutorService _schedulingExecutorService;
        private readonly IRoleService _roleService;
        private readonly IDomainService _domainService;
        private readonly IScheduleExecutionResultMessageService _scheduleExecutionResultMessageService;
        private readonly IMetadataInstanceSearchService _metadataInstanceSearchService;
        private readonly IFieldService _fieldService;
        public ScheduleController(IScheduleFrequencyService scheduleFrequencyService,
            ISettingDefinitionService settingDefinitionService, ISettingCategoryService settingCategoryService, ISettingUsageService settingUsageService,
            IScheduleSettingService scheduleSettingService, IScheduleTechnologyService scheduleTechnologyService, ISchedulesManagementService schedulesManagementService,
            IScheduleService scheduleService, IScheduleTriggerService scheduleTriggerServices, IScheduleTechnologyMenuService scheduleTechnologyMenuService,
            IScheduleSettingsManagementService scheduleSettingsManagementService, IScheduleAgentService scheduleAgentService, IConnectivityApiClient connectivityApiClient,
            ILicenceManagementService licenceManagementService, IScheduleTriggerModelService scheduleTriggerModelService, IImportCsvModelService importCsvModelService,
            IMetadataCsvImportService metadataCsvImportService, IAssociationCsvImportService associationCsvImportService, ILanguageService languageService
            , IMetadataTypeService metadataTypeService, IAssociationDefinitionService associationDefinitionService, IAssociationDefinitionSearchService associationDefinitionSearchService
            , IUITranslationProvider translationProvider, ISchedulingExecutorService schedulingExecutorService,
            IRoleService roleService, IDomainService domainService,
            IScheduleExecutionResultMessageService scheduleExecutionResultMessageService, IMetadataInstanceSearchService metadataInstanceSearchService, IFieldService fieldService)
        {
            this._scheduleFrequencyService = scheduleFrequencyService;
            this._settingDefinitionService = settingDefinitionService;
            this._settingCategoryService = settingCategoryService;
            this._settingUsageService = settingUsageService;
            this._scheduleSettingService = scheduleSettingService;
            this._scheduleTechnologyService = scheduleTechnologyService;
            this._schedulesManagementService = schedulesManagementService;
            this._scheduleSettingsManagementService = scheduleSettingsManagementService;
            this._licenceManagementService = licenceManagementService;
            this._scheduleTriggerModelService = scheduleTriggerModelService;
            this._importCsvModelService = importCsvModelService;
            _metadataCsvImportService = metadataCsvImportService;
            _associationCsvImportService = associationCsvImportService;
            _languageService = languageService;
            _metadataTypeService = metadataTypeService;
            _associationDefinitionService = associationDefinitionService;
            _associationDefinitionSearchService = associationDefinitionSearchService;
            _translationProvider = translationProvider;
            _schedulingExecutorService = schedulingExecutorService;
            _scheduleAgentService = scheduleAgentService;
            _connectivityApiClient = connectivityApiClient;
            _scheduleService = scheduleService;
            _scheduleTriggerServices = scheduleTriggerServices;
            _scheduleTechnologyMenuService = scheduleTechnologyMenuService;
            _roleService = roleService;
            _domainService = domainService;
            _scheduleExecutionResultMessageService = scheduleExecutionResultMessageService;
            _metadataInstanceSearchService = metadataInstanceSearchService;
            _fieldService = fieldService;
        }
        
        /// <summary>
        /// Opens the form for a new schedule of one known technology.
        /// </summary>
        [HttpGet]
        [RequireAuthentication]
        public IActionResult CreateScheduleImport(long id)
        {
            // Without any schedule agent nothing could execute the import, so an error page is
            // shown before any form is built.
            bool hasAgent = _scheduleAgentService.GetAll().Any();
            if (!hasAgent)
            {
                return View("~/Areas/Import/Views/Schedule/ErrorDefaultScheduleAgent.cshtml");
            }

            ScheduleImportActionViewModel importModel = new ScheduleImportActionViewModel(_scheduleTriggerModelService, _scheduleTechnologyService, _scheduleAgentService)
            {
                AreaLabel = "Import", ControllerLabel = "Schedule", ActionLabel = "CreateScheduleImport",
                DisplayingHelp = true, DisplayingUserProfileButton = true,
                ActiveActionTracking = true, ActionTrackingContext = "Import"
            };

            // The id must name an existing technology, because its menu is read from
            // technologySelect a few lines below.
            ScheduleTechnology technologySelect = _scheduleTechnologyService.GetById(id, true);
            if (technologySelect != null)
            {
                importModel.ScheduleTechnologySelected = technologySelect.Id;
                importModel.ScheduleTechnologyName = technologySelect.InternalName;
                importModel.ScheduleTechnologyCategory = technologySelect.CategoryInternalName;
            }

            ScheduleTechnologyMenu menu = this._scheduleTechnologyMenuService.GetByScheduleTechnology(technologySelect.Id.Value);
            importModel.Load();
            importModel.ActiveMenuPath = menu.Menu.InternalName;
            // The back link returns to this technology's schedule list.
            importModel.RollBack = this.Url.Action("Schedule", "ScheduleByTechnology", new { area = "Import", id = id });
            // When a technology is selected, GetScheduleTechnologies returns only that technology,
            // and only if it has a matching scheduler setting group. The choice list therefore
            // holds at most one entry here.
            List<ScheduleTechnologyViewModel> technologies = this.GetScheduleTechnologies(importModel.ScheduleTechnologyCategory, importModel.ScheduleTechnologySelected);
            importModel.ScheduleTechnologiesChoices = technologies;
            // The same list is also put in ViewData under "technologies" for the view.
            this.ViewData["technologies"] = technologies;
            return View("~/Areas/Import/Views/Schedule/ScheduleImportAction.cshtml", importModel);
        }

        /// <summary>
        /// Opens the form with no preselected technology and offers every licensed technology of
        /// the category.
        /// </summary>
        [HttpGet]
        [RequireAuthentication]
        public IActionResult CreateScheduleImportByCategory(string category)
        {
            bool hasAgent = _scheduleAgentService.GetAll().Any();
            if (!hasAgent)
            {
                return View("~/Areas/Import/Views/Schedule/ErrorDefaultScheduleAgent.cshtml");
            }
            
            IEnumerable<ScheduleTechnology> connectivitys = this._scheduleTechnologyService.GetByCategory(category);
            // This licence check covers the category as a whole. When it fails, the licence page
            // receives the level-two menu and this page's URL to return to.
            var connectivityAvalaibleForLicence = this._licenceManagementService.GetLicenceByTechnologyConnectivity(connectivitys);
            // An unknown category maps to an empty menu name; see ActiveMenuLv2.
            string activeMenu = ActiveMenuLv2(category);
            
            if (connectivityAvalaibleForLicence == false)
            {
                string redirect = this.Url.Action("CreateScheduleImportByCategory", "Schedule", new { category = category, area = "Import"});
                return RedirectToAction("MissingModuleLicence", "Licence", new { menu = activeMenu, redirect = redirect});
            }
            
            ScheduleImportActionViewModel importModel = new ScheduleImportActionViewModel(_scheduleTriggerModelService, _scheduleTechnologyService, _scheduleAgentService)
            {
                AreaLabel = "Import", ControllerLabel = "Schedule", ActionLabel = "CreateScheduleImportByCategory",
                DisplayingHelp = true, DisplayingUserProfileButton = true,
                ActiveActionTracking = true, ActionTrackingContext = "Import"
            };
            importModel.Load();
            importModel.ActiveMenuPath = activeMenu;
            // A null or empty category leaves the model's own default category in place.
            if (!string.IsNullOrEmpty(category))
            {
                importModel.ScheduleTechnologyCategory = category;
            }
            
            // The back link depends on the referrer, which is kept in session across reloads of
            // this page.
            importModel.RollBack = DefineRedirectUrlForCreateScheduleImportByCategory();
            // ScheduleTechnologySelected is not set on this path, so the list comes from the
            // category filtered by licence.
            List<ScheduleTechnologyViewModel> technologies = this.GetScheduleTechnologies(importModel.ScheduleTechnologyCategory, importModel.ScheduleTechnologySelected);
            importModel.ScheduleTechnologiesChoices = technologies;
            this.ViewData["technologies"] = technologies;
            return View("~/Areas/Import/Views/Schedule/ScheduleImportAction.cshtml", importModel);
        }

        /// <summary>
        /// Opens the form for an existing schedule; an unknown id leads back to home.
        /// </summary>
        [HttpGet]
        [RequireAuthentication]
        public IActionResult ScheduleImportAction(long id)
        {
            Schedule scheduleTask = this._scheduleService.GetById(id, true);
            if (scheduleTask != null)
            {
                // The trigger holds the timing that Load turns back into form values.
                ScheduleTrigger trigger = this._scheduleTriggerServices.GetById(scheduleTask.ScheduleTriggerId, false);
                ScheduleTechnologyMenu menu = this._scheduleTechnologyMenuService.GetByScheduleTechnology(scheduleTask.ScheduleTechnologyId);
                ScheduleImportActionViewModel scheduleImportActionModel = new ScheduleImportActionViewModel(_scheduleTriggerModelService, _scheduleTechnologyService, _scheduleAgentService)
                {
                    AreaLabel = "Import", ControllerLabel = "Schedule", ActionLabel = "ScheduleImportAction",
                    DisplayingHelp = true, DisplayingUserProfileButton = true,
                    ActiveActionTracking = true, ActionTrackingContext = "Import"
                };
                // The user's time zone is passed in; it is the same zone that ScheduleGenerator
                // later uses to convert the start time to UTC.
                scheduleImportActionModel.Load(trigger, scheduleTask, this.NavigationContextManager.UserTimeZone);
                scheduleImportActionModel.ActiveMenuPath = menu.Menu.InternalName;
                // ScheduleId travels back with the POST and becomes SchedulesEntry.Id in
                // ScheduleGenerator, so saving targets this schedule.
                scheduleImportActionModel.ScheduleId = scheduleTask.Id;
                scheduleImportActionModel.ScheduleTechnologySelected = scheduleTask.ScheduleTechnologyId;
                scheduleImportActionModel.ScheduleAgentSelected = scheduleTask.ScheduleAgentId;
                // The back link returns to the schedule list of this schedule's technology.
                scheduleImportActionModel.RollBack = this.Url.Action("Schedule", "ScheduleByTechnology", new { area = "Import", id = scheduleTask.ScheduleTechnology.Id });
                scheduleImportActionModel.ScheduleTechnologyName = scheduleTask.ScheduleTechnology.InternalName;
                scheduleImportActionModel.ScheduleTechnologyCategory = scheduleTask.ScheduleTechnology.CategoryInternalName;
                return View("~/Areas/Import/Views/Schedule/ScheduleImportAction.cshtml", scheduleImportActionModel);
            }

            return this.RedirectToAction("Index", "Home");
        }

        /// <summary>
        /// Saves the form. Invalid input, or a CSV technology without an uploaded temp file path,
        /// redisplays a fresh form for the same technology with an error notification. Otherwise
        /// the technology-specific fields are prepared, the CSV or non-CSV save path runs, and the
        /// user is redirected to the schedule list.
        /// </summary>
        [HttpPost]
        public IActionResult ScheduleImportAction(ScheduleImportActionViewModel scheduleImportActionModel)
        {
            // The notification manager is resolved per call from the service locator rather than
            // injected.
            IUserNotificationManager notificationManager = GetService<IUserNotificationManager>();
            // ScheduleTechnologySelected must be posted, because .Value throws when it is null.
            ScheduleTechnology scheduleTechnology = this._scheduleTechnologyService.GetById(scheduleImportActionModel.ScheduleTechnologySelected.Value, false);
            string nameEntityNotificationScheduleAddSuccess = string.Empty;
            string nameEntityNotificationScheduleUpdateSuccess = string.Empty;
            string nameEntityNotificationScheduleAddError = string.Empty;
            string nameEntityNotificationScheduleUpdateError = string.Empty;
            // A CSV schedule has nothing to import without its file, so a missing PathFileTemp is
            // handled like a validation error even when the model state is valid.
            if (!this.ModelState.IsValid || (scheduleTechnology.CategoryInternalName == "Csv" && scheduleImportActionModel.PathFileTemp == null))
            {
                string error = "";
                // All model-state errors are joined one per line for the log only; the user sees
                // the generic message.
                foreach (ModelStateEntry modelState in this.ViewData.ModelState.Values)
                {
                    foreach (ModelError modelError in modelState.Errors)
                    {
                        error += modelError.ErrorMessage + "\n";
                    }
                }

                Logger.Error(error);
                // New and existing schedules get different error messages. The entity-name part is
                // still empty at this point.
                if (scheduleImportActionModel.IsNew)
                {
                    notificationManager.RegisterNotification(new UserNotification("error", ScheduleManagementResultEnum.ScheduleCreationNotPerformed.GetDescription(), nameEntityNotificationScheduleUpdateError.TrimEnd(';', ' ')));
                }
                else
                {
                    notificationManager.RegisterNotification(new UserNotification("error", ScheduleManagementResultEnum.ScheduleNotModified.GetDescription(), nameEntityNotificationScheduleUpdateError.TrimEnd(';', ' ')));
                }

                ScheduleTechnologyMenu menu = this._scheduleTechnologyMenuService.GetByScheduleTechnology(scheduleImportActionModel.ScheduleTechnologySelected.Value);
                List<ScheduleTechnologyViewModel> technologies = this.GetScheduleTechnologies(scheduleImportActionModel.ScheduleTechnologyCategory, scheduleImportActionModel.ScheduleTechnologySelected);
                this.ViewData["technologies"] = technologies;
                long id = scheduleImportActionModel.ScheduleTechnologySelected.Value;
                // The posted model is replaced by a fresh one, so the user's entries are not
                // redisplayed. Only the technology list, the menu path and the back link are
                // restored.
                scheduleImportActionModel = new ScheduleImportActionViewModel(_scheduleTriggerModelService, _scheduleTechnologyService, _scheduleAgentService);
                scheduleImportActionModel.Load();
                scheduleImportActionModel.ScheduleTechnologiesChoices = technologies;
                scheduleImportActionModel.ActiveMenuPath = menu.Menu.InternalName;
                scheduleImportActionModel.RollBack = this.Url.Action("Schedule", "ScheduleByTechnology", new { area = "Import", id = id });
                return View("~/Areas/Import/Views/Schedule/ScheduleImportAction.cshtml", scheduleImportActionModel);
            }

            // The final redirect takes its id from this setting category, which is looked up with
            // the selected technology id.
            SettingCategory entity = this._settingCategoryService.GetById(scheduleImportActionModel.ScheduleTechnologySelected.Value, true);
            // Data-quality CSV imports do not pick an association definition on the form. The
            // first data-quality definition that has an element of the chosen metadata type is
            // used, or null if none has.
            if (scheduleTechnology.InternalName == "Csv_DataQuality_Automatic")
            {
                IEnumerable<AssociationDefinition> associationDefinitions = this._associationDefinitionSearchService.FindAssociationDefinitionsForDataQuality();
                AssociationDefinition? associationDefinition = associationDefinitions.FirstOrDefault(ad => ad.ElementDefinitions.Any(e => e.MetadataTypeId == scheduleImportActionModel.MetadataTypeId));
                scheduleImportActionModel.AssociationDefinitionId = associationDefinition?.Id;
            }

            // For translation imports, each column's field id has its language placeholders
            // replaced before saving; see FormatField.
            if (scheduleTechnology.InternalName == "Csv_MetadataTranslations_Automatic")
            {
                scheduleImportActionModel.Columns.ForEach(c => c.FieldId = FormatField(c.FieldId, scheduleImportActionModel.LanguageId.Value));
            }

            // Csv import
            if (scheduleTechnology.CategoryInternalName == "Csv")
            {
                // CSV imports save exactly one schedule per form; other categories save one
                // schedule per chosen discovered element.
                this.SaveScheduleForCategoryCsv(scheduleImportActionModel, scheduleTechnology, nameEntityNotificationScheduleAddSuccess, nameEntityNotificationScheduleUpdateSuccess, nameEntityNotificationScheduleAddError, nameEntityNotificationScheduleUpdateError);
            }
            else
            {
                this.SaveScheduleForCategoryOther(scheduleImportActionModel, scheduleTechnology, nameEntityNotificationScheduleAddSuccess, nameEntityNotificationScheduleUpdateSuccess, nameEntityNotificationScheduleAddError, nameEntityNotificationScheduleUpdateError);
            }

            if (!string.IsNullOrEmpty(nameEntityNotificationScheduleAddSuccess))
            {
                notificationManager.RegisterNotification(new UserNotification("success", ScheduleManagementResultEnum.ScheduleCreatedSuccessfully.GetDescription(), nameEntityNotificationScheduleAddSuccess.TrimEnd(';', ' ')));
            }

            if (!string.IsNullOrEmpty(nameEntityNotificationScheduleUpdateError))
            {
                notificationManager.RegisterNotification(new UserNotification("error", ScheduleManagementResultEnum.ScheduleNotModified.GetDescription(), nameEntityNotificationScheduleUpdateError.TrimEnd(';', ' ')));
            }

            if (!string.IsNullOrEmpty(nameEntityNotificationScheduleAddError))
            {
                notificationManager.RegisterNotification(new UserNotification("error", ScheduleManagementResultEnum.ScheduleCreationNotPerformed.GetDescription(), nameEntityNotificationScheduleAddError.TrimEnd(';', ' ')));
            }

            if (!string.IsNullOrEmpty(nameEntityNotificationScheduleUpdateSuccess))
            {
                notificationManager.RegisterNotification(new UserNotification("success", ScheduleManagementResultEnum.ScheduleModifiedSuccessfully.GetDescription(), nameEntityNotificationScheduleUpdateSuccess.TrimEnd(';', ' ')));
            }

            return this.RedirectToAction("Schedule", "ScheduleByTechnology", new { area = "Import", id = entity.Id.Value });
        }

        /// <summary>
        /// Chooses the target of the back link on the by-category form. A referrer from elsewhere
        /// is stored in session and used. When the page reloads itself (the referrer starts with
        /// this action's URL), the stored referrer is reused. With no referrer, or a self-reload
        /// with nothing stored, the dashboard is used.
        /// </summary>
        private string DefineRedirectUrlForCreateScheduleImportByCategory()
        {
            // The URL is built from the request's scheme and host plus a fixed path, and the match
            // below is a prefix match, so query strings on the reload do not matter.
            string urlOriginePage = $"{this.Request.Scheme}://{this.Request.Host.Value}/{"Import"}/{"Schedule"}/{"CreateScheduleImportByCategory"}";
            string referrer = this.Request.Headers["Referer"].ToString();
            if (!string.IsNullOrEmpty(referrer))
            {
                // Checking the prefix keeps a reload of this same page from overwriting the
                // original referrer in session.
                if (referrer.StartsWith(urlOriginePage))
                {
                    if (this.ContextAccessor.KeyExistsInSession(SessionKeys.RedirectCreateScheduleImportByCategoryUrl))
                    {
                        return this.ContextAccessor.GetElementInSession<string>(SessionKeys.RedirectCreateScheduleImportByCategoryUrl);
                    }
                }
                else
                {
                    this.ContextAccessor.SetElementInSession(SessionKeys.RedirectCreateScheduleImportByCategoryUrl, referrer);
                    return referrer;
                }
            }
            return this.Url.Action("Index", "Dashboard", new { area = "Dashboard" });
        }

        /// <summary>
        /// Replaces the placeholders in a column's field id: every "DefaultLanguage" becomes the
        /// default language id, then every "Translation" becomes the import language id. Example:
        /// with default 1 and import 3, "X_DefaultLanguage_Translation" becomes "X_1_3". A null
        /// field id stays null, so unmapped columns keep no field.
        /// </summary>
        private string FormatField(string field, long importLanguage)
        {
            if (field != null)
            {
                long defaultLanguage = this._languageService.GetDefaultLanguageId();
                string translationReference = field.Replace("DefaultLanguage", defaultLanguage.ToString());
                return translationReference.Replace("Translation", importLanguage.ToString());
            }

            return null;
        }

        /// <summary>
        /// Saves the single schedule of a CSV import and then writes its full CSV setting set. A
        /// new schedule runs at once through the executor; an edited one is refreshed.
        /// Notifications are registered from this method's own name lists.
        /// </summary>
        private void SaveScheduleForCategoryCsv(ScheduleImportActionViewModel scheduleImportActionModel, ScheduleTechnology scheduleTechnology,
            string nameEntityNotificationScheduleAddSuccess, string nameEntityNotificationScheduleUpdateSuccess,
            string nameEntityNotificationScheduleAddError, string nameEntityNotificationScheduleUpdateError)
        {
            IUserNotificationManager notificationManager = GetService<IUserNotificationManager>();
            // The alias of a CSV schedule is the uploaded file's temp path.
            ScheduleManagementResult scheduleMetaEntry = this.ScheduleGenerator(scheduleImportActionModel, scheduleImportActionModel.PathFileTemp);
            if (scheduleMetaEntry.ScheduleManagementResultEnum == ScheduleManagementResultEnum.ScheduleCreatedSuccessfully || scheduleMetaEntry.ScheduleManagementResultEnum == ScheduleManagementResultEnum.ScheduleModifiedSuccessfully)
            {
                // Settings are written only when the schedule itself was created or modified. For
                // an edit, SettingGeneratorForCsv first deletes the schedule's old settings.
                List<ScheduleSettingsEntry> scheduleSettingEntryCsv = this.SettingGeneratorForCsv(scheduleImportActionModel, scheduleTechnology, scheduleMetaEntry.Id.Value);
                foreach (ScheduleSettingsEntry settingEntry in scheduleSettingEntryCsv)
                {
                    this._scheduleSettingsManagementService.Save(settingEntry);
                }

                if (scheduleImportActionModel.IsNew)
                {
                    // A new schedule is run only after all of its settings are saved, so the run
                    // can read them.
                    this._schedulingExecutorService.Run(scheduleMetaEntry.Id.Value.SingleItemAsList(), NavigationContextManager.UserId, false, true);
                    nameEntityNotificationScheduleAddSuccess = nameEntityNotificationScheduleAddSuccess + scheduleMetaEntry.Alias + "; ";
                }
                else
                {
                    // An edited schedule is refreshed rather than run, after its settings have
                    // been replaced.
                    this._schedulingExecutorService.Refresh(scheduleMetaEntry.Id.Value.SingleItemAsList(), NavigationContextManager.UserId);
                    nameEntityNotificationScheduleUpdateSuccess = nameEntityNotificationScheduleUpdateSuccess + scheduleMetaEntry.Alias + "; ";
                }
            }
            else
            {
                if (!scheduleImportActionModel.IsNew)
                {
                    nameEntityNotificationScheduleAddError = nameEntityNotificationScheduleAddError + scheduleMetaEntry.Alias + "; ";
                }
                else
                {
                    nameEntityNotificationScheduleAddError = nameEntityNotificationScheduleAddError + scheduleMetaEntry.Alias + "; ";
                }
            }


            // Each non-empty list gives one notification, with the trailing "; " trimmed. Example:
            // "a; b; " is shown as "a; b".
            if (!string.IsNullOrEmpty(nameEntityNotificationScheduleAddSuccess))
            {
                notificationManager.RegisterNotification(new UserNotification("success", ScheduleManagementResultEnum.ScheduleCreatedSuccessfully.GetDescription(), nameEntityNotificationScheduleAddSuccess.TrimEnd(';', ' ')));
            }

            if (!string.IsNullOrEmpty(nameEntityNotificationScheduleUpdateSuccess))
            {
                notificationManager.RegisterNotification(new UserNotification("success", ScheduleManagementResultEnum.ScheduleModifiedSuccessfully.GetDescription(), nameEntityNotificationScheduleUpdateSuccess.TrimEnd(';', ' ')));
            }

            if (!string.IsNullOrEmpty(nameEntityNotificationScheduleUpdateError))
            {
                notificationManager.RegisterNotification(new UserNotification("error", ScheduleManagementResultEnum.ScheduleNotModified.GetDescription(), nameEntityNotificationScheduleUpdateError.TrimEnd(';', ' ')));
            }

            if (!string.IsNullOrEmpty(nameEntityNotificationScheduleAddError))
            {
                notificationManager.RegisterNotification(new UserNotification("error", ScheduleManagementResultEnum.ScheduleCreationNotPerformed.GetDescription(), nameEntityNotificationScheduleAddError.TrimEnd(';', ' ')));
            }
        }

        /// <summary>
        /// Turns the discovered-element tree into one schedule per element to import. The
        /// technology first decides which nodes are candidates: for new schedules, the selected
        /// nodes; for edits, the posted nodes as they are. Each candidate is then saved with its
        /// alias, its generic and technology-specific settings, and queued to be run or refreshed
        /// in one batch at the end.
        /// </summary>
        private void SaveScheduleForCategoryOther(ScheduleImportActionViewModel scheduleImportActionModel, ScheduleTechnology scheduleTechnology,
            string nameEntityNotificationScheduleAddSuccess, string nameEntityNotificationScheduleUpdateSuccess,
            string nameEntityNotificationScheduleAddError, string nameEntityNotificationScheduleUpdateError)
        {
            IUserNotificationManager notificationManager = GetService<IUserNotificationManager>();
            List<DiscoverElementsActionViewModel> elementsModels = new List<DiscoverElementsActionViewModel>();
            // Data-visualization technologies differ in whether the tree is walked in depth or
            // only its top level is used.
            if (scheduleTechnology.CategoryInternalName == "DataVisualization")
            {
                switch (scheduleTechnology.InternalName)
                {
                    case "PowerBi":
                    case "QlikSense":
                        // For the first pair of technologies only selected top-level nodes count;
                        // their children are not examined.
                        elementsModels.AddRange(scheduleImportActionModel.IsNew ? scheduleImportActionModel.DiscoverElements.Where(d => d.Selected) : scheduleImportActionModel.DiscoverElements);
                        break;
                    case "Tableau":
                        // When the datasource-import flag is on, the tree is ignored and one
                        // synthetic "Datasources" element becomes the only schedule. That setting
                        // must be posted, because BooleanValue is read from FirstOrDefault without
                        // a null check.
                        if (scheduleImportActionModel.Parameter.Settings.FirstOrDefault(s => s.SettingName == "IsDataSourceImport").BooleanValue == true)
                        {
                            elementsModels.Add(new DiscoverElementsActionViewModel()
                            {
                                InternalName = "Datasources", Id = "Datasources", Selected = true
                            });
                        }
                        else
                        {
                            // SelectRecursive walks the whole tree through ChildElement, so a
                            // selected node at any depth qualifies. In edit mode the posted
                            // top-level nodes are used as they are.
                            elementsModels.AddRange(scheduleImportActionModel.IsNew
                                ? scheduleImportActionModel.DiscoverElements.SelectRecursive(repository => repository.ChildElement).Where(r => r.Selected)
                                : scheduleImportActionModel.DiscoverElements);
                        }

                        break;
                    case "SAPBIIdt":
                        elementsModels.AddRange(scheduleImportActionModel.IsNew
                            ? scheduleImportActionModel.DiscoverElements.SelectRecursive(repository => repository.ChildElement).Where(r => r.Selected)
                            : scheduleImportActionModel.DiscoverElements);

                        // DataBasesSelected is JSON that maps a multiselect key to database ids.
                        // The key without "multiselect_" is compared with an element id whose dots
                        // are removed. Example: {"multiselect_abc":[12,15]} matches the element
                        // with id "a.b.c".
                        if (!string.IsNullOrEmpty(scheduleImportActionModel.DataBasesSelected))
                        {
                            Dictionary<string, List<string>> keyValuePairs = JsonConvert.DeserializeObject<Dictionary<string, List<string>>>(scheduleImportActionModel.DataBasesSelected);
                            foreach (KeyValuePair<string, List<string>> databaseKeyValues in keyValuePairs)
                            {
                                DiscoverElementsActionViewModel? discoverElement = elementsModels.FirstOrDefault(d => d.Id.Replace(".", "").Equals(databaseKeyValues.Key.Replace("multiselect_", "")));
                                if (discoverElement != null)
                                {
                                    // Only ids that still name an existing database instance are
                                    // kept, so stale ids drop out. The database list is rebuilt
                                    // for every matching key.
                                    List<DatabaseIntermediaire> existingDataBases = this.CreateListOfExistingDatabaseInCalreVik();
                                    List<string> selectedIds = new List<string>();
                                    foreach (string idDatabase in databaseKeyValues.Value)
                                    {
                                        var id = existingDataBases.FirstOrDefault(d => d.Id == idDatabase)?.Id;
                                        if (id != null)
                                        {
                                            selectedIds.Add(id);
                                        }
                                    }

                                    // These ids later become the DatabaseNameList setting, joined
                                    // with commas; see SettingGeneratorBaseNameNeeded.
                                    discoverElement.DataBaseList = selectedIds;
                                }
                            }
                        }

                        break;
                    default:
                        // Other data-visualization technologies walk the tree like the cases
                        // above.
                        elementsModels.AddRange(scheduleImportActionModel.IsNew
                            ? scheduleImportActionModel.DiscoverElements.SelectRecursive(repository => repository.ChildElement).Where(r => r.Selected)
                            : scheduleImportActionModel.DiscoverElements);
                        break;
                }
            }
            else if (scheduleTechnology.CategoryInternalName == "Etl")
            {
                switch (scheduleTechnology.InternalName)
                {
                    // The first ETL case has no tree to choose from. The first posted element is
                    // reused, its Id, InternalName and Value all take the Path setting, and it is
                    // marked selected. At least one element must be posted.
                    case "SSIS":
                        DiscoverElementsActionViewModel elementModel = scheduleImportActionModel.DiscoverElements.FirstOrDefault();
                        elementModel.Id = scheduleImportActionModel.Parameter.Settings.Where(s => s.SettingName == "Path").Select(s => s.StringValue).FirstOrDefault();
                        elementModel.InternalName = elementModel.Id;
                        elementModel.Value = elementModel.Id;
                        elementModel.Selected = true;
                        elementsModels.Add(elementModel);
                        break;
                    default:
                        // Other ETL technologies use only selected top-level nodes for new
                        // schedules.
                        elementsModels.AddRange(scheduleImportActionModel.IsNew ? scheduleImportActionModel.DiscoverElements.Where(d => d.Selected) : scheduleImportActionModel.DiscoverElements);
                        break;
                }
            }
            else
            {
                // All other categories, such as databases, use only selected top-level nodes for
                // new schedules.
                elementsModels.AddRange(scheduleImportActionModel.IsNew ? scheduleImportActionModel.DiscoverElements.Where(d => d.Selected) : scheduleImportActionModel.DiscoverElements);
            }

            // The ids are collected so that the executor is called once for all runs and once for
            // all refreshes, not once per schedule.
            List<long> scheduleIdsToRun = new List<long>();
            List<long> scheduleIdsToRefresh = new List<long>();
            foreach (DiscoverElementsActionViewModel cartographyElement in elementsModels)
            {
                // For the two technologies named in the condition, a selected node is always
                // scheduled. For everything else, a node is skipped when it is unselected or when
                // any direct child is selected, since that child gets its own schedule. Example: a
                // selected folder with one selected document is skipped in general but kept for
                // those two technologies.
                if (!((scheduleTechnology.InternalName == "Tableau") || (scheduleTechnology.InternalName == "SAPBIDocument")) || !cartographyElement.Selected)
                {
                    if (!cartographyElement.Selected)
                    {
                        continue;
                    }

                    if (cartographyElement.ChildElement.Any(c => c.Selected))
                    {
                        continue;
                    }
                }

                // The element's InternalName becomes the schedule alias.
                ScheduleManagementResult resultScheduleManagement = this.ScheduleGenerator(scheduleImportActionModel, cartographyElement.InternalName);

                if (resultScheduleManagement.ScheduleManagementResultEnum == ScheduleManagementResultEnum.ScheduleCreatedSuccessfully ||
                    resultScheduleManagement.ScheduleManagementResultEnum == ScheduleManagementResultEnum.ScheduleModifiedSuccessfully)
                {
                    // The created and modified notifications follow the save result, not IsNew.
                    if (resultScheduleManagement.ScheduleManagementResultEnum == ScheduleManagementResultEnum.ScheduleCreatedSuccessfully)
                    {
                        nameEntityNotificationScheduleAddSuccess = nameEntityNotificationScheduleAddSuccess + resultScheduleManagement.Alias + "; ";
                    }
                    else
                    {
                        nameEntityNotificationScheduleUpdateSuccess = nameEntityNotificationScheduleUpdateSuccess + resultScheduleManagement.Alias + "; ";
                    }

                    // Generic settings from the connection parameters come first, followed by the
                    // technology-specific ones such as database name, schema, path, uid or
                    // project.
                    List<ScheduleSettingsEntry> settingEntries = this.SettingGenerator(scheduleImportActionModel, resultScheduleManagement.Id.Value);

                    List<ScheduleSettingsEntry> specificOtherSetting = this.SpecificSettingsByTechnology(scheduleTechnology, cartographyElement, resultScheduleManagement);
                    if (specificOtherSetting.Any())
                    {
                        settingEntries.AddRange(specificOtherSetting);
                    }

                    // Each entry is saved on its own. Entries carry an Id when a setting for that
                    // schedule and definition already exists (see GetNewSettingEntry and
                    // SettingGenerator).
                    foreach (ScheduleSettingsEntry settingEntry in settingEntries)
                    {
                        this._scheduleSettingsManagementService.Save(settingEntry);
                    }

                    // The run or refresh is deferred until every schedule and its settings have
                    // been saved.
                    if (scheduleImportActionModel.IsNew)
                    {
                        scheduleIdsToRun.Add(resultScheduleManagement.Id.Value);
                    }
                    else
                    {
                        scheduleIdsToRefresh.Add(resultScheduleManagement.Id.Value);
                    }
                }
                else
                {
                    if (!scheduleImportActionModel.IsNew)
                    {
                        nameEntityNotificationScheduleAddError = nameEntityNotificationScheduleAddError + resultScheduleManagement.Alias + "; ";
                    }
                    else
                    {
                        nameEntityNotificationScheduleAddError = nameEntityNotificationScheduleAddError + resultScheduleManagement.Alias + "; ";
                    }
                }
            }

            if (scheduleIdsToRun.Any())
            {
                // Ids are added to this list only when IsNew is true, so the last flag passed here
                // is always true.
                this._schedulingExecutorService.Run(scheduleIdsToRun, NavigationContextManager.UserId, false, scheduleImportActionModel.IsNew);
            }

            if (scheduleIdsToRefresh.Any())
            {
                // Edited schedules are refreshed together after their settings have been saved.
                this._schedulingExecutorService.Refresh(scheduleIdsToRefresh, NavigationContextManager.UserId);
            }

            // The notifications work as in the CSV path: one message per non-empty list, with the
            // trailing "; " trimmed.
            if (!string.IsNullOrEmpty(nameEntityNotificationScheduleAddSuccess))
            {
                notificationManager.RegisterNotification(new UserNotification("success", ScheduleManagementResultEnum.ScheduleCreatedSuccessfully.GetDescription(),
                    nameEntityNotificationScheduleAddSuccess.TrimEnd(';', ' ')));
            }

            if (!string.IsNullOrEmpty(nameEntityNotificationScheduleAddError))
            {
                notificationManager.RegisterNotification(new UserNotification("error", ScheduleManagementResultEnum.ScheduleCreationNotPerformed.GetDescription(), nameEntityNotificationScheduleAddError.TrimEnd(';', ' ')));
            }

            if (!string.IsNullOrEmpty(nameEntityNotificationScheduleUpdateError))
            {
                notificationManager.RegisterNotification(new UserNotification("error", ScheduleManagementResultEnum.ScheduleNotModified.GetDescription(), nameEntityNotificationScheduleUpdateError.TrimEnd(';', ' ')));
            }

            if (!string.IsNullOrEmpty(nameEntityNotificationScheduleUpdateSuccess))
            {
                notificationManager.RegisterNotification(new UserNotification("success", ScheduleManagementResultEnum.ScheduleModifiedSuccessfully.GetDescription(), nameEntityNotificationScheduleUpdateSuccess.TrimEnd(';', ' ')));
            }
        }


        /// <summary>
        /// Chooses the per-element settings that tell a schedule what to import, by category and
        /// technology. Databases get a database name, path or schema; ETL gets dynamic parameters
        /// plus a project id or project; data visualization gets an id-like key plus an optional
        /// database list. Any other category gives an empty list.
        /// </summary>
        private List<ScheduleSettingsEntry> SpecificSettingsByTechnology(ScheduleTechnology scheduleTechnology, DiscoverElementsActionViewModel cartographyElement, ScheduleManagementResult resultScheduleManagement)
        {
            List<ScheduleSettingsEntry> specificSettings = new();

            // BDD
            if (scheduleTechnology.CategoryInternalName == "Bdd")
            {
                // Four database technologies are keyed by database name, one by path, and every
                // other database technology by schema.
                if (scheduleTechnology.InternalName == "Snowflake" || scheduleTechnology.InternalName == "SqlServer" || scheduleTechnology.InternalName == "DedicatedSqlPool" || scheduleTechnology.InternalName == "BigQuery")
                {
                    specificSettings.Add(this.SettingGeneratorBaseName(cartographyElement, resultScheduleManagement.Id.Value));
                }
                else if (scheduleTechnology.InternalName == "DataLakeGen2")
                {
                    specificSettings.Add(this.SettingGeneratorPath(cartographyElement, resultScheduleManagement.Id.Value));
                }
                else
                {
                    specificSettings.Add(this.SettingGeneratorSchema(cartographyElement, resultScheduleManagement.Id.Value));
                }
            }
            // ETL
            else if (scheduleTechnology.CategoryInternalName == "Etl")
            {
                // Every ETL schedule stores its dynamic parameter list as JSON, even when the list
                // is empty.
                specificSettings.Add(this.SettingGeneratorDynamicParameter(cartographyElement.ParametersElements, resultScheduleManagement.Id.Value));
                // The first group stores the element Id as ProjectId and the second stores the
                // element Value as Project. Other ETL technologies get no project setting.
                if (scheduleTechnology.InternalName == "Genio" || scheduleTechnology.InternalName == "ODI" || scheduleTechnology.InternalName == "SAPDS")
                {
                    specificSettings.Add(this.SettingGeneratorProjectId(cartographyElement, resultScheduleManagement.Id.Value));
                }
                else if (scheduleTechnology.InternalName == "Talend" || scheduleTechnology.InternalName == "Stambia" || scheduleTechnology.InternalName == "SSIS")
                {
                    specificSettings.Add(this.SettingGeneratorProject(cartographyElement, resultScheduleManagement.Id.Value));
                }
            }
            // DataViz
            else if (scheduleTechnology.CategoryInternalName == "DataVisualization")
            {
                // SettingGeneratorUID picks the key name by technology; the stored value is always
                // the element Id.
                specificSettings.Add(this.SettingGeneratorUID(cartographyElement, resultScheduleManagement.Id.Value, scheduleTechnology));
                if (scheduleTechnology.InternalName == "SAPBIIdt")
                {
                    // The database list setting is added only when at least one still-existing
                    // database was kept during selection.
                    if (cartographyElement.DataBaseList != null && cartographyElement.DataBaseList.Any())
                    {
                        specificSettings.Add(this.SettingGeneratorBaseNameNeeded(cartographyElement, resultScheduleManagement.Id.Value));
                    }
                }
            }

            return specificSettings;
        }

        /// <summary>
        /// Builds the technology choice list. It starts from either the single selected technology
        /// or every licensed technology of the category. It then keeps only technologies whose job
        /// is Connectivity and that have a scheduler setting group with the same internal name.
        /// Each entry carries the label, the id as a string and the menu id.
        /// </summary>
        public List<ScheduleTechnologyViewModel> GetScheduleTechnologies(string category, long? idCategory)
        {
            List<ScheduleTechnologyViewModel> values = new List<ScheduleTechnologyViewModel>();
            IEnumerable<ScheduleTechnology> results = null;
            if (idCategory != null)
            {
                // A selected technology bypasses both the category and the licence filter.
                ScheduleTechnology scheduleTechno = this._scheduleTechnologyService.GetById(idCategory.Value, true);
                results = scheduleTechno.SingleItemAsEnumerable();
            }
            else
            {
                // Here the licence is checked per technology, unlike the category-wide check in
                // CreateScheduleImportByCategory.
                results = this._scheduleTechnologyService.GetByCategory(category).Where(s => this._licenceManagementService.IsConnectivityAvailable(s.InternalName));
            }

            // Scheduler settings are grouped by setting category. A technology matches a group
            // whose category internal name equals its own internal name.
            IEnumerable<IGrouping<SettingCategory, ISettingDefinition>> categoryDetails = this._settingDefinitionService.GetSettingForScheduler();
            IEnumerable<ScheduleTechnology> techs = results.Where(s => s.JobInternalName == "Connectivity");

            foreach (ScheduleTechnology scheduleTechnology in techs)
            {
                ScheduleTechnologyMenu menu = this._scheduleTechnologyMenuService.GetByScheduleTechnology(scheduleTechnology.Id.Value);
                IGrouping<SettingCategory, ISettingDefinition> setting = categoryDetails.FirstOrDefault(s => s.Key.InternalName == scheduleTechnology.InternalName);
                // Technologies with no matching setting group are left out, so they cannot be
                // chosen.
                if (setting != null)
                {
                    values.Add(new ScheduleTechnologyViewModel()
                    {
                        Text = scheduleTechnology.GetLabel(), Value = scheduleTechnology.Id.Value.ToString(), MenuId = menu.MenuId
                    });
                }
            }

            return values;
        }

        /// <summary>
        /// Returns the partial view for the connection step. CSV technologies get the CSV import
        /// partial, loaded from the stored schedule settings when editing and empty otherwise. All
        /// other technologies get one setting row per definition used when adding a schedule,
        /// filled with the schedule's stored value when one exists.
        /// </summary>
        [HttpPost]
        public IActionResult GetParameterImport(long connectivityId, long? scheduleId)
        {
            ScheduleTechnology connect = this._scheduleTechnologyService.GetById(connectivityId);
            // The setting category is found by the technology's internal name. The
            // ConnectivitySettings usage narrows the definitions to the connectivity ones.
            SettingCategory connectivity = this._settingCategoryService.GetByName(connect.InternalName);
            SettingUsage connectivityUsage = this._settingUsageService.GetByName("ConnectivitySettings");
            List<ISettingDefinition> settings = new List<ISettingDefinition>();
            if (connect.CategoryInternalName != "Csv")
            {
                List<ISettingDefinition> settingDefinitions = this._settingDefinitionService.GetSettingForAddSchedule(connectivity, connectivityUsage).ToList();
                settings.AddRange(settingDefinitions);
            }
            else
            {
                ScheduleImportActionViewModel viewModelCsv = new ScheduleImportActionViewModel();
                // The import type defaults to metadata, so an unrecognised CSV technology name
                // loads as a metadata import.
                CsvImportTypeEnum importType = CsvImportTypeEnum.Metadata;
                if (connect.InternalName == "Csv_Metadata_Automatic")
                {
                    importType = CsvImportTypeEnum.Metadata;
                }
                else if (connect.InternalName == "Csv_Association_Automatic")
                {
                    importType = CsvImportTypeEnum.Association;
                }
                else if (connect.InternalName == "Csv_DataQuality_Automatic")
                {
                    importType = CsvImportTypeEnum.DataQuality;
                }
                else if (connect.InternalName == "Csv_MetadataTranslations_Automatic")
                {
                    importType = CsvImportTypeEnum.MetadataTranslations;
                }

                if (scheduleId.HasValue)
                {
                    viewModelCsv.ScheduleId = scheduleId;

                    // Editing reloads the CSV form from the schedule's stored settings for the
                    // chosen import type.
                    this._importCsvModelService.LoadModelWithScheduleSetting(viewModelCsv, scheduleId, importType);
                }
                else
                {
                    // Every CSV kind except translations is loaded with the association flag set
                    // to true.
                    bool iscsvAssociation = connect.InternalName != "Csv_MetadataTranslations_Automatic";
                    this._importCsvModelService.LoadModel(viewModelCsv, importType, iscsvAssociation, true);
                }

                return this.PartialView("~/Areas/Import/Views/Schedule/CsvImport/_ScheduleCsvImport.cshtml", viewModelCsv);
            }

            ScheduleImportActionViewModel model = new ScheduleImportActionViewModel();
            List<ScheduleSetting> settingScheduleChoice = new List<ScheduleSetting>();
            if (scheduleId.HasValue)
            {
                // Stored settings are matched to definitions by SettingDefinitionId; a definition
                // with no stored value is loaded with a null choice.
                IEnumerable<ScheduleSetting> settingFromSchedule = this._scheduleSettingService.GetBySchedule(scheduleId.Value);
                settingScheduleChoice.AddRange(settingFromSchedule);
            }

            foreach (ISettingDefinition setting in settings)
            {
                SettingItemModel itemModels = new SettingItemModel();
                ScheduleSetting? choice = settingScheduleChoice.FirstOrDefault(s => s.SettingDefinitionId == setting.Id);
                itemModels.Load(choice, setting);
                model.Parameter.Settings.Add(itemModels);
            }

            return this.PartialView("~/Areas/Import/Views/Schedule/_ParameterImport.cshtml", model);
        }

        /// <summary>
        /// Asks the connectivity API, through the selected agent, what the connection can import,
        /// and renders the next step. The JSON result has IsComplete true with HTML when something
        /// was rendered. It has IsComplete false with an error partial on an API failure, an empty
        /// result with a message, or an exception, and IsComplete false with no HTML when nothing
        /// was rendered. The datasource-import case instead saves at once and asks the client to
        /// redirect.
        /// </summary>
        [HttpPost]
        public async Task<IActionResult> DiscoverElements(ScheduleImportActionViewModel scheduleImportActionModel)
        {
            Dictionary<string, string> @params = new Dictionary<string, string>();
            ScheduleTechnology technology = this._scheduleTechnologyService.GetById(scheduleImportActionModel.ScheduleTechnologySelected.Value);
            // CSV discovery needs only the temp file path.
            if (technology.CategoryInternalName == "Csv")
            {
                @params.Add("Path", scheduleImportActionModel.PathFileTemp);
            }
            else
            {
                // Other technologies send every posted setting under its setting key, with the
                // value converted by the definition's data type and then to a string; null values
                // stay null. Two settings with the same key make ToDictionary throw.
                @params = scheduleImportActionModel.Parameter.Settings.Select(s =>
                {
                    ISettingDefinition setting = this._settingDefinitionService.GetById(s.SettingDefinitionId);
                    return (setting.SettingKey, s.GetValue(setting.DataType));
                }).ToDictionary(d => d.Item1, d => d.Item2?.ToString());
            }

            // The same technology is fetched a second time, by the same id.
            ScheduleTechnology scheduleTechnology = this._scheduleTechnologyService.GetById(scheduleImportActionModel.ScheduleTechnologySelected.Value);
            if (scheduleTechnology.InternalName == "Tableau")
            {
                // With the datasource-import flag on there is nothing to browse. The schedule is
                // saved at once through the POST action and the client is told to go to the
                // schedule list. That action's returned view is discarded; only its saving and
                // notifications take effect.
                var isDataSource = scheduleImportActionModel.Parameter.Settings.FirstOrDefault(s => s.SettingName == "IsDataSourceImport")?.BooleanValue ?? false;

                if (isDataSource)
                {
                    this.ScheduleImportAction(scheduleImportActionModel);

                    // The redirect URL is built with a UriGenerator resolved from the static
                    // container.
                    var uriGenerator = DependencyLocator.Container.Resolve<UriGenerator>();
                    return this.Json(new DiscoverElementsResultViewModel()
                    {
                        RedirectToScheduleList = true,
                        UrlToRedirect = uriGenerator.GetUriByAction("Schedule", "ScheduleByTechnology", new
                        {
                            area = "Import",
                            id = scheduleTechnology.Id
                        }),
                        IsComplete = false
                    });
                }
            }

            try
            {
                string internalName;
                if (scheduleTechnology.CategoryInternalName == "Csv")
                {
                    // All four CSV kinds use the single Csv connector name from ConnectorTypeEnum
                    // when calling the API.
                    internalName = Enum.GetName(typeof(ConnectorTypeEnum), ConnectorTypeEnum.Csv)!;
                }
                else
                {
                    internalName = scheduleTechnology.InternalName;
                }

                // A missing agent is sent as 0.
                HttpClientDetailedResponse<DiscoverElementsResponse> discoverResponse =
                    await this._connectivityApiClient.DiscoverElements(scheduleImportActionModel.ScheduleAgentSelected ?? default(long), @params, internalName);

                if (discoverResponse.IsSuccess == true)
                {
                    // A successful response fills DiscoverElements, or the CSV columns, on the
                    // posted model.
                    this.GenerateModelAfterDiscover(discoverResponse.ResponseObject, scheduleImportActionModel, scheduleTechnology);
                    // Only when the tree is still empty is the first global connectivity message
                    // shown, its complement text formatted into the translated label of that
                    // message key. With no elements and no message, the flow goes on to the normal
                    // rendering below.
                    if (!scheduleImportActionModel.DiscoverElements.Any())
                    {
                        DiscoverElementsResponse? response = discoverResponse.ResponseObject;
                        GlobalConnectivityMessage? message = response?.GlobalConnectivityMessages.FirstOrDefault();

                        if (message != null)
                        {
                            var scheduleExecutionResult = _scheduleExecutionResultMessageService.GetByInternalName(message.ScheduleMessageKey);
                            DiscoverElementsErrorModel discoverElementsErrorModel = new()
                            {
                                ErrorTitle = string.Format(scheduleExecutionResult.GetLabel(), message.ComplementMessage)
                            };

                            string htmlString = await this.RenderViewAsync("_DiscoverElementsError", discoverElementsErrorModel);
                            return this.Json(new DiscoverElementsResultViewModel()
                            {
                                IsComplete = false,
                                Html = htmlString
                            });
                        }
                    }
                }
                else
                {
                    // An API failure is turned into a ConnectivityApiError built from the problem
                    // details, for the error partial.
                    ConnectivityApiError error = ConnectivityApiError.Build(discoverResponse.ProblemDetails);
                    DiscoverElementsErrorModel discoverElementsErrorModel = new();
                    discoverElementsErrorModel.Load(error);
                    string htmlString = await this.RenderViewAsync("_DiscoverElementsError", discoverElementsErrorModel);
                    return this.Json(new DiscoverElementsResultViewModel()
                    {
                        IsComplete = false,
                        Html = htmlString
                    });
                }
            }
            catch (Exception exception)
            {
                // Any exception here shows a generic connection error with translated texts. That
                // includes failed casts in model generation and CSV reading errors. The log
                // message itself is fixed text.
                Logger.Warn(exception, "Error while updating settings");
                var viewModel = new DiscoverElementsErrorModel()
                {
                    ErrorTitle = this._translationProvider.GetLabel("ConnectivityApi.Errors", "connectionError"),
                    ErrorDetail = this._translationProvider.GetLabel("ConnectivityApi.Errors", "requestFailure")
                };

                string htmlString = await this.RenderViewAsync("_DiscoverElementsError", viewModel);
                return this.Json(new DiscoverElementsResultViewModel()
                {
                    IsComplete = false,
                    Html = htmlString
                });
            }

            string html = string.Empty;

            if (scheduleTechnology.CategoryInternalName == "Csv")
            {
                // For CSV, a non-empty column list means the file was parsed. The form is then
                // locked with DisableAllElements and the mapping partial is rendered. Each of the
                // four CSV kinds renders the same partial, and any other CSV technology name
                // renders nothing and ends with IsComplete false.
                if (scheduleImportActionModel.Columns.Any())
                {
                    scheduleImportActionModel.DisableAllElements = true;
                    if (scheduleTechnology.InternalName == "Csv_DataQuality_Automatic" || scheduleTechnology.InternalName == "Csv_Metadata_Automatic" ||
                        scheduleTechnology.InternalName == "Csv_MetadataTranslations_Automatic")
                    {
                        html = await this.RenderViewAsync("CsvImport/_ScheduleCsvImport", scheduleImportActionModel);
                    }
                    else if (scheduleTechnology.InternalName == "Csv_Association_Automatic")
                    {
                        html = await this.RenderViewAsync("CsvImport/_ScheduleCsvImport", scheduleImportActionModel);
                    }
                }
                else
                {
                    // No columns means the file was missing, empty or unreadable, so the error
                    // partial is rendered instead and the form stays editable.
                    Logger.Warn("Error file is not found or is empty");

                    scheduleImportActionModel.DisableAllElements = false;
                    var viewModel = new DiscoverElementsErrorModel()
                    {
                        ErrorTitle = "error file is not found or is empty",
                        ErrorDetail = "error file is not found or is empty"
                    };
                    html = await this.RenderViewAsync("_DiscoverElementsError", viewModel);
                }
            }
            else
            {
                // Non-CSV technologies render the element tree; the view needs the category and
                // technology names set on the model.
                scheduleImportActionModel.ScheduleTechnologyCategory = scheduleTechnology.CategoryInternalName;
                scheduleImportActionModel.ScheduleTechnologyName = scheduleTechnology.InternalName;
                html = await this.RenderViewAsync("_DiscoverElements", scheduleImportActionModel);
            }

            // Empty HTML is the incomplete case.
            if (string.IsNullOrEmpty(html))
            {
                return this.Json(new DiscoverElementsResultViewModel()
                {
                    IsComplete = false
                });
            }
            else
            {
                return this.Json(new DiscoverElementsResultViewModel()
                {
                    IsComplete = true,
                    Html = html
                });
            }
        }

        /// <summary>
        /// Loads the children of one tree node on demand. The first node flagged Expanded is sent
        /// to the API as the parent id, and its children are added in place. The whole posted tree
        /// is returned as JSON. When no node is expanded or the call fails, the tree comes back
        /// unchanged.
        /// </summary>
        [HttpPost]
        public async Task<IActionResult> DiscoverExtendElements(ScheduleImportActionViewModel scheduleImportActionModel)
        {
            ScheduleTechnology scheduleTechnology = this._scheduleTechnologyService.GetById(scheduleImportActionModel.ScheduleTechnologySelected.Value);
            Dictionary<string, string> @params = scheduleImportActionModel.Parameter.Settings.Select(s =>
            {
                ISettingDefinition setting = this._settingDefinitionService.GetById(s.SettingDefinitionId);
                return (setting.SettingKey, s.GetValue(setting.DataType));
            }).ToDictionary(d => d.Item1, d => d.Item2?.ToString());
            // Concat puts top-level nodes before all descendants, so an expanded top-level node
            // wins over a deeper one.
            DiscoverElementsActionViewModel? repositoryExtend = scheduleImportActionModel.DiscoverElements
                .Concat(scheduleImportActionModel.DiscoverElements.SelectMany(GetAllChildren))
                .FirstOrDefault(e => e.Expanded);
            if (repositoryExtend == null)
            {
                return this.Json(scheduleImportActionModel.DiscoverElements);
            }

            // The connection values, keyed by setting definition id, are used to find existing
            // schedules with the same settings, agent, technology and active domain (0 when the
            // domain has no id). Discovered nodes whose identifiers appear in that list become
            // read-only.
            Dictionary<long, string> parametersModelExtended = scheduleImportActionModel.Parameter.Settings
                .ToDictionary(s => s.SettingDefinitionId, s => s.GetValue(this._settingDefinitionService.GetById(s.SettingDefinitionId).DataType)?.ToString());
            List<string> identifiers =
                this._scheduleSettingService.GetAlreadyExistingAliasWithTheSameScheduleSettings(parametersModelExtended, scheduleImportActionModel.ScheduleAgentSelected,
                    scheduleTechnology, this.NavigationContextManager.ActiveDomain.Id ?? 0).ToList();
            // ScheduleAgentSelected.Value requires an agent here, whereas DiscoverElements sends 0
            // when none is chosen.
            HttpClientDetailedResponse<DiscoverElementsResponse> discoverResponse = await this._connectivityApiClient.DiscoverExtendElements(
                scheduleImportActionModel.ScheduleAgentSelected.Value, @params, scheduleTechnology.InternalName, repositoryExtend.Id);

            if (discoverResponse.IsSuccess == true)
            {
                this.GenerateModelAfterExtendDiscover(discoverResponse.ResponseObject, identifiers, repositoryExtend, scheduleImportActionModel.ScheduleTechnologySelected.Value,
                    scheduleTechnology.InternalName);
            }
            else
            {
                return this.Json(scheduleImportActionModel.DiscoverElements);
            }

            return this.Json(scheduleImportActionModel.DiscoverElements);
        }

        /// <summary>
        /// Returns every descendant: all direct children first, then each child's descendants in
        /// turn. Example: A with children B (whose child is D) and C gives B, C, D.
        /// </summary>
        public IEnumerable<DiscoverElementsActionViewModel> GetAllChildren(DiscoverElementsActionViewModel item)
        {
            return item.ChildElement.Concat(item.ChildElement.SelectMany(GetAllChildren));
        }

        /// <summary>
        /// Adds the API's answer under the expanded node. Repository elements add their
        /// sub-repositories (built recursively), documents and semantic layers. Bare document and
        /// semantic-layer elements are added as read-only leaves.
        /// </summary>
        private void GenerateModelAfterExtendDiscover(DiscoverElementsResponse discoverResponse,
            List<string> identifiers, DiscoverElementsActionViewModel repositoryExtend, long scheduleTechnologyId, string scheduleTechnologyName)
        {
            // The database list is read once and passed to the recursive builder.
            List<DatabaseIntermediaire> dataBaseIntermediaire = this.CreateListOfExistingDatabaseInCalreVik();
            foreach (ICartographyElement cartographyElement in discoverResponse.Elements)
            {
                if (cartographyElement is RepositoryElement repositoryElement)
                {
                    foreach (RepositoryElement itemRepositoryElement in repositoryElement.Repositories)
                    {
                        this.GenerateDiscoverForDataVisualization(itemRepositoryElement, identifiers, repositoryExtend, scheduleTechnologyId, scheduleTechnologyName,
                            dataBaseIntermediaire);
                    }

                    foreach (DocumentElement itemDocumentElement in repositoryElement.Documents)
                    {
                        // A document whose uid is already a schedule identifier is shown
                        // read-only.
                        bool scheduleAlreadyExisting = identifiers.Contains(itemDocumentElement.Uid);

                        DiscoverElementsActionViewModel discoverElementChild = new DiscoverElementsActionViewModel
                        {
                            InternalName = itemDocumentElement.Name, Id = itemDocumentElement.Uid,
                            ReadOnly = scheduleAlreadyExisting, TypeElement = "Doc",
                            Checkable = false, HasChildren = false
                        };
                        // Any document or semantic layer under a repository element makes the
                        // expanded node checkable.
                        repositoryExtend.Checkable = true;
                        repositoryExtend.ChildElement.Add(discoverElementChild);
                    }

                    foreach (SemanticLayerElement itemSemanticLayerElement in repositoryElement.SemanticLayers)
                    {
                        bool scheduleAlreadyExisting = identifiers.Contains(itemSemanticLayerElement.Uid);

                        string semanticLayerType = string.Empty;
                        // Semantic-layer types are matched ignoring case; anything other than UNV
                        // or UNX gives an empty type.
                        if (itemSemanticLayerElement.SemanticLayerType.Equals("UNV", StringComparison.CurrentCultureIgnoreCase))
                        {
                            semanticLayerType = "Unv";
                        }
                        else if (itemSemanticLayerElement.SemanticLayerType.Equals("UNX", StringComparison.CurrentCultureIgnoreCase))
                        {
                            semanticLayerType = "Unx";
                        }

                        DiscoverElementsActionViewModel discoverElementChild = new DiscoverElementsActionViewModel
                        {
                            InternalName = itemSemanticLayerElement.Name, Id = itemSemanticLayerElement.Uid,
                            ReadOnly = scheduleAlreadyExisting, TypeElement = semanticLayerType, HasChildren = false
                        };

                        repositoryExtend.Checkable = true;
                        repositoryExtend.ChildElement.Add(discoverElementChild);
                    }
                }

                // Top-level documents and semantic layers are always read-only here, whatever the
                // existing identifiers are.
                if (cartographyElement is DocumentElement documentElement)
                {
                    DiscoverElementsActionViewModel discoverElementChild = new DiscoverElementsActionViewModel
                    {
                        InternalName = documentElement.Name, Id = documentElement.Uid, ReadOnly = true,
                        Checkable = false, TypeElement = "Doc"
                    };
                    repositoryExtend.ChildElement.Add(discoverElementChild);
                }

                if (cartographyElement is SemanticLayerBaseElement semanticLayerBaseElement)
                {
                    DiscoverElementsActionViewModel discoverElementChild = new DiscoverElementsActionViewModel
                    {
                        InternalName = semanticLayerBaseElement.Name, Id = semanticLayerBaseElement.Uid,
                        ReadOnly = true, TypeElement = "Sem"
                    };
                    repositoryExtend.ChildElement.Add(discoverElementChild);
                }
            }
        }

        /// <summary>
        /// Turns the first discovery answer into tree nodes on the posted model. Each technology
        /// casts the elements to the type it expects, so a different element type throws, and
        /// DiscoverElements catches that. Nodes become read-only when a schedule with the same
        /// connection settings already uses their identifier. An answer with no elements leaves the
        /// model unchanged.
        /// </summary>
        private void GenerateModelAfterDiscover(DiscoverElementsResponse discoverResponse, ScheduleImportActionViewModel scheduleImportActionModel, ScheduleTechnology scheduleTechnology)
        {
            if (discoverResponse.Elements.Any())
            {
                // Connection values are trimmed before they are compared with existing schedules'
                // settings.
                Dictionary<long, string> parametersModel = scheduleImportActionModel.Parameter.Settings.ToDictionary(s => s.SettingDefinitionId,
                    s => s.GetValue(this._settingDefinitionService.GetById(s.SettingDefinitionId).DataType)?.ToString().Trim());
                List<string> identifiers = this._scheduleSettingService.GetAlreadyExistingAliasWithTheSameScheduleSettings(parametersModel, scheduleImportActionModel.ScheduleAgentSelected,
                    scheduleTechnology, this.NavigationContextManager.ActiveDomain.Id ?? 0).ToList();
                // The two technologies tested first also belong to the database category (see
                // SpecificSettingsByTechnology), but they return container and schema elements.
                // They must be caught before the generic database-element cast below.
                if (scheduleTechnology.InternalName == "DataLakeGen2")
                {
                    foreach (ICartographyElement item in discoverResponse.Elements)
                    {
                        ContainerElement adlsContainerElement = (ContainerElement)item;
                        // Existence is checked on the name, while the node id is the uid.
                        bool scheduleAlreadyExisting = identifiers.Contains(adlsContainerElement.Name);
                        DiscoverElementsActionViewModel model = new DiscoverElementsActionViewModel
                        {
                            InternalName = adlsContainerElement.Name, Id = adlsContainerElement.Uid, ReadOnly = scheduleAlreadyExisting
                        };
                        // Merging by Id and InternalName keeps a repeated discovery from adding
                        // the same node twice.
                        AddToDiscoverElementIfNoExist(scheduleImportActionModel.DiscoverElements, model);
                    }
                }
                else if (scheduleTechnology.InternalName == "BigQuery")
                {
                    foreach (ICartographyElement item in discoverResponse.Elements)
                    {
                        SchemaElement schemaElement = (SchemaElement)item;
                        bool scheduleAlreadyExisting = identifiers.Contains(schemaElement.Name);
                        DiscoverElementsActionViewModel model = new DiscoverElementsActionViewModel
                        {
                            InternalName = schemaElement.Name, Id = schemaElement.Uid, ReadOnly = scheduleAlreadyExisting
                        };
                        AddToDiscoverElementIfNoExist(scheduleImportActionModel.DiscoverElements, model);
                    }
                }
                else if (scheduleTechnology.CategoryInternalName == "Bdd")
                {
                    foreach (ICartographyElement item in discoverResponse.Elements)
                    {
                        // Every element of a generic database technology must be a
                        // DatabaseElement.
                        DatabaseElement model = (DatabaseElement)item;
                        bool scheduleAlreadyExisting = identifiers.Contains(model.Name);
                        DiscoverElementsActionViewModel newElement = new DiscoverElementsActionViewModel
                        {
                            InternalName = model.Name, Id = model.Uid, ReadOnly = scheduleAlreadyExisting
                        };
                        AddToDiscoverElementIfNoExist(scheduleImportActionModel.DiscoverElements, newElement);
                    }
                }
                else if (scheduleTechnology.CategoryInternalName == "DataVisualization")
                {
                    // Data visualization builds a nested tree; see
                    // GenerateDiscoverForDataVisualization.
                    this.GenerateDiscoverForDataVisualization(discoverResponse, scheduleImportActionModel, identifiers, scheduleTechnology.Id.Value, scheduleTechnology.InternalName);
                }
                else if (scheduleTechnology.CategoryInternalName == "Etl")
                {
                    foreach (ICartographyElement item in discoverResponse.Elements)
                    {
                        ProjectElement projectElement;
                        // Each ETL technology composes the name, uid and existence key
                        // differently. The name becomes the node's InternalName and later the
                        // schedule alias.
                        switch (scheduleTechnology.InternalName)
                        {
                            case "Talend":
                                projectElement = (ProjectElement)item;
                                string folderName = projectElement.Folder;
                                string name = projectElement.Name;
                                string uid = projectElement.Uid;
                                // In this case the folder is both the node value and the existence
                                // key, while the name comes from the project.
                                bool isAlreadyExisting = identifiers.Contains(projectElement.Folder);
                                this.AddDiscoverElementToModel(scheduleImportActionModel, name, uid, isAlreadyExisting, folderName, projectElement);

                                break;
                            case "ODI":
                                projectElement = (ProjectElement)item;
                                // One node per treatment: the name is project\folder\treatment and
                                // the uid is projectUid|treatmentUid. Example: project P, folder
                                // F, treatment T with uids 1 and 9 give the name P\F\T and the uid
                                // 1|9.
                                foreach (TreatmentElement treatmentElement in projectElement.Treatments)
                                {
                                    folderName = treatmentElement.Name;
                                    name = $@"{projectElement.Name}\{projectElement.Folder}\{treatmentElement.Name}";
                                    uid = $"{projectElement.Uid}|{treatmentElement.Uid}";
                                    isAlreadyExisting = identifiers.Contains(name);
                                    this.AddDiscoverElementToModel(scheduleImportActionModel, name, uid, isAlreadyExisting, folderName, projectElement);
                                }

                                break;
                            case "Stambia":
                                projectElement = (ProjectElement)item;
                                // The Path setting must be posted. Its prefix is removed from the
                                // folder. Example: path C:\Jobs, folder C:\Jobs\Sales and project
                                // Load give Sales\Load.
                                string path = scheduleImportActionModel.Parameter.Settings.FirstOrDefault(s => s.SettingName == "Path").StringValue;
                                folderName = $"{projectElement.Folder.Replace($@"{path}\", "")}\\{projectElement.Name}";

                                name = folderName;
                                uid = projectElement.Uid;
                                isAlreadyExisting = identifiers.Contains(name);
                                this.AddDiscoverElementToModel(scheduleImportActionModel, name, uid, isAlreadyExisting, folderName, projectElement);
                                break;
                            case "SSIS":
                                projectElement = (ProjectElement)item;
                                folderName = projectElement.Name;
                                name = projectElement.Name;
                                uid = projectElement.Uid;
                                isAlreadyExisting = identifiers.Contains(name);
                                this.AddDiscoverElementToModel(scheduleImportActionModel, name, uid, isAlreadyExisting, folderName, projectElement);
                                break;
                            case "SAPDS":
                            case "Genio":
                                projectElement = (ProjectElement)item;
                                folderName = projectElement.Name;
                                name = projectElement.Name;
                                uid = projectElement.Uid;
                                // This pair checks existence by uid, where the other cases use the
                                // name.
                                isAlreadyExisting = identifiers.Contains(uid);
                                this.AddDiscoverElementToModel(scheduleImportActionModel, name, uid, isAlreadyExisting, folderName, projectElement);
                                break;
                            default:
                                projectElement = (ProjectElement)item;
                                folderName = projectElement.Name;
                                name = projectElement.Name;
                                uid = projectElement.Uid;
                                isAlreadyExisting = identifiers.Contains(name);
                                this.AddDiscoverElementToModel(scheduleImportActionModel, name, uid, isAlreadyExisting, folderName, projectElement);
                                break;
                        }
                    }
                }
                else if (scheduleTechnology.CategoryInternalName == "Csv")
                {
                    // CSV discovery reads the file into columns rather than building a tree.
                    this.GenerateDiscoverForCsv(discoverResponse, scheduleImportActionModel, scheduleTechnology);
                }
            }
        }

        /// <summary>
        /// Merges a node into a list. A node that matches on both Id and InternalName is not added
        /// again; its children are merged recursively instead, so repeating discovery on a posted
        /// tree adds only what is new. The existing node keeps its own flags, such as Selected and
        /// ReadOnly.
        /// </summary>
        private static void AddToDiscoverElementIfNoExist(List<DiscoverElementsActionViewModel> discoverElements,
            DiscoverElementsActionViewModel? discoverElement)
        {
            DiscoverElementsActionViewModel? existingElement =
                discoverElements.FirstOrDefault(d => d.Id == discoverElement.Id && d.InternalName == discoverElement.InternalName);
            if (existingElement == null)
            {
                discoverElements.Add(discoverElement);
            }
            else
            {
                CompareAndAdjustDiscoverElement(existingElement.ChildElement, discoverElement);
            }
        }

        /// <summary>
        /// Recursive step of the merge. Each incoming child is added when no sibling matches on
        /// both Id and InternalName; otherwise it is merged one level deeper.
        /// </summary>
        private static void CompareAndAdjustDiscoverElement(List<DiscoverElementsActionViewModel> discoverElementsToView,
            DiscoverElementsActionViewModel? discoverElementFromConnectivity)
        {
            foreach (DiscoverElementsActionViewModel child in discoverElementFromConnectivity.ChildElement)
            {
                DiscoverElementsActionViewModel? existingChild = discoverElementsToView.FirstOrDefault(d => d.Id == child.Id && d.InternalName == child.InternalName);
                if (existingChild == null)
                {
                    discoverElementsToView.Add(child);
                }
                else
                {
                    CompareAndAdjustDiscoverElement(existingChild.ChildElement, child);
                }
            }
        }

        /// <summary>
        /// Builds an ETL node whose Value is the given folder-style text. It copies each project
        /// parameter as a dynamic parameter that has only its key, then merges the node into the
        /// tree.
        /// </summary>
        private static void AddDiscoverElementToModel(ScheduleImportActionViewModel scheduleImportActionModel,
            string internalName, string uid, bool scheduleAlreadyExisting, string value, ProjectElement projectElement)
        {
            DiscoverElementsActionViewModel model = new DiscoverElementsActionViewModel
            {
                InternalName = internalName, Id = uid, ReadOnly = scheduleAlreadyExisting, Value = value
            };
            if (projectElement.Parameters.Any())
            {
                foreach (ParameterElement parameterElement in projectElement.Parameters)
                {
                    DynamicParameterElementViewModel dynamicParameter = new DynamicParameterElementViewModel()
                    {
                        Key = parameterElement.Name
                    };
                    model.ParametersElements.Add(dynamicParameter);
                }
            }

            AddToDiscoverElementIfNoExist(scheduleImportActionModel.DiscoverElements, model);
        }

        /// <summary>
        /// Builds the top level of the data-visualization tree: one repository node per element, so
        /// every element must be a RepositoryElement. Each node is filled with nested repositories,
        /// documents and semantic layers and then merged into the model. The existing-database list
        /// is also placed on the model for the database selector.
        /// </summary>
        private void GenerateDiscoverForDataVisualization(DiscoverElementsResponse discoverResponse,
            ScheduleImportActionViewModel scheduleImportActionModel, List<string> identifiers, long scheduleTechnologyId, string scheduleTechnologyName)
        {
            List<DatabaseIntermediaire> dataBaseIntermediaire = this.CreateListOfExistingDatabaseInCalreVik();
            scheduleImportActionModel.SelectableDataBases = dataBaseIntermediaire;

            foreach (ICartographyElement item in discoverResponse.Elements)
            {
                RepositoryElement cartographyModel = (RepositoryElement)item;
                // The repository is read-only when its uid is already a schedule identifier.
                bool scheduleAlreadyExisting = identifiers.Contains(cartographyModel.Uid);
                DiscoverElementsActionViewModel modelParent = new DiscoverElementsActionViewModel
                {
                    InternalName = cartographyModel.Name, Id = cartographyModel.Uid, HasChildren = true,
                    ReadOnly = scheduleAlreadyExisting, TypeElement = "Rep"
                };
                // For the two technologies named here, top-level repositories cannot be ticked.
                if ((scheduleTechnologyName == "SAPBIDocument") || (scheduleTechnologyName == "SSRS"))
                {
                    modelParent.Checkable = false;
                }

                foreach (RepositoryElement itemCartographyModel in cartographyModel.Repositories)
                {
                    this.GenerateDiscoverForDataVisualization(itemCartographyModel, identifiers, modelParent, scheduleTechnologyId, scheduleTechnologyName,
                        dataBaseIntermediaire);
                }

                // Documents are leaves that cannot be ticked; they only show what a repository
                // holds.
                foreach (DocumentElement itemCartographyModel in cartographyModel.Documents)
                {
                    bool scheduleAlreadyExistingDocument = identifiers.Contains(itemCartographyModel.Uid);
                    DiscoverElementsActionViewModel sousModel = new DiscoverElementsActionViewModel
                    {
                        InternalName = itemCartographyModel.Name, Id = itemCartographyModel.Uid,
                        ReadOnly = scheduleAlreadyExistingDocument, TypeElement = "Doc", HasChildren = false,
                        Checkable = false, Expanded = false
                    };

                    modelParent.ChildElement.Add(sousModel);
                }

                foreach (SemanticLayerElement itemCartographyModel in cartographyModel.SemanticLayers)
                {
                    bool scheduleAlreadyExistingSemantic = identifiers.Contains(itemCartographyModel.Uid);

                    // Dots in semantic-layer ids are escaped with a backslash. Example: "a.b"
                    // becomes "a\.b".
                    DiscoverElementsActionViewModel sousModel = new DiscoverElementsActionViewModel
                    {
                        InternalName = itemCartographyModel.Name, Id = itemCartographyModel.Uid.Replace(".", "\\."),
                        ReadOnly = scheduleAlreadyExistingSemantic, TypeElement = "Sem", HasChildren = false,
                        Expanded = false
                    };

                    modelParent.ChildElement.Add(sousModel);
                }

                // An empty repository cannot be ticked for either of the two technologies named
                // here.
                if (!modelParent.ChildElement.Any())
                {
                    if ((scheduleTechnologyName == "SAPBIUnivers") || (scheduleTechnologyName == "SAPBIIdt"))
                    {
                        modelParent.Checkable = false;
                    }
                }

                AddToDiscoverElementIfNoExist(scheduleImportActionModel.DiscoverElements, modelParent);
            }
        }

        /// <summary>
        /// Builds one nested repository node and attaches it to its parent. Semantic layers are
        /// filtered by type: UNX layers are kept only for the technology named in that branch, UNV
        /// layers only for the other one, and layers of any other type always. The parent's
        /// HasChildren is recomputed after the node is added, so it ends up true.
        /// </summary>
        private void GenerateDiscoverForDataVisualization(RepositoryElement repositoryElement, List<string> identifiers, DiscoverElementsActionViewModel discoverElementParents,
            long scheduleTechnologyId, string scheduleTechnologyName, List<DatabaseIntermediaire> dataBaseIntermediaire)
        {
            bool scheduleAlreadyExisting = identifiers.Contains(repositoryElement.Uid);
            DiscoverElementsActionViewModel discoverElement = new DiscoverElementsActionViewModel
            {
                InternalName = repositoryElement.Name, Id = repositoryElement.Uid, TypeElement = "Rep", HasChildren = true,
                ReadOnly = scheduleAlreadyExisting
            };
            foreach (RepositoryElement itemRepositoryElement in repositoryElement.Repositories)
            {
                this.GenerateDiscoverForDataVisualization(itemRepositoryElement, identifiers, discoverElement, scheduleTechnologyId, scheduleTechnologyName, dataBaseIntermediaire);
            }

            foreach (DocumentElement itemDocumentElement in repositoryElement.Documents)
            {
                bool scheduleAlreadyExistingDocument = identifiers.Contains(itemDocumentElement.Uid);

                DiscoverElementsActionViewModel discoverElementChild = new DiscoverElementsActionViewModel
                {
                    InternalName = itemDocumentElement.Name, Id = itemDocumentElement.Uid,
                    ReadOnly = scheduleAlreadyExistingDocument, TypeElement = "Doc", HasChildren = false,
                    Checkable = false, Expanded = false
                };

                discoverElement.ChildElement.Add(discoverElementChild);
            }

            foreach (SemanticLayerElement itemSemanticLayerElement in repositoryElement.SemanticLayers)
            {
                bool scheduleAlreadyExistingSemantic = identifiers.Contains(itemSemanticLayerElement.Uid);
                string semanticLayerType = string.Empty;
                if (itemSemanticLayerElement.SemanticLayerType.Equals("UNV", StringComparison.CurrentCultureIgnoreCase))
                {
                    semanticLayerType = "Unv";
                }
                else if (itemSemanticLayerElement.SemanticLayerType.Equals("UNX", StringComparison.CurrentCultureIgnoreCase))
                {
                    semanticLayerType = "Unx";
                }

                DiscoverElementsActionViewModel discoverElementChild = new DiscoverElementsActionViewModel
                {
                    InternalName = itemSemanticLayerElement.Name, Id = itemSemanticLayerElement.Uid.Replace(".", "\\."),
                    ReadOnly = scheduleAlreadyExistingSemantic, TypeElement = semanticLayerType, HasChildren = false,
                    Expanded = false
                };

                // A UNX or UNV layer that does not fit the current technology is dropped, not
                // shown as disabled.
                if (semanticLayerType == "Unx")
                {
                    if (scheduleTechnologyName == "SAPBIIdt")
                    {
                        discoverElement.ChildElement.Add(discoverElementChild);
                    }
                }
                else if (semanticLayerType == "Unv")
                {
                    if (scheduleTechnologyName == "SAPBIUnivers")
                    {
                        discoverElement.ChildElement.Add(discoverElementChild);
                    }
                }
                else
                {
                    discoverElement.ChildElement.Add(discoverElementChild);
                }
            }

            // A repository left with no children cannot be ticked for the two technologies named
            // here.
            if (!discoverElement.ChildElement.Any())
            {
                if ((scheduleTechnologyName == "SAPBIUnivers") || (scheduleTechnologyName == "SAPBIIdt"))
                {
                    discoverElement.Checkable = false;
                }
            }

            discoverElementParents.ChildElement.Add(discoverElement);
            discoverElementParents.HasChildren = discoverElementParents.ChildElement.Any();
        }

        /// <summary>
        /// Lists every instance of the Bases metadata type as an id plus a display name. The name
        /// is the instance's main label followed, in brackets, by the value of its Technology field
        /// in the active language. Example: label Sales with technology X gives "Sales(X)"; with no
        /// value it gives "Sales()".
        /// </summary>
        private List<DatabaseIntermediaire> CreateListOfExistingDatabaseInCalreVik()
        {
            List<DatabaseIntermediaire> dataBaseIntermediaire = new List<DatabaseIntermediaire>();
            MetadataType metadataTypeDatabase = this._metadataTypeService.GetByName("Bases");

            List<MetadataInstance> datababaseInCalreVik = this._metadataInstanceSearchService.GetAllForMetadataType(metadataTypeDatabase).ToList();
            // The Technology field is looked up once, on the Bases type, and is used for every
            // instance.
            Field field = this._fieldService.GetFieldByName("Technology", metadataTypeDatabase);
            foreach (MetadataInstance germetadataInstance in datababaseInCalreVik)
            {
                FieldValue? technologyDb = germetadataInstance.FieldValues.GetActiveFieldValue(field, this.NavigationContextManager.ActiveLanguageId, true);
                dataBaseIntermediaire.Add(new DatabaseIntermediaire()
                {
                    Name = germetadataInstance.GetMainLabel() + $"({technologyDb?.Value})", Id = germetadataInstance.Id.ToString()
                });
            }

            return dataBaseIntermediaire;
        }

        /// <summary>
        /// Reads the CSV file that discovery returned into column headers and sample data for the
        /// mapping step. It works out the separator and parsing settings, and sets the labels of
        /// the chosen language, metadata type and ancestries. It then configures the metadata or
        /// association import service with the user's rights, domain, user and language, reads the
        /// file, and appends one column view model per column found.
        /// </summary>
        private void GenerateDiscoverForCsv(DiscoverElementsResponse discoverResponse, ScheduleImportActionViewModel scheduleImportActionModel,
            ScheduleTechnology scheduleTechnology)
        {
            // The quote character is always a double quote; the same character is stored as the
            // Delimiter setting.
            char quote = '\"';
            char separator;
            if (scheduleImportActionModel.SeparatorSelected == "Other")
            {
                // Convert.ToChar on a string needs exactly one character, so an empty or longer
                // custom separator throws.
                separator = Convert.ToChar(scheduleImportActionModel.OtherSeparator);
            }
            else
            {
                // First throws when the chosen separator name is not in the known separator table.
                separator = CsvSeparator.CsvSeparators.Separator.First(pair => pair.Key == scheduleImportActionModel.SeparatorSelected).Value;
            }

            bool columnHeader = scheduleImportActionModel.ColumnHeader;
            bool autoMapping = scheduleImportActionModel.AutoMapping;
            FileParsingSettings settings = new FileParsingSettings(columnHeader, separator, quote, false, autoMapping);
            Language importLanguage = this._languageService.GetById(scheduleImportActionModel.LanguageId.Value);
            IMemoryFile file = null;
            ImportReadFileResult result = null;
            // Only the last CSV element's content ends up in file. An element with no content
            // stops the method before any column is added.
            foreach (ICartographyElement cartographyElement in discoverResponse.Elements)
            {
                CsvElement csvElement = cartographyElement as CsvElement;
                if (csvElement != null && !string.IsNullOrEmpty(csvElement.Stream))
                {
                    // The text is encoded as UTF-8 bytes and wrapped as an in-memory file whose
                    // MIME type is guessed from its name.
                    MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(csvElement.Stream));
                    file = new MemoryFile(csvElement.Name, MimeHelper.GuessMimeType(csvElement.Name), stream);
                }
                else
                {
                    return;
                }
            }

            scheduleImportActionModel.LabelLanguageSelected = importLanguage.GetLabel();
            MetadataType metadataType = this._metadataTypeService.GetById(scheduleImportActionModel.MetadataTypeId.Value);
            scheduleImportActionModel.LabelMetadataTypeSelected = metadataType.GetLabel();
            // The chosen ancestry of the metadata type is turned into a label by the import model
            // service.
            scheduleImportActionModel.MetadataTypeAncestryLabelSelected = this._importCsvModelService.LoadingSelectedAncestryLabel(scheduleImportActionModel);
            foreach (ImportAssociationElementViewModel importAssociationElementViewModel in scheduleImportActionModel.AssociationElements)
            {
                // An empty ancestry means the element's own metadata type; its label is used
                // directly.
                if (string.IsNullOrEmpty(importAssociationElementViewModel.Ancestry))
                {
                    importAssociationElementViewModel.AncestryLabel = this._metadataTypeService.GetById(importAssociationElementViewModel.Element.MetadataTypeId.GetValueOrThrow()).GetLabel();
                    continue;
                }

                // The ancestry is a dash-separated list of metadata type ids, shown as their
                // labels joined by "->". Example: "4-9" gives "Label4->Label9". A part that is not
                // a number makes Convert.ToInt64 throw.
                List<long> valueElementObjectDefinition =
                    importAssociationElementViewModel.Ancestry.Split('-').Select(id => Convert.ToInt64(id)).ToList();
                List<string> values = valueElementObjectDefinition.Select(id => this._metadataTypeService.GetById(id).GetLabel()).ToList();
                importAssociationElementViewModel.AncestryLabel = string.Join("->", values);
            }

            IEnumerable<DomainRoleMetadataRights> allUserDomainRoleMetadataRights = this.ActiveUserRightsProvider.GetNavigationRights().AllUserDomainRoleMetadataRights;
            // Metadata and translation imports share the metadata reader, while association and
            // data-quality imports share the association reader. The readers take their inputs as
            // properties, so all of them are set right before ReadFile.
            if (scheduleTechnology.InternalName == "Csv_Metadata_Automatic" || scheduleTechnology.InternalName == "Csv_MetadataTranslations_Automatic")
            {
                this._metadataCsvImportService.UserDomainRoleMetadataRights = allUserDomainRoleMetadataRights;
                this._metadataCsvImportService.Domain = this.NavigationContextManager.ActiveDomain;
                this._metadataCsvImportService.ActingUser = this.NavigationContextManager.User;
                var navigationRightsCache = this.ActiveUserRightsProvider.GetNavigationRights();
                // One RoleAndDomain is created per distinct domain and role pair; repeated pairs
                // across the metadata rights are dropped.
                List<RoleAndDomain> rightsAcrossDomains = navigationRightsCache.AllUserDomainRoleMetadataRights.DistinctBy(rd => new
                {
                    rd.DomainId, rd.RoleId
                })
                    .Select(
                        drmr => new RoleAndDomain(this._roleService, this._domainService)
                        {
                            RoleId = drmr.RoleId, DomainId = drmr.DomainId
                        })
                    .ToList();
                this._metadataCsvImportService.RightsAcrossDomains = rightsAcrossDomains;
                this._metadataCsvImportService.TargetLanguage = importLanguage;
                this._metadataCsvImportService.MetadataType = metadataType;
                result = this._metadataCsvImportService.ReadFile(file, settings);
            }
            else if (scheduleTechnology.InternalName == "Csv_Association_Automatic" || scheduleTechnology.InternalName == "Csv_DataQuality_Automatic")
            {
                if (scheduleTechnology.InternalName == "Csv_DataQuality_Automatic")
                {
                    // Data quality uses the first definition found for the metadata type; First
                    // throws when there is none.
                    IEnumerable<AssociationDefinition> definition = this._associationDefinitionSearchService.FindDataQualityAssociationDefinitionForMetadataType(metadataType);
                    this._associationCsvImportService.AssociationDefinition = definition.First();
                }
                else
                {
                    // Association imports use the definition chosen on the form, so
                    // AssociationDefinitionId must be set.
                    AssociationDefinition definition = this._associationDefinitionService.GetById(scheduleImportActionModel.AssociationDefinitionId.Value);
                    this._associationCsvImportService.AssociationDefinition = definition;
                }

                this._associationCsvImportService.UserDomainRoleMetadataRights = allUserDomainRoleMetadataRights;
                this._associationCsvImportService.Domain = this.NavigationContextManager.ActiveDomain;
                this._associationCsvImportService.ActingUser = this.NavigationContextManager.User;
                this._associationCsvImportService.TargetLanguage = importLanguage;

                result = this._associationCsvImportService.ReadFile(file, settings);
            }

            // Only the four CSV kinds set result. Each column read is appended with its header,
            // sample data and index.
            result.Columns.ForEach(column => scheduleImportActionModel.Columns.Add(new ImportFilesColumnsViewModel()
            {
                Header = column.Header, ColumnsData = column.Data, ColumnsIndex = column.ColumnIndex
            }));
        }

        /// <summary>
        /// Rebuilds the element panel for an existing schedule so that its dynamic parameters and
        /// database list can be edited. The panel holds one selected node in edit mode, named by
        /// the schedule alias and given the id stored in the schedule-identifier setting.
        /// </summary>
        [HttpPost]
        public IActionResult EditDynamicsParameter(long scheduleId)
        {
            Schedule schedule = this._scheduleService.GetById(scheduleId);
            ScheduleImportActionViewModel model = new ScheduleImportActionViewModel();
            // The node type defaults to repository; the technology named here uses Unx instead.
            string typeElement = "Rep";
            if (schedule != null && schedule.ScheduleTechnology.InternalName == "SAPBIIdt")
            {
                typeElement = "Unx";
            }

            DiscoverElementsActionViewModel discoverElement = new DiscoverElementsActionViewModel
            {
                InternalName = schedule.Alias, Selected = true, EditMode = true, TypeElement = typeElement
            };

            SettingCategory category = this._settingCategoryService.GetByName(schedule.ScheduleTechnology.InternalName);
            // Dynamic parameters are looked up by the DynamicParameter key in the technology's own
            // setting category. When that definition or its stored value is missing, the node has
            // no parameters.
            ISettingDefinition? settingDefinitionDynamicParameter = this._settingDefinitionService.GetByKey("DynamicParameter", category);
            IEnumerable<ScheduleSetting> scheduleSettings = this._scheduleSettingService.GetBySchedule(scheduleId);
            // The node id comes from whichever stored setting is flagged as the schedule
            // identifier, or null if none is.
            string id = scheduleSettings.FirstOrDefault(s => s.SettingDefinition.IsScheduleIdentifier)?.GetStringValue();
            discoverElement.Id = id;
            if (settingDefinitionDynamicParameter != null)
            {
                ScheduleSetting? scheduleSettingWithDynamicParameter = scheduleSettings.FirstOrDefault(s => s.SettingDefinitionId == settingDefinitionDynamicParameter.Id);
                if (scheduleSettingWithDynamicParameter != null)
                {
                    List<DynamicParameterElementViewModel> parametersElement =
                        JsonConvert.DeserializeObject<List<DynamicParameterElementViewModel>>(scheduleSettingWithDynamicParameter.GetStringValue());
                    discoverElement.ParametersElements.AddRange(parametersElement);
                }
            }

            model.ScheduleId = scheduleId;
            model.ScheduleTechnologyCategory = schedule.ScheduleTechnology.CategoryInternalName;
            model.DiscoverElements.Add(discoverElement);
            List<DatabaseIntermediaire> dataBaseIntermediaire = this.CreateListOfExistingDatabaseInCalreVik();
            model.SelectableDataBases = dataBaseIntermediaire;
            ScheduleSetting? dataBaseSelectionSetting = scheduleSettings.FirstOrDefault(s => s.SettingKey == "DatabaseNameList");
            if (dataBaseSelectionSetting != null)
            {
                // The stored list is split on commas, and each part is compared with the display
                // names of the database list; parts that match nothing are dropped.
                string[] nameDBs = dataBaseSelectionSetting.SettingRawValue.Split(',');
                List<string> idDBs = new List<string>();
                foreach (string dbName in nameDBs)
                {
                    string? idDb = dataBaseIntermediaire.FirstOrDefault(s => s.Name == dbName)?.Id;
                    if (!string.IsNullOrEmpty(idDb))
                    {
                        idDBs.Add(idDb);
                    }
                }

                // Rebuilds the DataBasesSelected JSON that SaveScheduleForCategoryOther parses,
                // keyed by the node's multiselect id. Example: key k and ids 12 and 15 give
                // {"k":[12,15]}.
                model.DataBasesSelected = $"{{\"{discoverElement.IdForMultiSelect}\":[{string.Join(',', idDBs)}]}}";
            }


            return this.PartialView("~/Areas/Import/Views/Schedule/_DiscoverElements.cshtml", model);
        }

        /// <summary>
        /// Returns the run days. The Daily frequency gives all seven days, Sunday to Saturday;
        /// otherwise only the ticked days are returned.
        /// </summary>
        private List<DayOfWeek> DaysGenerator(ScheduleImportActionViewModel scheduleImportActionModel)
        {
            List<DayOfWeek> days = new List<DayOfWeek>();
            // A frequency named Daily must exist, because its Id is read directly.
            ScheduleFrequency sheduleFrequencyOnce = this._scheduleFrequencyService.GetByName("Daily");
            if (scheduleImportActionModel.FrequencySelected == sheduleFrequencyOnce.Id)
            {
                for (DayOfWeek i = DayOfWeek.Sunday; i <= DayOfWeek.Saturday; i++)
                {
                    days.Add(i);
                }

                return days;
            }

            // Day values are parsed as DayOfWeek numbers, where 0 is Sunday. Example: ticked
            // values "1" and "3" give Monday and Wednesday.
            days.AddRange(scheduleImportActionModel.DaysOfWeek.Where(day => day.Selected).Select(day => (DayOfWeek)int.Parse(day.Value)));
            return days;
        }

        /// <summary>
        /// Builds the complete setting set of a CSV schedule from the form: file path, quote,
        /// separator, auto-mapping, header flag, column mapping, metadata type, language, and
        /// extras for each kind (parent option, ancestry, association ancestries, association
        /// definition). Every key is looked up in the setting category named after the technology
        /// and must exist there.
        /// </summary>
        private List<ScheduleSettingsEntry> SettingGeneratorForCsv(ScheduleImportActionViewModel scheduleImportActionModel, ScheduleTechnology scheduleTechnology, long scheduleId)
        {
            if (!scheduleImportActionModel.IsNew)
            {
                // When editing, every stored setting of the schedule is physically deleted before
                // the caller saves the new entries, so the new list replaces the old one instead
                // of merging with it.
                Schedule scheduleOrigine = this._scheduleService.GetById(scheduleImportActionModel.ScheduleId.Value);
                IEnumerable<ScheduleSetting> settingsSchedule = this._scheduleSettingService.GetBySchedule(scheduleOrigine.Id.Value);
                this._scheduleSettingService.DeleteListPhysical(settingsSchedule.ToList());
            }

            List<ScheduleSettingsEntry> models = new List<ScheduleSettingsEntry>();
            SettingCategory settingCategory = this._settingCategoryService.GetByName(scheduleTechnology.InternalName);
            // Famille PATH
            ISettingDefinition settingDefinitionPath = this._settingDefinitionService.GetByCategoryAndSettingKey(settingCategory.Id.Value, "Path");
            ScheduleSettingsEntry modelPath = new ScheduleSettingsEntry
            {
                SettingDefinitionId = settingDefinitionPath.Id.Value, ScheduleId = scheduleId, SettingValue = scheduleImportActionModel.PathFileTemp
            };
            models.Add(modelPath);
            // Délimiter
            ISettingDefinition settingDefinitionDelimiter = this._settingDefinitionService.GetByCategoryAndSettingKey(settingCategory.Id.Value, "Delimiter");
            // Always the double quote, matching the fixed quote used when the file is read in
            // GenerateDiscoverForCsv.
            ScheduleSettingsEntry modelDelimiter = new ScheduleSettingsEntry
            {
                SettingDefinitionId = settingDefinitionDelimiter.Id.Value, ScheduleId = scheduleId, SettingValue = "\""
            };
            models.Add(modelDelimiter);
            // SeparatorColumn
            ISettingDefinition? settingDefinitionSeparatorColumn = this._settingDefinitionService.GetByCategoryAndSettingKey(settingCategory.Id.Value, "SeparatorColumn");
            ScheduleSettingsEntry modelsettingDefinitionSeparatorColumn = new ScheduleSettingsEntry
            {
                SettingDefinitionId = settingDefinitionSeparatorColumn.Id.Value, ScheduleId = scheduleId
            };
            // For Other, the custom character is stored; otherwise the separator's name from the
            // form is stored, which the reader maps through the separator table.
            if (scheduleImportActionModel.SeparatorSelected == "Other")
            {
                modelsettingDefinitionSeparatorColumn.SettingValue = scheduleImportActionModel.OtherSeparator;
            }
            else
            {
                modelsettingDefinitionSeparatorColumn.SettingValue = scheduleImportActionModel.SeparatorSelected;
            }

            models.Add(modelsettingDefinitionSeparatorColumn);
            // autoMapping
            ISettingDefinition? settingDefinitionAutomapping = this._settingDefinitionService.GetByCategoryAndSettingKey(settingCategory.Id.Value, "AutoMappingColumn");
            ScheduleSettingsEntry modelsettingDefinitionAutoMappingColumn = new ScheduleSettingsEntry
            {
                SettingDefinitionId = settingDefinitionAutomapping.Id.Value, ScheduleId = scheduleId, SettingValue = scheduleImportActionModel.AutoMapping.ToString()
            };
            models.Add(modelsettingDefinitionAutoMappingColumn);
            // HeaderColumn
            ISettingDefinition? settingDefinitionHeaderColumn = this._settingDefinitionService.GetByCategoryAndSettingKey(settingCategory.Id.Value, "HeaderColumn");
            ScheduleSettingsEntry modelsettingDefinitionHeaderColumn = new ScheduleSettingsEntry
            {
                SettingDefinitionId = settingDefinitionHeaderColumn.Id.Value, ScheduleId = scheduleId, SettingValue = scheduleImportActionModel.ColumnHeader.ToString()
            };
            models.Add(modelsettingDefinitionHeaderColumn);
            // MappingColumn
            ISettingDefinition settingDefinitionMappingColumn = this._settingDefinitionService.GetByCategoryAndSettingKey(settingCategory.Id.Value, "MappingColumn");
            // The full column mapping is stored as JSON, including field ids already rewritten by
            // FormatField for translation imports.
            ScheduleSettingsEntry modelsettingDefinitionMappingColumn = new ScheduleSettingsEntry
            {
                SettingDefinitionId = settingDefinitionMappingColumn.Id.Value, ScheduleId = scheduleId, SettingValue = JsonConvert.SerializeObject(scheduleImportActionModel.Columns)
            };
            models.Add(modelsettingDefinitionMappingColumn);

            // Only metadata imports store the option for creating parent metadata, serialized as
            // JSON.
            if (scheduleTechnology.InternalName == "Csv_Metadata_Automatic")
            {
                ISettingDefinition settingDefinitionCreateParentOption = this._settingDefinitionService.GetByCategoryAndSettingKey(settingCategory.Id.Value, "CreateParentOption");
                ScheduleSettingsEntry modelsettingDefinitionCreateParentOption = new ScheduleSettingsEntry
                {
                    SettingDefinitionId = settingDefinitionCreateParentOption.Id.Value, ScheduleId = scheduleId, SettingValue = JsonConvert.SerializeObject(scheduleImportActionModel.CreateParentMetadataOption)
                };
                models.Add(modelsettingDefinitionCreateParentOption);
            }

            // The metadata type id is stored for every CSV kind, so MetadataTypeId must be set.
            ISettingDefinition settingDefinitionMetadataType = this._settingDefinitionService.GetByCategoryAndSettingKey(settingCategory.Id.Value, "MetadataType");
            ScheduleSettingsEntry modelsettingDefinitionMetadataType = new ScheduleSettingsEntry
            {
                SettingDefinitionId = settingDefinitionMetadataType.Id.Value, ScheduleId = scheduleId, SettingValue = scheduleImportActionModel.MetadataTypeId.Value.ToString()
            };
            models.Add(modelsettingDefinitionMetadataType);
            if (scheduleTechnology.InternalName == "Csv_Metadata_Automatic" || scheduleTechnology.InternalName == "Csv_MetadataTranslations_Automatic"
                || scheduleTechnology.InternalName == "Csv_DataQuality_Automatic")
            {
                ISettingDefinition settingDefinitionMetadataTypeAncestry = this._settingDefinitionService.GetByCategoryAndSettingKey(settingCategory.Id.Value, "MetadataTypeAncestry");
                // When no ancestry was chosen, the definition's default value is stored.
                ScheduleSettingsEntry modelsettingDefinitionMetadataTypeAncestry = new ScheduleSettingsEntry
                {
                    SettingDefinitionId = settingDefinitionMetadataTypeAncestry.Id.Value, ScheduleId = scheduleId, SettingValue = scheduleImportActionModel.MetadataTypeAncestrySelected ?? settingDefinitionMetadataTypeAncestry.DefaultValue
                };
                models.Add(modelsettingDefinitionMetadataTypeAncestry);
            }

            if (scheduleTechnology.InternalName == "Csv_Association_Automatic")
            {
                ISettingDefinition settingDefinitionAssociationDefinitionAncestries = this._settingDefinitionService.GetByCategoryAndSettingKey(settingCategory.Id.Value, "AssociationDefinitionAncestries");
                ScheduleSettingsEntry modelsettingDefinitionAssociationDefinitionAncestries = new ScheduleSettingsEntry
                {
                    SettingDefinitionId = settingDefinitionAssociationDefinitionAncestries.Id.Value, ScheduleId = scheduleId
                };
                // Maps each association element id to its ancestry ids. Example: element 7 with
                // ancestry "3-5" gives {"7":[3,5]}, and element 8 with no ancestry and metadata
                // type 4 gives {"8":[4]}. A repeated element id makes Add throw.
                Dictionary<long, List<long>> dictionaryAncestryAnspcs = new Dictionary<long, List<long>>();
                foreach (ImportAssociationElementViewModel importAssociation in scheduleImportActionModel.AssociationElements)
                {
                    long associationId = Convert.ToInt64(importAssociation.Element.Id.GetValueOrThrow("Impossible to retrieve the Id of the associationElementDefinition"));
                    List<long> idAncestry = string.IsNullOrEmpty(importAssociation.Ancestry)
                        ? new List<long> { importAssociation.Element.MetadataTypeId.GetValueOrThrow() }
                        : importAssociation.Ancestry.Split('-').Select(s => Convert.ToInt64(s)).ToList();
                    dictionaryAncestryAnspcs.Add(associationId, idAncestry);
                }

                modelsettingDefinitionAssociationDefinitionAncestries.SettingValue = JsonConvert.SerializeObject(dictionaryAncestryAnspcs);
                models.Add(modelsettingDefinitionAssociationDefinitionAncestries);
            }


            // The language is stored for every CSV kind, so LanguageId must be set.
            ISettingDefinition settingDefinitionLanguage = this._settingDefinitionService.GetByCategoryAndSettingKey(settingCategory.Id.Value, "Language");
            ScheduleSettingsEntry modelsettingDefinitionlanguage = new ScheduleSettingsEntry
            {
                SettingDefinitionId = settingDefinitionLanguage.Id.Value, ScheduleId = scheduleId, SettingValue = scheduleImportActionModel.LanguageId.Value.ToString()
            };
            models.Add(modelsettingDefinitionlanguage);
            // AssociationDefinitionId can be null, for instance for a data-quality import with no
            // matching definition. ToString on an empty long? gives an empty string.
            if (scheduleTechnology.InternalName == "Csv_Association_Automatic" || scheduleTechnology.InternalName == "Csv_DataQuality_Automatic")
            {
                ISettingDefinition settingDefinitionAssociationDefinition = this._settingDefinitionService.GetByCategoryAndSettingKey(settingCategory.Id.Value, "AssociationDefinition");
                ScheduleSettingsEntry modelsettingDefinitionAssociationDefinition = new ScheduleSettingsEntry
                {
                    SettingDefinitionId = settingDefinitionAssociationDefinition.Id.Value, ScheduleId = scheduleId, SettingValue = scheduleImportActionModel.AssociationDefinitionId.ToString()
                };
                models.Add(modelsettingDefinitionAssociationDefinition);
            }

            return models;
        }

        /// <summary>
        /// Turns the posted connection settings into entries. Each value is converted by its
        /// definition's data type, and the posted SettingId is kept so that existing rows are
        /// targeted. Two kinds are left out: protected strings marked to keep their existing value,
        /// so the stored value stays untouched, and conditional settings whose controlling
        /// drop-down has another value.
        /// </summary>
        private List<ScheduleSettingsEntry> SettingGenerator(ScheduleImportActionViewModel scheduleImportActionModel, long scheduleId)
        {
            List<ScheduleSettingsEntry> models = new List<ScheduleSettingsEntry>();

            List<SettingItemModel> settings = scheduleImportActionModel.Parameter.Settings;

            foreach (SettingItemModel setting in settings)
            {
                SettingItemModel item = setting;
                ISettingDefinition settingDefinition = this._settingDefinitionService.GetById(item.SettingDefinitionId);
                object? value = item.GetValue(settingDefinition.DataType);
                ScheduleSettingsEntry? model = new ScheduleSettingsEntry
                {
                    SettingDefinitionId = item.SettingDefinitionId, SettingValue = value != null ? value.ToString() : null, ScheduleId = scheduleId, Id = item.SettingId
                };

                // The check runs after the entry is built, so a skipped setting only costs the
                // definition lookup.
                if (settingDefinition.DataType.Is("ProtectedString") && setting.PreserveExistingValue)
                {
                    continue;
                }

                if (setting.HasConditionSetting)
                {
                    // The entry is dropped only when the controlling setting was posted and its
                    // drop-down value differs; a missing controlling setting keeps it. Example: a
                    // setting meant for mode "A" is dropped when the mode drop-down says "B".
                    SettingItemModel? conditionSetting = settings.FirstOrDefault(s => s.SettingDefinitionId == setting.ConditionSettingDefinitionId);
                    if (conditionSetting != null && setting.ConditionSettingDefinitionValue != conditionSetting.DropDownListValue)
                    {
                        continue;
                    }
                }

                models.Add(model);
            }

            return models;
        }

        /// <summary>
        /// Saves the schedule row. It carries the frequency, the start time converted from the
        /// user's time zone to UTC, the run days, the owner, technology, agent, domain,
        /// description, priority and the given alias. The form's ScheduleId is passed as the entry
        /// id. The result tells callers whether the schedule was created or modified, and gives its
        /// id and alias.
        /// </summary>
        private ScheduleManagementResult ScheduleGenerator(ScheduleImportActionViewModel scheduleImportActionModel, string alias)
        {
            List<DayOfWeek> days = this.DaysGenerator(scheduleImportActionModel);
            SchedulesEntry model = new SchedulesEntry
            {
                ScheduleFrequencyId = scheduleImportActionModel.FrequencySelected,
                ScheduleTime = scheduleImportActionModel.BeginHours.ToUtcTime(this.NavigationContextManager.UserTimeZone),
                SelectedDays = days, UserId = this.NavigationContextManager.UserId,
                ScheduleTechnologyId = scheduleImportActionModel.ScheduleTechnologySelected,
                Id = scheduleImportActionModel.ScheduleId,
                Description = scheduleImportActionModel.Description, ScheduleAgentId = scheduleImportActionModel.ScheduleAgentSelected,
                DomainId = this.NavigationContextManager.ActiveDomain.Id,
                Alias = alias,
                Priority = scheduleImportActionModel.Priority
            };
            // Callers write settings only when the result is ScheduleCreatedSuccessfully or
            // ScheduleModifiedSuccessfully.
            ScheduleManagementResult responses = this._schedulesManagementService.Save(model);
            return responses;
        }

        /// <summary>
        /// Stored as JSON, which EditDynamicsParameter reads back.
        /// </summary>
        private ScheduleSettingsEntry SettingGeneratorDynamicParameter(List<DynamicParameterElementViewModel> parametersElementModels, long scheduleId)
        {
            return this.GetNewSettingEntry(scheduleId, JsonConvert.SerializeObject(parametersElementModels), "DynamicParameter");
        }

        private ScheduleSettingsEntry SettingGeneratorSchema(DiscoverElementsActionViewModel cartographyElement, long scheduleId)
        {
            return this.GetNewSettingEntry(scheduleId, cartographyElement.InternalName, "Schema");
        }

        private ScheduleSettingsEntry SettingGeneratorBaseName(DiscoverElementsActionViewModel cartographyElement, long scheduleId)
        {
            return this.GetNewSettingEntry(scheduleId, cartographyElement.InternalName, "DatabaseName");
        }

        /// <summary>
        /// The kept database ids are joined with commas. Example: 12 and 15 give "12,15".
        /// </summary>
        private ScheduleSettingsEntry SettingGeneratorBaseNameNeeded(DiscoverElementsActionViewModel cartographyElement, long scheduleId)
        {
            string value = string.Join(",", cartographyElement.DataBaseList);
            return this.GetNewSettingEntry(scheduleId, value, "DatabaseNameList");
        }

        private ScheduleSettingsEntry SettingGeneratorPath(DiscoverElementsActionViewModel cartographyElement, long scheduleId)
        {
            return this.GetNewSettingEntry(scheduleId, cartographyElement.InternalName, "Path");
        }

        /// <summary>
        /// One pair of technologies stores the element id as RepositoryId, another pair as
        /// WorkSpaceId, and all other technologies as Uid.
        /// </summary>
        private ScheduleSettingsEntry SettingGeneratorUID(DiscoverElementsActionViewModel cartographyElement, long scheduleId, ScheduleTechnology sheduleTechnology)
        {
            // Cas particulier du Business Object
            if (sheduleTechnology.InternalName == "SAPBIDocument" || sheduleTechnology.InternalName == "SSRS")
            {
                return this.GetNewSettingEntry(scheduleId, cartographyElement.Id, "RepositoryId");
            }

            if (sheduleTechnology.InternalName == "PowerBi" || sheduleTechnology.InternalName == "QlikSense")
            {
                return this.GetNewSettingEntry(scheduleId, cartographyElement.Id, "WorkSpaceId");
            }
            
            return this.GetNewSettingEntry(scheduleId, cartographyElement.Id, "Uid");
        }

        private ScheduleSettingsEntry SettingGeneratorProjectId(DiscoverElementsActionViewModel cartographyElement, long scheduleId)
        {
            return this.GetNewSettingEntry(scheduleId, cartographyElement.Id, "ProjectId");
        }

        private ScheduleSettingsEntry SettingGeneratorProject(DiscoverElementsActionViewModel cartographyElement, long scheduleId)
        {
            return this.GetNewSettingEntry(scheduleId, cartographyElement.Value, "Project");
        }

        /// <summary>
        /// Builds a setting entry for a schedule from a key. The schedule's technology name gives
        /// the setting category, and the key gives the definition. An existing setting for that
        /// definition and schedule lends its Id, so the entry targets that row. Returns null when
        /// the category has no definition with that key.
        /// </summary>
        private ScheduleSettingsEntry GetNewSettingEntry(long scheduleId, string settingValue, string settingKey)
        {
            // The schedule is reloaded for every entry built, so one schedule with four specific
            // settings makes four lookups.
            Schedule schedule = this._scheduleService.GetById(scheduleId);
            SettingCategory category = this._settingCategoryService.GetByName(schedule.ScheduleTechnology.InternalName);
            ISettingDefinition settingDefinition = this._settingDefinitionService.GetByCategoryAndSettingKey(category.Id.Value, settingKey);
            if (settingDefinition == null)
            {
                return null;
            }

            ScheduleSetting? setting = this._scheduleSettingService.GetBySettingDefinitionIdAndScheduleId(settingDefinition.Id.Value, scheduleId, true);
            ScheduleSettingsEntry model = new ScheduleSettingsEntry
            {
                ScheduleId = scheduleId, SettingDefinitionId = settingDefinition.Id.Value, SettingValue = settingValue
            };
            if (setting != null)
            {
                model.Id = setting.Id;
            }

            return model;
        }

        /// <summary>
        /// Maps a technology category to its level-two import menu. Any other value, including
        /// null, gives an empty string.
        /// </summary>
        private string? ActiveMenuLv2(string category)
        {
            switch (category)
            {
                case "Bdd":
                    return "Import_BDD";
                case "DataVisualization":
                    return "Import_DataVisualization";
                case "Etl":
                    return "Import_ETL";
                case "Csv":
                    return "Import_CSV_Automatic";
            }

            return string.Empty;
        }
    }
}
