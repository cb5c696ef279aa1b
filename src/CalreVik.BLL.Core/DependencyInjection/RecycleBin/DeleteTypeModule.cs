/*
 * Registers the recycle-bin delete type repository, its two mappers and its service with Autofac,
 * each as a single shared instance. The repository and service are reachable through their
 * interfaces only.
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
    public class DeleteTypeModule : Module
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module DeleteTypeModule");
            base.Load(builder);

            // Every component that resolves IDeleteTypesRecordRepository from this container
            // shares this one instance.
            builder.RegisterType<DeleteTypesRecordRepository>().As<IDeleteTypesRecordRepository>().SingleInstance();

            builder.RegisterType<DeleteTypesRecordDALToBLLMapper>().SingleInstance();
            builder.RegisterType<DeleteTypeBLLToDTOMapper>().SingleInstance();

            builder.RegisterType<DeleteTypeService>().As<IDeleteTypeService>().SingleInstance();
        }
    }
}
