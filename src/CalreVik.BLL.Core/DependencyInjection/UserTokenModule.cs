/*
 * Registers the user token repository, its records-to-business and business-to-DTO mappers, and
 * the user token service with Autofac as single shared instances.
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
    public class UserTokenModule : Autofac.Module
    {
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();
        
        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module " + nameof(UserTokenModule));
            base.Load(builder);

            builder.RegisterType<UserTokensRecordRepository>().As<IUserTokensRecordRepository>().SingleInstance();

            builder.RegisterType<UserTokensRecordDALToBLLMapper>().SingleInstance(); 
            builder.RegisterType<UserTokenBLLToDTOMapper>().SingleInstance(); 

            // Because the service is a singleton, the repository and mappers it receives are
            // resolved once, when it is first requested, and then kept.
            builder.RegisterType<UserTokenService>().As<IUserTokenService>().SingleInstance();
        }
    }
}
