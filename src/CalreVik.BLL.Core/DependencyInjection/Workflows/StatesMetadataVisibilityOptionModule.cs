/*
 * Registers the StatesMetadataVisibilityOption repository, both mappers and the service with
 * Autofac when the module is loaded. All four are single instances; the repository and service are
 * exposed only by interface and the mappers only by class.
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
    public class StatesMetadataVisibilityOptionModule : Module
    {
        /// <summary>
        /// Class-wide static logger, used once per Load call.
        /// </summary>
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module " + nameof(StatesMetadataVisibilityOptionModule));
            // Called before this module adds its own registrations.
            base.Load(builder);

            builder.RegisterType<StatesMetadataVisibilityOptionsRecordRepository>().As<IStatesMetadataVisibilityOptionsRecordRepository>().SingleInstance();
            builder.RegisterType<StatesMetadataVisibilityOptionsRecordDALToBLLMapper>().SingleInstance();
            builder.RegisterType<StatesMetadataVisibilityOptionBLLToDTOMapper>().SingleInstance();
            // Every IStatesMetadataVisibilityOptionService resolution returns this one object.
            builder.RegisterType<StatesMetadataVisibilityOptionService>().As<IStatesMetadataVisibilityOptionService>().SingleInstance();
        }
    }
}
