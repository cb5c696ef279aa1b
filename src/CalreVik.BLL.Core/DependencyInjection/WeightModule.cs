/*
 * Registers weight record access, weight mapping and the weight service with Autofac as single
 * instances shared across the container.
 */
using Autofac;
using CalreVik.BLL.Core.Mapping.BLLToDTO;
using CalreVik.BLL.Core.Mapping.DALToBLL;
using CalreVik.BLL.Core.Services.Meta;
using CalreVik.DAL.Repository;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions;

namespace CalreVik.BLL.Core.DependencyInjection
{
    public class WeightModule : Autofac.Module
    {
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();
        
        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module " + nameof(WeightModule));
            base.Load(builder);

            // Only the interface is exposed, so a dependency on the concrete
            // WeightsRecordRepository type would fail to resolve.
            builder.RegisterType<WeightsRecordRepository>().As<IWeightsRecordRepository>().SingleInstance();

            builder.RegisterType<WeightsRecordDALToBLLMapper>().SingleInstance(); 
            builder.RegisterType<WeightBLLToDTOMapper>().SingleInstance(); 

            // The service is likewise reachable only as IWeightService.
            builder.RegisterType<WeightService>().As<IWeightService>().SingleInstance();
        }
    }
}
