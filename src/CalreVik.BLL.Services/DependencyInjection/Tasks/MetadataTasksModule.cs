/*
 * Registers the metadata task management service and the task right service, each behind its
 * interface with Autofac's default lifetime, so a host that loads this one module gets both
 * registrations.
 */
using Autofac;
using CalreVik.BLL.Services.Tasks;
using CalreVik.BLL.Services.Tasks.TaskRight;
using NLog;

namespace CalreVik.BLL.Services.DependencyInjection.Tasks
{
    public class MetadataTasksModule : Module
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug($"Loading DI module {nameof(MetadataTasksModule)}");

            base.Load(builder);

            builder.RegisterType<MetadataTasksManagementService>()
                .As<IMetadataTasksManagementService>();

            builder.RegisterType<TaskRightService>()
                .As<ITaskRightService>();
        }
    }
}
