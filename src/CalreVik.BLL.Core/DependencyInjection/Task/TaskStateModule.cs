/*
 * Autofac module for task states. It registers the task-states record repository, its DAL-to-BLL
 * and BLL-to-DTO mappers, and the state service, each created once and shared for the container's
 * lifetime.
 */
using Autofac;
using CalreVik.BLL.Core.Mapping.BLLToDTO.Task;
using CalreVik.BLL.Core.Mapping.DALToBLL.Task;
using CalreVik.BLL.Core.Services.Abstractions.Task;
using CalreVik.BLL.Core.Services.Task;
using CalreVik.DAL.Repository.Tasks;
using CalreVik.DAL.Repository.Abstractions;
using NLog;

namespace CalreVik.BLL.Core.DependencyInjection.Task
{
    public class TaskStateModule : Module
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug($"Loading DI module TaskStateModule");
            base.Load(builder);
            builder.RegisterType<TaskStatesRecordRepository>().As<ITaskStatesRecordRepository>().SingleInstance();

            builder.RegisterType<TaskStatesRecordDALToBLLMapper>().SingleInstance();
            builder.RegisterType<TaskStateBLLToDTOMapper>().SingleInstance();

            // Consumers depend on ITaskStateService. The mappers above have no interface and are
            // requested by concrete type.
            builder.RegisterType<TaskStateService>().As<ITaskStateService>().SingleInstance();
        }
    }
}
