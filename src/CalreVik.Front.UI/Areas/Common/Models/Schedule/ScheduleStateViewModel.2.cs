/*
 * Tells whether one schedule can be executed, enabled or paused by asking the scheduler services
 * in Load. Until Load runs, every flag stays false.
 */
using CalreVik.BLL.Core.Services.Scheduler;
using CalreVik.Framework.DependencyInjection;

namespace CalreVik.Front.UI.Areas.Common.Models.Schedule
{
    public class ScheduleStateViewModel
    {
        public bool CanBeExecuted { get; private set; }
        public bool CanBeEnabled { get; private set; }
        public bool CanBeDisabled { get; private set; }

        public void Load(long scheduleId)
        {
            var scheduleExecutionService = DependencyLocator.Container.Resolve<IScheduleExecutionService>();
            var scheduleService = DependencyLocator.Container.Resolve<IScheduleService>();
            CanBeExecuted = scheduleExecutionService.ScheduleCanBeExecuted(scheduleId);
            CanBeEnabled = scheduleService.ScheduleCanBeEnabled(scheduleId);
            // CanBeDisabled is filled from the pause check.
            CanBeDisabled = scheduleService.ScheduleCanBePaused(scheduleId);
        }
    }
}
