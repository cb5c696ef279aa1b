/*
 * Wires role right feature records into Autofac as a repository, a records-to-business mapper, a
 * business-to-DTO mapper and a service, each built once and then shared for the container's
 * lifetime.
 */
using CalreVik.BLL.Core.Mapping.BLLToDTO;
using CalreVik.BLL.Core.Mapping.DALToBLL;
using Autofac;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.DAL.Repository;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.BLL.Core.Services.Security;

namespace CalreVik.BLL.Core.DependencyInjection
{
    public class RoleRightFeatureModule : Autofac.Module
    {
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();
        
        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module " + nameof(RoleRightFeatureModule));
            base.Load(builder);

            builder.RegisterType<RoleRightFeaturesRecordRepository>().As<IRoleRightFeaturesRecordRepository>().SingleInstance();

            // The mappers have no As clause, so they are resolved by their own class type rather
            // than through an interface.
            builder.RegisterType<RoleRightFeaturesRecordDALToBLLMapper>().SingleInstance(); 
            builder.RegisterType<RoleRightFeatureBLLToDTOMapper>().SingleInstance(); 

            builder.RegisterType<RoleRightFeatureService>().As<IRoleRightFeatureService>().SingleInstance();
        }
    }
}
