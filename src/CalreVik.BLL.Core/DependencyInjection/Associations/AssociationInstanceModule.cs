/*
 * Registers the association instance components, plus a signature computation service, as Autofac
 * singletons. The repository and both services are reachable only through their interfaces, while
 * the two mappers are reached by concrete type. The first resolution creates each instance, and
 * later resolutions return that same one.
 */
using Autofac;
using CalreVik.BLL.Core.Mapping.BLLToDTO;
using CalreVik.BLL.Core.Mapping.DALToBLL;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Core.Services.Associations;
using CalreVik.DAL.Repository;
using CalreVik.DAL.Repository.Abstractions;
using NLog;

namespace CalreVik.BLL.Core.DependencyInjection.Associations
{
    public class AssociationInstanceModule : Module
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module AssociationInstanceModule");
            base.Load(builder);

            builder.RegisterType<AssociationsRecordRepository>().As<IAssociationsRecordRepository>().SingleInstance();

            builder.RegisterType<AssociationsRecordDALToBLLMapper>().SingleInstance();
            builder.RegisterType<AssociationInstanceBLLToDTOMapper>().SingleInstance();

            builder.RegisterType<AssociationInstanceService>().As<IAssociationInstanceService>().SingleInstance();
            // Registered next to the instance service, with the same single-instance lifetime.
            builder.RegisterType<ElementsSignatureComputationService>().As<IElementsSignatureComputationService>().SingleInstance();
        }
    }
}
