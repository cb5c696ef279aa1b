/*
 * Registers the metadata type components as Autofac singletons. The repository and service are
 * reachable through their interfaces and the two mappers through their concrete types.
 */
using Autofac;
using CalreVik.BLL.Core.Mapping.BLLToDTO;
using CalreVik.BLL.Core.Mapping.DALToBLL;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Meta;
using CalreVik.DAL.Repository;
using CalreVik.DAL.Repository.Abstractions;
using NLog;

namespace CalreVik.BLL.Core.DependencyInjection.Meta
{
    public class MetadataTypeModule : Module
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module MetadataTypeModule");
            base.Load(builder);

            builder.RegisterType<MetadataTypesRecordRepository>().As<IMetadataTypesRecordRepository>().SingleInstance();

            builder.RegisterType<MetadataTypesRecordDALToBLLMapper>().SingleInstance();
            builder.RegisterType<MetadataTypeBLLToDTOMapper>().SingleInstance();

            // If the service's constructor needs a type that no loaded module registers,
            // resolution throws when IMetadataTypeService is first requested.
            builder.RegisterType<MetadataTypeService>().As<IMetadataTypeService>().SingleInstance();
        }
    }
}
