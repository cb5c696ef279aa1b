/*
 * Registers the user record repository, the user mappers and the user service with Autofac, each
 * as a single instance for the container's lifetime.
 */
using CalreVik.BLL.Core.Mapping.BLLToDTO;
using CalreVik.BLL.Core.Mapping.DALToBLL;
using CalreVik.BLL.Core.Services.Users;
using CalreVik.DAL.Repository;
using CalreVik.DAL.Repository.Abstractions;
using Autofac;
using CalreVik.BLL.Core.Services.Abstractions;

namespace CalreVik.BLL.Core.DependencyInjection
{
    public class UserModule : Autofac.Module
    {
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();
        
        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module " + nameof(UserModule));
            base.Load(builder);

            builder.RegisterType<UsersRecordRepository>().As<IUsersRecordRepository>().SingleInstance();

            builder.RegisterType<UsersRecordDALToBLLMapper>().SingleInstance(); 
            builder.RegisterType<UserBLLToDTOMapper>().SingleInstance(); 

            // Requested through IUserService; the concrete UserService type is not registered as a
            // service of its own.
            builder.RegisterType<UserService>().As<IUserService>().SingleInstance();
        }
    }
}
