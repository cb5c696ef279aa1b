/*
 * Autofac module for start pages. Load logs at debug level, then registers the start-pages record
 * repository, the DAL-to-BLL and BLL-to-DTO mappers, and StartPageService, all SingleInstance.
 */
using Autofac;
using CalreVik.BLL.Core.Mapping.BLLToDTO.StartPages;
using CalreVik.BLL.Core.Mapping.DALToBLL.StartPages;
using CalreVik.BLL.Core.Services.Abstractions.StartPages;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.DAL.Repository;
using NLog;

namespace CalreVik.BLL.Core.DependencyInjection.StartPages
{
    public class StartPageModule : Module
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug($"Loading DI module StartPageModule");
            base.Load(builder);
            builder.RegisterType<StartPagesRecordRepository>().As<IStartPagesRecordRepository>().SingleInstance();
            builder.RegisterType<StartPagesRecordDALToBLLMapper>().SingleInstance();
            builder.RegisterType<StartPageBLLToDTOMapper>().SingleInstance();

            // Only IStartPageService is exposed for the service. The two mappers remain resolvable
            // by their concrete types.
            builder.RegisterType<StartPageService>().As<IStartPageService>().SingleInstance();
        }
    }
}
