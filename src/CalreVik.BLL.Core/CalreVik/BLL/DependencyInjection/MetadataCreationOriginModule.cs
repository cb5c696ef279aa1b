/*
 * Registers the metadata creation origin repository, its two mappers and its service with an
 * Autofac container, each as one shared instance. The repository and the service are resolved
 * through their interfaces, and the mappers by their concrete types.
 */
using Autofac;
using CalreVik.BLL.Core.Mapping.BLLToDTO;
using CalreVik.BLL.Core.Mapping.DALToBLL;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Meta;
using CalreVik.DAL.Repository;
using CalreVik.DAL.Repository.Abstractions;
using NLog;

namespace CalreVik.BLL.DependencyInjection
{
    public class MetadataCreationOriginModule : Autofac.Module
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module " + nameof(MetadataCreationOriginModule));

            base.Load(builder);

            builder.RegisterType<MetadataCreationOriginsRecordRepository>()
                .As<IMetadataCreationOriginsRecordRepository>()
                .SingleInstance();

            // Neither mapper is registered with `.As<>()`, so anything that needs one must depend
            // on the concrete class.
            builder.RegisterType<MetadataCreationOriginsRecordDALToBLLMapper>()
                .SingleInstance();

            builder.RegisterType<MetadataCreationOriginBLLToDTOMapper>()
                .SingleInstance();

            builder.RegisterType<MetadataCreationOriginService>()
                .As<IMetadataCreationOriginService>()
                .SingleInstance();
        }
    }
}
