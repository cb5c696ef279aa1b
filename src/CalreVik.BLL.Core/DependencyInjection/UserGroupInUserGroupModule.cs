/*
 * Registers the user-group-in-user-group association with Autofac: its repository and service
 * behind interfaces and two mappers by concrete type, all as singletons shared for the container's
 * lifetime.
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
    public class UserGroupInUserGroupModule : Autofac.Module
    {
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();
        
        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module " + nameof(UserGroupInUserGroupModule));
            base.Load(builder);

            // Exposed only as IUserGroupInUserGroupsRecordRepository; its one instance is handed
            // to every dependent component.
            builder.RegisterType<UserGroupInUserGroupsRecordRepository>().As<IUserGroupInUserGroupsRecordRepository>().SingleInstance();

            builder.RegisterType<UserGroupInUserGroupsRecordDALToBLLMapper>().SingleInstance(); 
            builder.RegisterType<UserGroupInUserGroupBLLToDTOMapper>().SingleInstance(); 

            // Resolved through IUserGroupInUserGroupService; a later registration of that
            // interface in another module would take precedence over this one.
            builder.RegisterType<UserGroupInUserGroupService>().As<IUserGroupInUserGroupService>().SingleInstance();
        }
    }
}
