/*
 * Registers the domain record repository, its DAL-to-BLL and BLL-to-DTO mappers and the domain
 * service with Autofac, each as one shared instance for the container's lifetime.
 */
using Autofac;

namespace CalreVik.BLL.Core.DependencyInjection
{
    public class DomainModule : Autofac.Module
    {
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module DomainModule");

            base.Load(builder);

            // Because an interface is given, Autofac exposes the repository only as
            // IDomainsRecordRepository; asking for the concrete class would fail unless AsSelf
            // were added.
            builder.RegisterType<DAL.Repository.DomainsRecordRepository>()
                .As<DAL.Repository.Abstractions.IDomainsRecordRepository>()
                .SingleInstance();


            builder.RegisterType<Mapping.DALToBLL.DomainsRecordDALToBLLMapper>()
                .SingleInstance();

            builder.RegisterType<Mapping.BLLToDTO.DomainBLLToDTOMapper>()
                .SingleInstance();


            builder.RegisterType<Services.Domains.DomainService>()
                .As<Services.Abstractions.IDomainService>()
                .SingleInstance();
        }
    }
}
