/*
 * Autofac module for schedule execution results. It registers the results record repository, two
 * mappers and the result service, each SingleInstance, so every resolution in the container
 * returns the same object.
 */
using Autofac;
using CalreVik.BLL.Core.Mapping.BLLToDTO.Scheduler;
using CalreVik.BLL.Core.Mapping.DALToBLL.Scheduler;
using CalreVik.BLL.Core.Services.Scheduler;
using CalreVik.DAL.Repository;
using CalreVik.DAL.Repository.Abstractions;
using NLog;

namespace CalreVik.BLL.Core.DependencyInjection.Scheduler
{
    public class ScheduleExecutionResultModule : Module
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug($"Loading DI module ScheduleExecutionResultModule");
            base.Load(builder);
            // The repository is keyed by its interface, so a second registration of
            // IScheduleExecutionResultsRecordRepository elsewhere would take precedence over this
            // one by Autofac's last-wins default.
            builder.RegisterType<ScheduleExecutionResultsRecordRepository>().As<IScheduleExecutionResultsRecordRepository>().SingleInstance();

            builder.RegisterType<ScheduleExecutionResultsRecordDALToBLLMapper>().SingleInstance();
            builder.RegisterType<ScheduleExecutionResultBLLToDTOMapper>().SingleInstance();

            builder.RegisterType<ScheduleExecutionResultService>().As<IScheduleExecutionResultService>().SingleInstance();
        }
    }
}
