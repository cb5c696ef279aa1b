/*
 * Autofac module for schedule settings. It registers the settings record repository, two mappers
 * and the setting service, and each one is created once and shared by every component that
 * resolves it.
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
    public class ScheduleSettingModule : Module
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug($"Loading DI module ScheduleSettingModule");
            base.Load(builder);
            builder.RegisterType<ScheduleSettingsRecordRepository>().As<IScheduleSettingsRecordRepository>().SingleInstance();

            builder.RegisterType<ScheduleSettingsDALToBLLMapper>().SingleInstance();
            builder.RegisterType<ScheduleSettingBLLToDTOMapper>().SingleInstance();

            // This registration exposes ScheduleSettingService only under IScheduleSettingService.
            builder.RegisterType<ScheduleSettingService>().As<IScheduleSettingService>().SingleInstance();
        }
    }
}
