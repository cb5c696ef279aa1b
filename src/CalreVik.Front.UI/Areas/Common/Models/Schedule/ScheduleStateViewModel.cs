/*
 * Reports which actions a schedule allows. Load resolves the execution and schedule services from
 * the static container and asks each about the given id.
 */
using Autofac;
using CalreVik.BLL.Core.Services.Scheduler;
using CalreVik.Framework.DependencyInjection;

namespace CalreVik.Front.UI.Areas.Common.Models.Schedule
{
    public class ScheduleStateViewModel
    {
        public void Load(long scheduleId)
        {
            var scheduleExecutionService = DependencyLocator.Container.Resolve<IScheduleExecutionService>();
            var scheduleService = DependencyLocator.Container.Resolve<IScheduleService>();

            CanBeExecuted = scheduleExecutionService.ScheduleCanBeExecuted(scheduleId);
            CanBeEnabled = scheduleService.ScheduleCanBeEnabled(scheduleId);
            CanBeDisabled = scheduleService.ScheduleCanBePaused(scheduleId);
        }

        /// <summary>
        /// All three stay false until Load runs, and CanBeDisabled comes from the pause check.
        /// </summary>
        public bool CanBeExecuted { get; private set; }
        public bool CanBeEnabled { get; private set; }
        public bool CanBeDisabled { get; private set; }
    }
}
