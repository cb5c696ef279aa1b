/*
 * Autofac module for tasks. Load logs its start, then registers the tasks record repository, which
 * comes from the CalreVik.DAL.Repository.Tasks namespace. It also registers the two mappers and
 * the task service as single shared instances.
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
    public class TaskModule : Module
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug($"Loading DI module TaskModule");
            base.Load(builder);
            builder.RegisterType<TasksRecordRepository>().As<ITasksRecordRepository>().SingleInstance();

            builder.RegisterType<TasksDALToBLLMapper>().SingleInstance();
            builder.RegisterType<TaskBLLToDTOMapper>().SingleInstance();

            // TaskService is exposed only under ITaskService. Asking for the concrete class would
            // not resolve.
            builder.RegisterType<TaskService>().As<ITaskService>().SingleInstance();
        }
    }
}
