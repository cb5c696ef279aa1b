/*
 * Registers the metadata category repository, its two mappers and its service with Autofac, each
 * as one shared instance.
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
    public class MetadataCategoryModule : Module
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module MetadataCategoryModule");
            base.Load(builder);

            // As<IMetadataCategoriesRecordRepository> replaces the default self-registration, so
            // only the interface resolves. SingleInstance creates the repository on its first
            // request and returns that object afterwards.
            builder.RegisterType<MetadataCategoriesRecordRepository>().As<IMetadataCategoriesRecordRepository>().SingleInstance();

            builder.RegisterType<MetadataCategoriesRecordDALToBLLMapper>().SingleInstance();
            builder.RegisterType<MetadataCategoryBLLToDTOMapper>().SingleInstance();

            builder.RegisterType<MetadataCategoryService>().As<IMetadataCategoryService>().SingleInstance();
        }
    }
}
