/*
 * Registers with Autofac the components for application features: the repository under
 * IApplicationFeaturesRecordRepository, the two mappers under their concrete types, and the
 * service under IApplicationFeatureService. All of them are SingleInstance, so each is created
 * once per container and shared by every consumer.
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
    public class ApplicationFeatureModule : Module
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        protected override void Load(Autofac.ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module ApplicationFeatureModule");
            base.Load(builder);

            //Register DAL services
            builder.RegisterType<ApplicationFeaturesRecordRepository>()
                .As<DAL.Repository.Abstractions.IApplicationFeaturesRecordRepository>().SingleInstance();

            //Register DAL to BLL Mappers
            builder.RegisterType<ApplicationFeaturesRecordDALToBLLMapper>().SingleInstance();

            //Register BLL to DTO Mappers
            builder.RegisterType<ApplicationFeatureBLLToDTOMapper>().SingleInstance();

            // Register BLL services
            builder.RegisterType<ApplicationFeatureService>().As<Core.Services.Abstractions.IApplicationFeatureService>().SingleInstance();

        }
    }
}
