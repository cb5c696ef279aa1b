/*
 * Wires the association element records path into Autofac. The repository goes behind its
 * interface, the two mappers are registered by concrete type, and the element service goes behind
 * its interface. All four are singletons, so any state they hold is shared by every caller of the
 * container.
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
    public class AssociationInstanceElementModule : Module
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module AssociationInstanceElementModule");
            base.Load(builder);

            // A singleton keeps whatever it resolved in its constructor for the whole lifetime of
            // the container.
            builder.RegisterType<AssociationElementsRecordRepository>().As<IAssociationElementsRecordRepository>().SingleInstance();

            builder.RegisterType<AssociationElementsRecordDALToBLLMapper>().SingleInstance();
            builder.RegisterType<AssociationElementBLLToDTOMapper>().SingleInstance();

            builder.RegisterType<AssociationInstanceElementService>().As<IAssociationInstanceElementService>().SingleInstance();
        }
    }
}
