/*
 * Wires user role association data access, mapping and the user role service into Autofac, all
 * created once and shared.
 */
using CalreVik.BLL.Core.Mapping.BLLToDTO;
using CalreVik.BLL.Core.Mapping.DALToBLL;
using Autofac;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Security.Associations;
using CalreVik.DAL.Repository;
using CalreVik.DAL.Repository.Abstractions;

namespace CalreVik.BLL.Core.DependencyInjection
{
    public class UserRoleModule : Autofac.Module
    {
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();
        
        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module " + nameof(UserRoleModule));
            base.Load(builder);

            // Exposed only as IUserRolesRecordRepository; being a singleton, its one instance is
            // captured by every component that depends on it.
            builder.RegisterType<UserRolesRecordRepository>().As<IUserRolesRecordRepository>().SingleInstance();

            builder.RegisterType<UserRolesRecordDALToBLLMapper>().SingleInstance(); 
            builder.RegisterType<UserRoleBLLToDTOMapper>().SingleInstance(); 

            builder.RegisterType<UserRoleService>().As<IUserRoleService>().SingleInstance();
        }
    }
}
