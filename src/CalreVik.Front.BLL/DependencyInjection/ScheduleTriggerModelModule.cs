/*
 * Autofac module that maps the schedule trigger model service to its interface, one new instance
 * per resolve; the class is qualified because its namespace shares its name.
 */
using Autofac;
using CalreVik.Front.BLL.ScheduleTriggerModelService;
using NLog;

namespace CalreVik.Front.BLL.DependencyInjection
{
    public class ScheduleTriggerModelModule : Module
    {
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();
        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module TagHelperModule");
            base.Load(builder);

            builder.RegisterType<ScheduleTriggerModelService.ScheduleTriggerModelService>()
                .As<IScheduleTriggerModelService>();
        }
    }
}
