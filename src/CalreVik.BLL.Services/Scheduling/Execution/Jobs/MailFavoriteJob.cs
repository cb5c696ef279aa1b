/*
 * Sends notification mails about favorite metadata that changed since a start date. Execute loads
 * the schedule, its trigger and its frequency. GetRetroactiveDateTime then picks the start of the
 * window, SearchMetadataInstance collects the changes for the enabled notification events, and the
 * favorite manager mails them. The start is the start time of the last successful run of this
 * schedule, or a default window set by the frequency when there is none. Each completed run is
 * historized as Ok or InError through JobBase; an exception is historized as InError and returned
 * as a faulted task.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Core.Services.Scheduler;
using CalreVik.BLL.Services.Meta.Favorite;
using CalreVik.BLL.Services.Meta.InstanceSearch;
using CalreVik.BLL.Services.Scheduling.Execution.Extensions;
using CalreVik.BLL.Services.Scheduling.Management.ScheduleExecutionHistories;
using CalreVik.Framework.Extensions;
using NLog;
using Quartz;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace CalreVik.BLL.Services.Scheduling.Execution.Jobs
{
    public sealed class MailFavoriteJob : JobBase, IJob
    {

        /// <summary>
        /// Gets the logger instance.
        /// </summary>
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        private readonly IScheduleExecutionService _scheduleExecutionService;
        /// <summary>
        /// This class keeps its own reference because the one in JobBase is private.
        /// </summary>
        private readonly IScheduleService _scheduleService;
        private readonly IMetadataInstanceSearchService _metadataInstanceSearchService;
        private readonly IApplicationSettingService _applicationSettingService;
        private readonly ISettingCategoryService _settingCategoryService;
        private readonly IScheduleTriggerService _scheduleTriggerService;
        private readonly IScheduleFrequencyService _scheduleFrequencyService;
        private readonly IFavoriteManager _favoriteManager;
        private readonly ISettingDefinitionService _settingDefinitionService;

        public MailFavoriteJob(
            IScheduleExecutionHistoriesManagementService scheduleExecutionHistoriesManagementService,
            IScheduleExecutionService scheduleExecutionService,
            IScheduleService scheduleService,
            IMetadataInstanceSearchService metadataInstanceSearchService,
            IApplicationSettingService applicationSettingService,
            ISettingCategoryService settingCategoryService,
            IScheduleTriggerService scheduleTriggerService,
            IScheduleFrequencyService scheduleFrequencyService,
            IFavoriteManager favoriteManager,
            IScheduleExecutionStatusService scheduleExecutionStatusService,
            ISettingDefinitionService settingDefinitionService) : base(scheduleExecutionStatusService, scheduleService, scheduleExecutionHistoriesManagementService)
        {
            _scheduleExecutionService = scheduleExecutionService;
            _scheduleService = scheduleService;
            _metadataInstanceSearchService = metadataInstanceSearchService;
            _applicationSettingService = applicationSettingService;
            _settingCategoryService = settingCategoryService;
            _scheduleTriggerService = scheduleTriggerService;
            _scheduleFrequencyService = scheduleFrequencyService;
            _favoriteManager = favoriteManager;
            _settingDefinitionService = settingDefinitionService;
        }

        #region IJob

        /// <summary>
        /// Sends notification emails about changes on favorite metadata since the last successful execution.
        /// </summary>
        /// <param name="context">The context.</param>
        Task IJob.Execute(IJobExecutionContext context)
        {
            long? scheduleId = null;
            var executionStartTimeUtc = System.DateTime.UtcNow;
            try
            {
                scheduleId = context.GetValue<long>(JobExecutionContextExtensions.ScheduleId);
                // The schedule, trigger and frequency are loaded in turn because each row holds
                // the id of the next one. Only the frequency is used, to size the default window.
                var schedule = _scheduleService.GetById((long)scheduleId, false, false);
                var scheduleTrigger = _scheduleTriggerService.GetById(schedule.ScheduleTriggerId, false, false);
                var scheduleFrequency = _scheduleFrequencyService.GetById(scheduleTrigger.ScheduleFrequencyId, false, false);
                var scheduleExecutionHistoryStartDate = this.GetRetroactiveDateTime(scheduleId.Value, scheduleFrequency);
                // A null start means there is no earlier successful run and the frequency has no
                // default window. The job then returns without writing a history entry.
                if (scheduleExecutionHistoryStartDate == null)
                {
                    return Task.CompletedTask;
                }

                var metadataInstanceList = this.SearchMetadataInstance(scheduleExecutionHistoryStartDate.Value);

                // Finding no changes still counts as success, so the run is historized as Ok.
                if (!metadataInstanceList.Any())
                {
                    Logger.Info("No change detected for this email sending");
                    HistorizeResult(scheduleId.Value, executionStartTimeUtc, ExecutionStatus.Ok.ToString());
                    return System.Threading.Tasks.Task.CompletedTask;
                }

                // The boolean result of SendNotificationsToUsers alone decides whether the run is
                // historized as Ok or InError.
                var sendMailWithAttachments = _favoriteManager.SendNotificationsToUsers(metadataInstanceList, false);
                var executionStatus = sendMailWithAttachments ? ExecutionStatus.Ok : ExecutionStatus.InError;
                HistorizeResult(scheduleId.Value, executionStartTimeUtc, executionStatus.ToString());
            }
            catch (System.Exception exception)
            {
                HistorizeResult(scheduleId.Value, executionStartTimeUtc, ExecutionStatus.InError.ToString());
                Logger.Error(exception, "an error occured while executing sending mail job");
                return System.Threading.Tasks.Task.FromException(exception);
            }

            return System.Threading.Tasks.Task.CompletedTask;
        }

        /// <summary>
        /// Returns the changes to mail, limited to the event types switched on in the Notifications
        /// category. The three setting definitions for created, updated and commented metadata are
        /// looked up by key. Application settings of that category are kept only if they belong to
        /// one of those definitions and their value reads as true. With none enabled, the search is
        /// skipped and an empty list is returned.
        /// </summary>
        private List<KeyValuePair<MetadataEventType, MetadataInstance>> SearchMetadataInstance(DateTime fromDate)
        {
            var notificationSettingCategory = _settingCategoryService.GetByName("Notifications");
            // GetValueOrThrow throws if the Notifications category has no Id, which fails the
            // whole run through the catch in Execute.
            long categoryId = notificationSettingCategory.Id.GetValueOrThrow("Impossible to retrieve Id of application setting category : Notifications");
            var settingCreateMetadata = _settingDefinitionService.GetByCategoryAndSettingKey(categoryId, "Notification_Action_CreateMetadata");
            var settingUpdateMetadata = _settingDefinitionService.GetByCategoryAndSettingKey(categoryId, "Notification_Action_UpdateMetadata");
            var settingCommentedMetadata = _settingDefinitionService.GetByCategoryAndSettingKey(categoryId, "Notification_Action_AddComments");


            var notificationSettingList = _applicationSettingService.GetByCategory(notificationSettingCategory).Where(s => (s.SettingDefinitionId == settingCreateMetadata.Id || s.SettingDefinitionId == settingUpdateMetadata.Id || s.SettingDefinitionId == settingCommentedMetadata.Id) && s.GetValueAs<bool>().Value).ToList();

            if (!notificationSettingList.Any())
            {
                Logger.Info("No notification events are enabled for sending email.");
                return new List<KeyValuePair<MetadataEventType, MetadataInstance>>();
            }

            return _metadataInstanceSearchService.GetMetadataInstanceForMail(notificationSettingList, fromDate);
        }

        /// <summary>
        /// Picks the window start. If this schedule has a previous successful execution, its
        /// StartTime is used, so a run covers everything since the last good run began; such an
        /// execution without a StartTime throws. If there is none, Daily goes back one day and
        /// Weekly seven days from now. Any other frequency name is logged and yields null.
        /// </summary>
        private DateTime? GetRetroactiveDateTime(long scheduleId, ScheduleFrequency scheduleFrequency)
        {

            var lastExecutionMail = _scheduleExecutionService.GetLastExecutingOk(scheduleId);
            if (lastExecutionMail == null)
            {
                switch (scheduleFrequency.InternalName)
                {
                    case "Daily":
                        return System.DateTime.UtcNow.AddDays(-1);

                    case "Weekly":
                        return System.DateTime.UtcNow.AddDays(-7);

                    default:
                        Logger.Warn("Cannot send mail with this frequency : " + scheduleFrequency.InternalName);
                        return null;
                }
            }

            return lastExecutionMail.StartTime.GetValueOrThrow("Impossible to retrieve the execution time of the last email sent.");
        }

        #endregion

    }
}
