/*
 * Autofac module for statistic contexts. Load logs at debug level, calls base.Load, then registers
 * the contexts record repository, two mappers and the context service as single shared instances.
 */
using Autofac;
using NLog;
using CalreVik.BLL.Core.Mapping.BLLToDTO.Statistic;
using CalreVik.BLL.Core.Mapping.DALToBLL.Statistic;
using CalreVik.BLL.Core.Services.Statistic;
using CalreVik.BLL.Core.Services.Abstractions.Statistic;
using CalreVik.DAL.Repository;
using CalreVik.DAL.Repository.Abstractions;

namespace CalreVik.BLL.Core.DependencyInjection.Statistic
{
    public class ContextModule : Module
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug($"Loading DI module ContextModule");
            base.Load(builder);

            builder.RegisterType<ContextsRecordRepository>().As<IContextsRecordRepository>().SingleInstance();
            builder.RegisterType<ContextRecordDALToBLLMapper>().SingleInstance();
            builder.RegisterType<ContextBLLToDTOMapper>().SingleInstance();
            // ContextService is reachable only as IContextService. The repository likewise
            // resolves only as IContextsRecordRepository.
            builder.RegisterType<ContextService>().As<IContextService>().SingleInstance();
        }
    }
}
