/*
 * Registers with Autofac the components for application feature menus: the repository under
 * IApplicationFeatureMenusRecordRepository, the DAL-to-BLL and BLL-to-DTO mappers under their own
 * concrete types, and the service under IApplicationFeatureMenuService. Every registration is
 * SingleInstance, so the container hands out one shared object per type.
 */
using Autofac;
using CalreVik.BLL.Core.Mapping.BLLToDTO.Features;
using CalreVik.BLL.Core.Mapping.DALToBLL.Features;
using CalreVik.BLL.Core.Services.Features;
using CalreVik.DAL.Repository;
using CalreVik.Framework.DAL.StoredProcedureExecution;
using CalreVik.Framework.DependencyInjection;
using NLog;
using Module = Autofac.Module;

namespace CalreVik.BLL.Core.DependencyInjection
{
    public class ApplicationFeatureMenuModule : Module
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        protected override void Load(Autofac.ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module ApplicationFeatureMenuModule");
            base.Load(builder);

            //Register DAL services
            builder.RegisterType<ApplicationFeatureMenusRecordRepository>()
                .As<DAL.Repository.Abstractions.IApplicationFeatureMenusRecordRepository>().SingleInstance();

            //Register DAL to BLL Mappers
            builder.RegisterType<ApplicationFeatureMenusRecordDALToBLLMapper>().SingleInstance();

            //Register BLL to DTO Mappers
            builder.RegisterType<ApplicationFeatureMenuBLLToDTOMapper>().SingleInstance();

            // Register BLL services
            builder.RegisterType<ApplicationFeatureMenuService>().As<Core.Services.Abstractions.IApplicationFeatureMenuService>().SingleInstance();

        }
    }
}
