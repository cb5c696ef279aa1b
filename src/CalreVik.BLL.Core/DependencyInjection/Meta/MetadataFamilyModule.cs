/*
 * Registers the metadata family components with Autofac. The repository and service sit behind
 * their interfaces and the record-to-business and business-to-DTO mappers are under their own
 * types. All are single-instance.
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
    public class MetadataFamilyModule : Module
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module MetadataFamilyModule");
            // The order of the registrations below only matters if a type is registered twice, in
            // which case the later registration is the one resolved.
            base.Load(builder);

            builder.RegisterType<MetadataFamiliesRecordRepository>().As<IMetadataFamiliesRecordRepository>().SingleInstance();

            builder.RegisterType<MetadataFamiliesRecordDALToBLLMapper>().SingleInstance();
            builder.RegisterType<MetadataFamilyBLLToDTOMapper>().SingleInstance();

            builder.RegisterType<MetadataFamilyService>().As<IMetadataFamilyService>().SingleInstance();
        }
    }
}
