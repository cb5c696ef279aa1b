/*
 * Quartz job that sends subscription digests for one schedule. It reads the schedule id from the
 * job context, follows schedule, trigger and frequency, and works out the start of the period to
 * report. It gathers metadata events since then for the notification event types enabled in
 * application settings and hands them to the subscription manager. Each outcome that has a
 * schedule id is recorded as an "Ok" or "InError" history entry with the start time captured at
 * entry.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Services.Meta.InstanceSearch;
using CalreVik.BLL.Services.Scheduling.Execution.Extensions;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Core.Services.Scheduler;
using CalreVik.BLL.Services.Meta.Subscription;
using CalreVik.Framework.Extensions;
using CalreVik.BLL.Core.Entities.Settings;
using CalreVik.BLL.Services.Scheduling.Management.ScheduleExecutionHistories;
using CalreVik.BLL.Core.Entities.Settings.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Common;

namespace CalreVik.BLL.Services.Scheduling.Execution.Jobs
{
    public sealed class MailSubscriptionJob : JobBase, Quartz.IJob
    {
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

        private readonly IScheduleExecutionService _scheduleExecutionService;
        private readonly IScheduleService _scheduleService;
        private readonly IMetadataInstanceSearchService _metadataInstanceSearchService;
        private readonly IApplicationSettingService _applicationSettingService;
        private readonly ISettingCategoryService _settingCategoryService;
        private readonly IScheduleTriggerService _scheduleTriggerService;
        private readonly IScheduleFrequencyService _scheduleFrequencyService;
        private readonly ISubscriptionManager _subscriptionManager;
        private readonly ISettingDefinitionService _settingDefinitionService;

        public MailSubscriptionJob(
            IScheduleExecutionHistoriesManagementService scheduleExecutionHistoriesManagementService,
            IScheduleExecutionService scheduleExecutionService,
            IScheduleService scheduleService,
            IMetadataInstanceSearchService metadataInstanceSearchService,
            IApplicationSettingService applicationSettingService,
            ISettingCategoryService settingCategoryService,
            IScheduleTriggerService scheduleTriggerService,
            IScheduleFrequencyService scheduleFrequencyService,
            ISubscriptionManager subscriptionManager,
            IScheduleExecutionStatusService scheduleExecutionStatusService,
            ISettingDefinitionService settingDefinitionService)
            : base(scheduleExecutionStatusService, scheduleService, scheduleExecutionHistoriesManagementService)
            {
                _scheduleExecutionService = scheduleExecutionService;
                _scheduleService = scheduleService;
                _metadataInstanceSearchService = metadataInstanceSearchService;
                _applicationSettingService = applicationSettingService;
                _settingCategoryService = settingCategoryService;
                _scheduleTriggerService = scheduleTriggerService;
                _scheduleFrequencyService = scheduleFrequencyService;
                _subscriptionManager = subscriptionManager;
                _settingDefinitionService = settingDefinitionService;
            }

        /// <summary>
        /// Runs synchronously and returns an already finished task; failures come back as a faulted
        /// task rather than being thrown.
        /// </summary>
        Task Quartz.IJob.Execute(Quartz.IJobExecutionContext context)
        {
            // Stays null until the id is read, so a failure while reading it skips the history
            // entry in the catch block.
            long? scheduleId = null;
            // Captured before any work, so the history entry's start time is the moment the job
            // began.
            var beginAt = DateTime.UtcNow;

            try
            {
                scheduleId = context.GetValue<long>("scheduleId");
                Schedule schedule = _scheduleService.GetById(scheduleId.Value);
                ScheduleTrigger trigger = _scheduleTriggerService.GetById(schedule.ScheduleTriggerId);
                ScheduleFrequency scheduleFrequency = _scheduleFrequencyService.GetById(trigger.ScheduleFrequencyId);
                // A null start means the frequency is not supported; the job then returns without
                // writing any history.
                DateTime? retroactiveDateTime = GetRetroactiveDateTime(scheduleId.Value, scheduleFrequency);

                if (!retroactiveDateTime.HasValue)
                {
                    return Task.CompletedTask;
                }

                // An empty list also results when no notification event type is enabled, and that
                // run is still recorded as "Ok".
                var metadataEventTimeAndMetadataInstance = SearchMetadataInstance(retroactiveDateTime.Value);
                if (!metadataEventTimeAndMetadataInstance.Any())
                {
                    Logger.Info("No change detected for this email sending");
                    HistorizeResult(scheduleId.Value, beginAt, "Ok");
                    return Task.CompletedTask;
                }
                
                // There are change 
                var sended = _subscriptionManager.SendNotificationsToSubscribers(metadataEventTimeAndMetadataInstance);
                // The manager's boolean alone decides between "Ok" and "InError".
                var result = sended ? "Ok" : "InError";

                HistorizeResult(scheduleId.Value, beginAt, result);
            }
            catch (Exception ex)
            {
                // Any exception after the id was read, including one thrown by the history writes
                // above, is recorded as "InError" before it is logged and returned.
                if (scheduleId.HasValue)
                {
                    HistorizeResult(scheduleId.Value, beginAt, "InError");
                }
                Logger.Error(ex, "an error occured while executing sending mail job");
                return Task.FromException(ex);
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Returns event type and instance pairs for changes since fromDate, limited to the event
        /// types switched on in the Notifications category.
        /// </summary>
        private List<KeyValuePair<MetadataEventType, MetadataInstance>> SearchMetadataInstance(DateTime fromDate)
        {
            var settingcategory = _settingCategoryService.GetByName("Notifications");
            // Throws with the given message when the category has no Id, which fails the job run.
            long notificationSettingCategoryId = settingcategory.Id.GetValueOrThrow("Impossible to retrieve Id of application setting category : Notifications");

            //Get All settings for category notification
            ISettingDefinition settingCreateMetadata = _settingDefinitionService.GetByCategoryAndSettingKey(notificationSettingCategoryId, "Notification_Action_CreateMetadata");
             ISettingDefinition settingUpdateMetadata = _settingDefinitionService.GetByCategoryAndSettingKey(notificationSettingCategoryId, "Notification_Action_UpdateMetadata");
            ISettingDefinition settingCommentedMetadata = _settingDefinitionService.GetByCategoryAndSettingKey(notificationSettingCategoryId, "Notification_Action_AddComments");

            // Keeps only the settings of the three notification action definitions whose boolean
            // value is true; for example, with only AddComments checked, the list holds that
            // single setting.
            var eventTypeEnabled = _applicationSettingService.GetByCategory(settingcategory)
                .Where(s => (s.SettingDefinitionId == settingCreateMetadata.Id || s.SettingDefinitionId == settingUpdateMetadata.Id || s.SettingDefinitionId == settingCommentedMetadata.Id) && (bool)s.GetValueAs<bool>())
                .ToList();
            //Get All eventType by events checked by the user in selttings 

            if (!eventTypeEnabled.Any())
            {
                // With every action switched off, the result is empty and no search is run.
                Logger.Info("No notification events are enabled for sending email.");
                return new List<KeyValuePair<MetadataEventType, MetadataInstance>>();
            }

            // The search returns keys that are cast to MetadataEventType, so its keys must match
            // that enum's values.
            return _metadataInstanceSearchService.GetMetadataInstanceForMail(eventTypeEnabled, fromDate)
                .Select(e => new KeyValuePair<MetadataEventType, MetadataInstance>((MetadataEventType)e.Key, e.Value)).ToList();
        }

        /// <summary>
        /// Returns the start of the period to report, or null when the frequency cannot be handled.
        /// </summary>
        private DateTime? GetRetroactiveDateTime(long scheduleId, ScheduleFrequency scheduleFrequency)
        {
            // When a previous execution is found, the new period starts at its start time, so
            // consecutive runs cover back-to-back periods.
            ScheduleExecutionHistory lastExecution = _scheduleExecutionService.GetLastExecutingOk(scheduleId);

            // On the first run a Daily schedule looks back one day and a Weekly schedule seven
            // days from now in UTC; for example, a first weekly run covers the previous week.
            if (lastExecution == null)
            {
                switch (scheduleFrequency.InternalName)
                {
                    case "Daily":
                        return DateTime.UtcNow.AddDays(-1);
                    case "Weekly":
                        return DateTime.UtcNow.AddDays(-7);
                    default:
                        Logger.Warn("Cannot send mail with this frequency : " + scheduleFrequency.InternalName);
                        return null;
                }
            }
            else
            {
                // A found execution without a start time throws, and Execute records the run as
                // "InError".
                return lastExecution.StartTime.GetValueOrThrow("Impossible to retrieve the execution time of the last email sent.");
            }
        }
    }
}
