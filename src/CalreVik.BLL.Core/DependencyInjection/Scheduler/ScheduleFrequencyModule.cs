/*
 * Autofac module for schedule frequencies. It logs its loading, calls base.Load, and then
 * registers the frequencies record repository, the two mappers and the frequency service as single
 * shared instances.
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
    public class ScheduleFrequencyModule : Module
    {
        /// <summary>
        /// One NLog logger per module class, named after that class by GetCurrentClassLogger.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug($"Loading DI module ScheduleFrequencyModule");

            base.Load(builder);
            builder.RegisterType<ScheduleFrequenciesRecordRepository>().As<IScheduleFrequenciesRecordRepository>().SingleInstance();

            builder.RegisterType<ScheduleFrequenciesRecordDALToBLLMapper>().SingleInstance();
            builder.RegisterType<ScheduleFrequencyBLLToDTOMapper>().SingleInstance();

            builder.RegisterType<ScheduleFrequencyService>().As<IScheduleFrequencyService>().SingleInstance();
        }
    }
}
