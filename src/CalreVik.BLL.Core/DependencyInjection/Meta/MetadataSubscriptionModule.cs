/*
 * Registers the metadata subscription repository, both mappers and the service with Autofac, each
 * as a single instance that every resolve from the container shares. The repository and the
 * service are exposed through their interfaces. The two mappers can only be resolved by their
 * concrete types, which is how the service constructor asks for the DAL-to-BLL mapper.
 */
using Autofac;
using CalreVik.DAL.Repository; 
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.BLL.Core.Mapping.DALToBLL; 
using CalreVik.BLL.Core.Mapping.BLLToDTO; 
using CalreVik.BLL.Core.Services.Meta;
using CalreVik.BLL.Core.Services.Abstractions;

namespace CalreVik.BLL.Core.DependencyInjection.Meta;

public class MetadataSubscriptionModule : Module
{
    private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

    protected override void Load(ContainerBuilder builder)
    {
        Logger.Debug($"Loading DI module {nameof(MetadataSubscriptionModule)}");

        base.Load(builder);

       
        _ = builder.RegisterType<MetadataSubscriptionsRecordRepository>()
            .As<IMetadataSubscriptionsRecordRepository>()
            .SingleInstance();
       
        _ = builder.RegisterType<MetadataSubscriptionsRecordDALToBLLMapper>().SingleInstance();
       
        _ = builder.RegisterType<MetadataSubscriptionBLLToDTOMapper>().SingleInstance();
       
        _ = builder.RegisterType<MetadataSubscriptionService>()
            .As<IMetadataSubscriptionService>()
            .SingleInstance();
           
    }
}
