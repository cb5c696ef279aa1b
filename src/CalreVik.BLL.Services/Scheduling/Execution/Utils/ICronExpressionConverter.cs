using CalreVik.BLL.Core.Entities.Scheduler;
using Quartz;

namespace CalreVik.BLL.Services.Scheduling.Execution.Utils
{
    /// <summary>
    /// Service to convert mw cron expressions into Quarzt format
    ///
    /// Their format is very slightly different as the complement character
    /// must be properly placed
    /// from https://help.quartz-scheduler.net/en/Tutorial/ExpressionBasics/SpecialChars.html
    ///
    /// 1st char : seconds
    /// 2nd char : minutes
    /// 3rd char : hours
    ///
    /// 4th char : day of month
    /// 5th char : month
    /// 6th char : day of week
    ///
    /// 7th char : year (optional)
    ///
    /// difference between C# CronExpressionDescriptor and Quartz, notably :
    ///
    /// C# CronExpressionDescriptor : 0 or 1 at beginning, but optional with the set ...
    /// Quartz : no 0 or 1 at beginning, the set is not optional
    ///
    /// The methods allow to create using a Trigger or a triggerId
    /// The Trigger method will check if there is a linked MonthlyScheduleTrigger and then convert it
    /// otherwise it will take the property MwCronExpression and convert it ...
    /// </summary>
    public interface ICronExpressionConverter
    {
        /// <summary>
        /// Uses a linked monthly trigger when there is one, otherwise the stored cron expression.
        /// </summary>
        CronScheduleBuilder BuildFromTrigger(ScheduleTrigger scheduleTrigger);

        /// <summary>
        /// The id is nullable; this overload loads the trigger itself before building.
        /// </summary>
        CronScheduleBuilder BuildFromTrigger(long? scheduleTriggerId);

    }
}
