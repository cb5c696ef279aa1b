/*
 * Registers the user-in-user-group association with Autofac: a singleton repository, mappers and
 * service, plus the UserInUserGroup entity type itself under a different lifetime.
 */
using CalreVik.BLL.Core.Mapping.BLLToDTO;
using CalreVik.BLL.Core.Mapping.DALToBLL;
using Autofac;
using CalreVik.BLL.Core.Entities.Security.Associations;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Security.Associations;
using CalreVik.DAL.Repository;
using CalreVik.DAL.Repository.Abstractions;

namespace CalreVik.BLL.Core.DependencyInjection
{
    public class UserInUserGroupModule : Autofac.Module
    {
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();
        
        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module " + nameof(UserInUserGroupModule));
            base.Load(builder);

            builder.RegisterType<UserInUserGroupsRecordRepository>().As<IUserInUserGroupsRecordRepository>().SingleInstance();

            // Both mappers resolve by concrete type and are shared; only the repository and
            // service use interfaces.
            builder.RegisterType<UserInUserGroupsRecordDALToBLLMapper>().SingleInstance(); 
            builder.RegisterType<UserInUserGroupBLLToDTOMapper>().SingleInstance(); 

            builder.RegisterType<UserInUserGroupService>().As<IUserInUserGroupService>().SingleInstance(); 
            
            // No lifetime is given, so Autofac's default applies: a new UserInUserGroup is
            // constructed for every resolve or injection, requested by its own type.
            builder.RegisterType<UserInUserGroup>(); 
        }
    }
}
