/*
 * Tests the ScheduleOrRescheduleJob extension against a real in-memory Quartz scheduler that is
 * never started, so no trigger fires while it is inspected. Every test builds its own scheduler
 * holding one job and shuts it down in finally. The trigger is keyed by the numeric id passed in.
 * A schedule builder adds or replaces that trigger, no builder removes it, and a schedule that can
 * never fire returns false. The last test checks the argument rules of the monthly cron builder.
 */
using CalreVik.BLL.Services.Scheduling.Execution.Extensions;
using CalreVik.BLL.Services.Scheduling.Execution.Utils;
using Quartz;
using Quartz.Impl;
using Xunit;

namespace CalreVik.Tests.BLLServices
{
    public class SchedulingTriggerTests
    {
        private sealed class NoOpJob : IJob
        {
            /// <summary>
            /// Finishes at once; the job only needs a type to register under the name.
            /// </summary>
            public Task Execute(IJobExecutionContext context) => Task.CompletedTask;
        }

        /// <summary>
        /// Quartz keeps schedulers by instance name, so the Guid suffix stops tests from sharing a
        /// scheduler. One worker thread is enough because nothing runs.
        /// </summary>
        private static async Task<IScheduler> NewSchedulerWithJob(string jobName)
        {
            var properties = new System.Collections.Specialized.NameValueCollection
            {
                ["quartz.scheduler.instanceName"] = "BLLServicesTests-" + Guid.NewGuid(),
                ["quartz.threadPool.threadCount"] = "1"
            };
            var scheduler = await new StdSchedulerFactory(properties).GetScheduler();
            await scheduler.AddJob(JobSchedulingHelper.CreateJob<NoOpJob>(jobName), true);
            return scheduler;
        }

        [Fact]
        public async Task A_schedule_is_added_replaced_and_cancelled_by_trigger_id()
        {
            var scheduler = await NewSchedulerWithJob("Connectivity");
            try
            {
                var daily = CronScheduleBuilder.DailyAtHourAndMinute(9, 30);
                Assert.True(scheduler.ScheduleOrRescheduleJob("Connectivity", 42, daily,
                    new Dictionary<string, string> { ["scheduleId"] = "7" }));

                // The id 42 becomes the trigger name, in the default group.
                var trigger = (ICronTrigger)await scheduler.GetTrigger(new TriggerKey("42"));
                // A Quartz cron string reads seconds, minutes, hours, day of month, month, day of
                // week, so daily at 9:30 reads "0 30 9 ? * *".
                Assert.Equal("0 30 9 ? * *", trigger.CronExpressionString);
                // Entries of the extra dictionary are stored in the trigger's JobDataMap.
                Assert.Equal("7", trigger.JobDataMap.GetString("scheduleId"));

                // A new builder for the same id replaces the trigger instead of adding a second one.
                var monthly = CronScheduleCustomBuilder.MonthlyOnMultipleFirstDaysAndHourAndMinute(new[] { DayOfWeek.Monday }, 8, 0);
                scheduler.ScheduleOrRescheduleJob("Connectivity", 42, monthly);
                var triggers = await scheduler.GetTriggersOfJob(new JobKey("Connectivity"));
                Assert.Single(triggers);
                // "MON#1" stands for the first Monday of each month, here at 8:00.
                Assert.Equal("0 0 8 ? * MON#1", ((ICronTrigger)triggers.Single()).CronExpressionString);

                // No builder means cancel: the trigger goes away.
                scheduler.ScheduleOrRescheduleJob("Connectivity", 42);
                Assert.False(await scheduler.CheckExists(new TriggerKey("42")));
            }
            finally
            {
                await scheduler.Shutdown();
            }
        }

        [Fact]
        public async Task A_schedule_that_never_fires_is_not_added_and_reported_as_not_scheduled()
        {
            var scheduler = await NewSchedulerWithJob("Connectivity");
            try
            {
                // This cron expression's only firing time already lies in the past. The call
                // returns false and stores no trigger.
                Assert.False(scheduler.ScheduleOrRescheduleJob("Connectivity", 43, CronScheduleBuilder.CronSchedule("0 0 9 1 1 ? 2000")));
                Assert.False(await scheduler.CheckExists(new TriggerKey("43")));
            }
            finally
            {
                await scheduler.Shutdown();
            }
        }

        [Fact]
        public async Task Favorite_mail_job_is_never_run_on_demand_and_a_missing_trigger_id_is_refused()
        {
            var scheduler = await NewSchedulerWithJob("FavoriteMail");
            try
            {
                // forceRun is refused for this job name: the call returns false and leaves no
                // trigger behind.
                Assert.False(scheduler.ScheduleOrRescheduleJob("FavoriteMail", 5, forceRun: true));
                Assert.Empty(await scheduler.GetTriggersOfJob(new JobKey("FavoriteMail")));
                // A null trigger id throws ArgumentNullException.
                Assert.Throws<ArgumentNullException>(() => scheduler.ScheduleOrRescheduleJob("FavoriteMail", null));
            }
            finally
            {
                await scheduler.Shutdown();
            }
        }

        [Fact]
        public void Monthly_schedule_needs_at_least_one_day_and_a_valid_hour()
        {
            // Assert.Throws matches the exact type, so an empty day list must throw
            // ArgumentNullException itself. Hour 24 is outside 0 to 23 and must throw the plain
            // ArgumentException.
            Assert.Throws<ArgumentNullException>(() => CronScheduleCustomBuilder.MonthlyOnMultipleFirstDaysAndHourAndMinute(new List<DayOfWeek>(), 9, 0));
            Assert.Throws<ArgumentException>(() => CronScheduleCustomBuilder.MonthlyOnMultipleFirstDaysAndHourAndMinute(new[] { DayOfWeek.Friday }, 24, 0));
        }
    }
}
