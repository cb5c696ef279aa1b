/*
 * Registers the metadata type menu repository, both of its mappers and its service with Autofac,
 * each kept as one instance for the container's lifetime.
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
    public class MetadataTypeMenuModule : Module
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module MetadataTypeMenuModule");
            base.Load(builder);

            // Exposed only through IMetadataTypeMenusRecordRepository, so a constructor that asks
            // for the concrete repository type cannot be satisfied by this registration.
            builder.RegisterType<MetadataTypeMenusRecordRepository>().As<IMetadataTypeMenusRecordRepository>().SingleInstance();

            builder.RegisterType<MetadataTypeMenusRecordDALToBLLMapper>().SingleInstance();
            builder.RegisterType<MetadataTypeMenuBLLToDTOMapper>().SingleInstance();

            builder.RegisterType<MetadataTypeMenuService>().As<IMetadataTypeMenuService>().SingleInstance();
        }
    }
}
