/*
 * Registers user action components with Autofac: a repository and a service behind interfaces,
 * plus two mappers by concrete type, all as container-wide singletons.
 */
using Autofac;
using CalreVik.BLL.Core.Mapping.BLLToDTO;
using CalreVik.BLL.Core.Mapping.DALToBLL;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Users;
using CalreVik.DAL.Repository;
using CalreVik.DAL.Repository.Abstractions;

namespace CalreVik.BLL.Core.DependencyInjection
{
    public class UserActionModule : Autofac.Module
    {
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();
        
        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module " + nameof(UserActionModule));
            base.Load(builder);

            builder.RegisterType<UserActionsRecordRepository>().As<IUserActionsRecordRepository>().SingleInstance();

            // These mappers are singletons too, so any service taking them through its constructor
            // shares the same mapper instances as every other consumer.
            builder.RegisterType<UserActionsRecordDALToBLLMapper>().SingleInstance(); 
            builder.RegisterType<UserActionBLLToDTOMapper>().SingleInstance(); 

            builder.RegisterType<UserActionService>().As<IUserActionService>().SingleInstance();
        }
    }
}
