/*
 * When the module is loaded, registers the metadata visibility option repository and service
 * behind their interfaces and the two mappers as their own types. All four are single instances
 * shared for the lifetime of the container.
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
    public class MetadataVisibilityOptionModule : Module
    {
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            // Appears only when Debug logging is enabled.
            Logger.Debug("Loading DI module " + nameof(MetadataVisibilityOptionModule));
            base.Load(builder);

            builder.RegisterType<MetadataVisibilityOptionsRecordRepository>().As<IMetadataVisibilityOptionsRecordRepository>().SingleInstance();
            // No interface is given, so this mapper and the one below are requested by class type.
            builder.RegisterType<MetadataVisibilityOptionsRecordDALToBLLMapper>().SingleInstance();
            builder.RegisterType<MetadataVisibilityOptionBLLToDTOMapper>().SingleInstance();
            builder.RegisterType<MetadataVisibilityOptionService>().As<IMetadataVisibilityOptionService>().SingleInstance();
        }
    }
}
