/*
 * Registers the user group role association with Autofac: its record repository, a DAL-to-BLL and
 * a BLL-to-DTO mapper, and its service, all single instances.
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
    public class UserGroupRoleModule : Autofac.Module
    {
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();
        
        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module " + nameof(UserGroupRoleModule));
            base.Load(builder);

            builder.RegisterType<UserGroupRolesRecordRepository>().As<IUserGroupRolesRecordRepository>().SingleInstance();

            // The mappers have no As clause, so they are available only under their own class
            // types.
            builder.RegisterType<UserGroupRolesRecordDALToBLLMapper>().SingleInstance(); 
            builder.RegisterType<UserGroupRoleBLLToDTOMapper>().SingleInstance(); 

            // Available only through IUserGroupRoleService, never as the concrete class.
            builder.RegisterType<UserGroupRoleService>().As<IUserGroupRoleService>().SingleInstance();
        }
    }
}
