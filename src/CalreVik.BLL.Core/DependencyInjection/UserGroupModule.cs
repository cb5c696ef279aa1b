/*
 * Adds the user group repository, two mappers and the user group service to Autofac, each built
 * once per container and shared.
 */
using CalreVik.BLL.Core.Mapping.BLLToDTO;
using CalreVik.BLL.Core.Mapping.DALToBLL;
using CalreVik.BLL.Core.Services.Security;
using CalreVik.DAL.Repository;
using CalreVik.DAL.Repository.Abstractions;
using Autofac;
using CalreVik.BLL.Core.Services.Abstractions;

namespace CalreVik.BLL.Core.DependencyInjection
{
    public class UserGroupModule : Autofac.Module
    {
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();
        
        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module " + nameof(UserGroupModule));
            base.Load(builder);

            // Exposed only as IUserGroupsRecordRepository; as a singleton, the one repository
            // instance is used by every consumer, including concurrent ones.
            builder.RegisterType<UserGroupsRecordRepository>().As<IUserGroupsRecordRepository>().SingleInstance();

            builder.RegisterType<UserGroupsRecordDALToBLLMapper>().SingleInstance(); 
            builder.RegisterType<UserGroupBLLToDTOMapper>().SingleInstance(); 

            builder.RegisterType<UserGroupService>().As<IUserGroupService>().SingleInstance();
        }
    }
}
