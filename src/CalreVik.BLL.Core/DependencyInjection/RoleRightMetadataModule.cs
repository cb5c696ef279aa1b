/*
 * Registers role right metadata support with Autofac: a repository behind
 * IRoleRightMetadataRecordRepository, two mappers under their own types and a service behind
 * IRoleRightMetadataService, all single shared instances.
 */
using CalreVik.BLL.Core.Mapping.BLLToDTO;
using CalreVik.BLL.Core.Mapping.DALToBLL;
using Autofac;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.DAL.Repository;
using CalreVik.BLL.Core.Services.Security;
using CalreVik.DAL.Repository.Abstractions;

namespace CalreVik.BLL.Core.DependencyInjection
{
    public class RoleRightMetadataModule : Autofac.Module
    {
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();
        
        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module " + nameof(RoleRightMetadataModule));
            base.Load(builder);

            builder.RegisterType<RoleRightMetadataRecordRepository>().As<IRoleRightMetadataRecordRepository>().SingleInstance();

            builder.RegisterType<RoleRightMetadataRecordDALToBLLMapper>().SingleInstance(); 
            builder.RegisterType<RoleRightMetadataBLLToDTOMapper>().SingleInstance(); 

            // Because the service is a single instance, whatever it receives through its
            // constructor is captured once and kept for as long as the container lives.
            builder.RegisterType<RoleRightMetadataService>().As<IRoleRightMetadataService>().SingleInstance();
        }
    }
}
