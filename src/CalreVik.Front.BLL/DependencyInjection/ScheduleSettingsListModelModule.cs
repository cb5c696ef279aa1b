/*
 * Autofac module mapping IScheduleSettingsListModelService to ScheduleSettingsListModelService,
 * logging a debug line when the container loads it.
 */
using Autofac;
using CalreVik.Front.BLL.Schedule;
using NLog;

namespace CalreVik.Front.BLL.DependencyInjection
{
    public class ScheduleSettingsListModelModule : Autofac.Module
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        
        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module " + nameof(ScheduleSettingsListModelModule));
            base.Load(builder);
            // Per-dependency by default: a fresh instance per resolve, reachable only through the
            // interface.
            builder.RegisterType<ScheduleSettingsListModelService>().As<IScheduleSettingsListModelService>();
        }
    }
}
