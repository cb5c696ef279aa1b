/*
 * Registers user grid option storage, mapping and service components in Autofac, each as one
 * instance shared for the life of the container.
 */
using CalreVik.BLL.Core.Mapping.BLLToDTO;
using CalreVik.BLL.Core.Mapping.DALToBLL;
using CalreVik.DAL.Repository;
using CalreVik.DAL.Repository.Abstractions;
using Autofac;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Users;

namespace CalreVik.BLL.Core.DependencyInjection
{
    public class UserGridOptionModule : Autofac.Module
    {
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();
        
        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module " + nameof(UserGridOptionModule));
            base.Load(builder);

            // Like the service below, the repository is reachable only through its interface.
            builder.RegisterType<UserGridOptionsRepository>().As<IUserGridOptionsRepository>().SingleInstance();

            builder.RegisterType<UserGridOptionsDALToBLLMapper>().SingleInstance(); 
            builder.RegisterType<UserGridOptionBLLToDTOMapper>().SingleInstance(); 

            // Only IUserGridOptionService is exposed; a constructor parameter typed as the
            // concrete UserGridOptionService would not resolve.
            builder.RegisterType<UserGridOptionService>().As<IUserGridOptionService>().SingleInstance();
        }
    }
}
