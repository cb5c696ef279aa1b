/*
 * Registers the recycle-bin deletions repository, the record-to-business and business-to-DTO
 * mappers, and the deletion service with Autofac as single instances.
 */
using Autofac;
using CalreVik.BLL.Core.Mapping.BLLToDTO.RecycleBin;
using CalreVik.BLL.Core.Mapping.DALToBLL.RecycleBin;
using CalreVik.BLL.Core.Services.Abstractions.RecycleBin;
using CalreVik.BLL.Core.Services.RecycleBin;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.DAL.Repository;
using NLog;

namespace CalreVik.BLL.Core.DependencyInjection.RecycleBin
{
    public class DeletionModule : Module
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module DeletionModule");
            base.Load(builder);

            builder.RegisterType<DeletionsRecordRepository>().As<IDeletionsRecordRepository>().SingleInstance();

            builder.RegisterType<DeletionsRecordDALToBLLMapper>().SingleInstance();
            builder.RegisterType<DeletionBLLToDTOMapper>().SingleInstance();

            // Because the service is a singleton, the dependencies it resolves on creation stay
            // with it until the container is disposed, even those registered elsewhere with a
            // shorter lifetime.
            builder.RegisterType<DeletionService>().As<IDeletionService>().SingleInstance();
        }
    }
}
