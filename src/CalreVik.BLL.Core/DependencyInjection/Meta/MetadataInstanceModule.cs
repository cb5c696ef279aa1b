/*
 * Registers the metadata instance components as Autofac singletons. These are the metadata record
 * repository, the mapper from records to business objects, the mapper from business objects to
 * DTOs, and the metadata instance service.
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
    public class MetadataInstanceModule : Module
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module MetadataInstanceModule");
            base.Load(builder);

            builder.RegisterType<MetadataRecordRepository>().As<IMetadataRecordRepository>().SingleInstance();

            builder.RegisterType<MetadataRecordDALToBLLMapper>().SingleInstance();
            builder.RegisterType<MetadataInstanceBLLToDTOMapper>().SingleInstance();

            // Only IMetadataInstanceService resolves to this service; MetadataInstanceService
            // itself is not exposed.
            builder.RegisterType<MetadataInstanceService>().As<IMetadataInstanceService>().SingleInstance();
        }
    }
}
