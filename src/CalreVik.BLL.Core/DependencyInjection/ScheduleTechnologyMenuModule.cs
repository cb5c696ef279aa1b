/*
 * Adds the schedule technology menu components to an Autofac container; the repository and service
 * are reachable only through their interfaces, the two mappers by class type, and each is
 * constructed once.
 */
using Autofac;
using CalreVik.BLL.Core.Mapping.BLLToDTO;
using CalreVik.BLL.Core.Mapping.DALToBLL;
using CalreVik.BLL.Core.Services.Scheduler;
using CalreVik.DAL.Repository;
using CalreVik.DAL.Repository.Abstractions;

namespace CalreVik.BLL.Core.DependencyInjection
{
    public class ScheduleTechnologyMenuModule : Autofac.Module
    {
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();
        
        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module " + nameof(ScheduleTechnologyMenuModule));
            base.Load(builder);

            // If another loaded module also registers IScheduleTechnologyMenusRepository, Autofac
            // returns whichever registration was made last.
            builder.RegisterType<ScheduleTechnologyMenusRepository>().As<IScheduleTechnologyMenusRepository>().SingleInstance();

            builder.RegisterType<ScheduleTechnologyMenusDALToBLLMapper>().SingleInstance(); 
            builder.RegisterType<ScheduleTechnologyMenuBLLToDTOMapper>().SingleInstance(); 

            builder.RegisterType<ScheduleTechnologyMenuService>().As<IScheduleTechnologyMenuService>().SingleInstance();
        }
    }
}
