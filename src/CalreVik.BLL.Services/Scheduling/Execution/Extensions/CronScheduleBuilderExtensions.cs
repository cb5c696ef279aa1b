/*
 * Turns a Quartz cron schedule builder back into its cron expression text by building a throwaway
 * trigger and reading its expression.
 */
using Quartz;

namespace CalreVik.BLL.Services.Scheduling.Execution.Extensions;

public static class CronScheduleBuilderExtensions
{
    public static string ToCronString(this CronScheduleBuilder cronSchedule)
    {
        var trigger = (ICronTrigger)TriggerBuilder.Create().WithSchedule(cronSchedule).Build();
        return trigger.CronExpressionString;
    }

}
