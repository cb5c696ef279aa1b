/*
 * Wires the role feature into an Autofac container: a record repository, two mappers and a
 * service, each created once per container and shared by every component that asks for it.
 */
using Autofac;
using CalreVik.BLL.Core.Mapping.BLLToDTO;
using CalreVik.BLL.Core.Mapping.DALToBLL;
using CalreVik.DAL.Repository;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Security;

namespace CalreVik.BLL.Core.DependencyInjection
{
    public class RoleModule : Autofac.Module
    {
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();
        
        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module " + nameof(RoleModule));
            base.Load(builder);

            builder.RegisterType<RolesRecordRepository>().As<IRolesRecordRepository>().SingleInstance();

            builder.RegisterType<RolesRecordDALToBLLMapper>().SingleInstance(); 
            builder.RegisterType<RoleBLLToDTOMapper>().SingleInstance(); 

            // Registered only under IRoleService, so consumers must request the interface; the
            // concrete RoleService type cannot be resolved on its own.
            builder.RegisterType<RoleService>().As<IRoleService>().SingleInstance();
        }
    }
}
