/*
 * Registers the metadata states-history repository, its two mappers and its service in the
 * container when the module loads. Each is a single instance, so whatever fields these objects
 * hold are shared by every consumer.
 */
using Autofac;
using CalreVik.BLL.Core.Mapping.BLLToDTO.Workflows;
using CalreVik.BLL.Core.Mapping.DALToBLL.Workflows;
using CalreVik.BLL.Core.Services.Abstractions.Workflows;
using CalreVik.BLL.Core.Services.Workflows;
using CalreVik.DAL.Repository;
using CalreVik.DAL.Repository.Abstractions;

namespace CalreVik.BLL.Core.DependencyInjection.Workflows
{
    /// <summary>
    /// Registers the repository, mappers and service of this kind of entity.
    /// </summary>
    public class MetadataStatesHistoryModule : Module
    {
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            // Debug-level trace of the module loading.
            Logger.Debug("Loading DI module " + nameof(MetadataStatesHistoryModule));
            base.Load(builder);

            // Exposed only through IMetadataStatesHistoriesRecordRepository.
            builder.RegisterType<MetadataStatesHistoriesRecordRepository>().As<IMetadataStatesHistoriesRecordRepository>().SingleInstance();
            builder.RegisterType<MetadataStatesHistoriesRecordDALToBLLMapper>().SingleInstance();
            // Resolvable only by its class type, as is the mapper above.
            builder.RegisterType<MetadataStatesHistoryBLLToDTOMapper>().SingleInstance();
            builder.RegisterType<MetadataStatesHistoryService>().As<IMetadataStatesHistoryService>().SingleInstance();
        }
    }
}
