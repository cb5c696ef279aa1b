/*
 * Autofac module that wires the association link termination components: repository, DAL-to-BLL
 * mapper, BLL-to-DTO mapper and service. Each is one shared instance per container. The repository
 * and service resolve only through their interfaces, while the two mappers resolve by concrete
 * class. Autofac resolves dependencies at resolve time, so the order of these calls does not
 * matter.
 */
using Autofac;
using NLog;
using NLog.Fluent;

using CalreVik.DAL.Repository;
using CalreVik.DAL.Repository.Abstractions;

using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Core.Services.Associations;
using CalreVik.BLL.Core.Mapping.DALToBLL;
using CalreVik.BLL.Core.Mapping.BLLToDTO;

namespace CalreVik.BLL.Core.DependencyInjection.Associations
{
    public class AssociationLinkTerminationModule : Module
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module AssociationLinkTerminationModule");
            base.Load(builder);

            builder.RegisterType<AssociationLinkTerminationsRecordRepository>().As<IAssociationLinkTerminationsRecordRepository>().SingleInstance();
            // Without As<>, this mapper is available only as its concrete type, so anything that
            // needs it must request the class itself.
            builder.RegisterType<AssociationLinkTerminationsRecordDALToBLLMapper>().SingleInstance();
            builder.RegisterType<AssociationLinkTerminationBLLToDTOMapper>().SingleInstance();
            builder.RegisterType<AssociationLinkTerminationService>().As<IAssociationLinkTerminationService>().SingleInstance();
            
        }
    }
}
