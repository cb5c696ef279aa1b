/*
 * Adds, replaces, removes or immediately fires Quartz triggers for a named job, using the numeric
 * id as the trigger name. It also looks up trigger keys and running jobs. Every async scheduler
 * call is blocked on, so these methods run synchronously.
 */
using Quartz;
using Quartz.Impl.Matchers;
using NLog;

namespace CalreVik.BLL.Services.Scheduling.Execution.Extensions;

public static class SchedulerExtensions
{
    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

    public static bool ScheduleOrRescheduleJob(this IScheduler scheduler, string jobName, long? triggerId,
        IScheduleBuilder cronScheduleBuilder = null, Dictionary<string, string> triggerParamValuesByKey = null, bool forceRun = false)
    {
        if (triggerId == null)
        {
            throw new ArgumentNullException(nameof(triggerId));
        }

        var id = triggerId.ToString();
        var triggerKey = new TriggerKey(id);
        var cancelScheduleJob = cronScheduleBuilder == null;

        var jobDetail = scheduler.GetJobDetail(new JobKey(jobName));
        var jobDataMap = triggerParamValuesByKey != null ? new JobDataMap(triggerParamValuesByKey) : new JobDataMap();

        // The job fires once right away when forced, or when no schedule is given and no trigger
        // with this name exists in any group. For example, triggerId 7 with a null builder and no
        // trigger named 7 runs the job now.
        if (forceRun || (cancelScheduleJob && !scheduler.CheckExists(triggerKey).Result 
                                           && !scheduler.CheckIfJobIsPlannedInQuartz(triggerKey)))
        {
            // FavoriteMail is refused an immediate run, and the call reports false.
            if (jobName == "FavoriteMail")
            {
                Logger.Error("Impossible to start the mail sending job immediately.");
                return false;
            }
            Logger.Info($"Triggering schedule with ID {triggerKey.Name} for job {jobDetail.Result.Key}");
            scheduler.TriggerJob(jobDetail.Result.Key, jobDataMap);
            return true;
        }

        // An existing trigger with this id is removed first, so a new schedule replaces it and a
        // null builder just cancels it.
        if (scheduler.CheckExists(triggerKey).Result)
        {
            Logger.Info($"Removing schedule with ID {triggerKey.Name} from scheduler for job {jobDetail.Result.Key}");
            scheduler.UnscheduleJob(triggerKey).GetAwaiter().GetResult();
        }

        if (!cancelScheduleJob)
        {
            var triggerBuilder = TriggerBuilder.Create()
                .ForJob(jobDetail.Result.Key)
                .WithIdentity(id);

            triggerBuilder.StartNow();
            triggerBuilder.WithSchedule(cronScheduleBuilder);
            // Params go into the trigger's own data map; the jobDataMap built above is only used
            // for immediate runs.
            var trigger = triggerBuilder.Build().AddOrUpdateParams(triggerParamValuesByKey);

            Logger.Info($"Adding schedule with ID {triggerKey.Name} to scheduler for job {jobDetail.Result.Key}");        
            try
            {
                // A failure here is logged and returned as false, after the old trigger has
                // already been removed.
                scheduler.ScheduleJob(trigger).GetAwaiter().GetResult();
            }
            catch (SchedulerException e)
            {
                Logger.Error(e, $"Failed to add schedule with ID {triggerKey.Name} for job {jobDetail.Result.Key}");
                return false;
            }
        }

        return true;
    }

    public static bool CheckIfJobIsPlannedInQuartz(this IScheduler scheduler, TriggerKey triggerKey)
    {
        // Matches by name across all groups, so a same-named trigger in any group counts.
        return scheduler.GetTriggerKeys(GroupMatcher<TriggerKey>.AnyGroup()).Result.Any(t => t.Name == triggerKey.Name);
    }

    public static bool CheckIfJobIsRunningInQuartz(this IScheduler scheduler, string jobKey)
    {
        // Compares only the job key's name, not its group.
        return scheduler.GetCurrentlyExecutingJobs().Result.Any(j => j.JobDetail.Key.Name == jobKey);
    }
}
