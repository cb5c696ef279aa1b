/*
 * Autofac module that wires the association link type components, namely repository, DAL-to-BLL
 * mapper, BLL-to-DTO mapper and service, each as one shared instance per container. Autofac
 * resolves their dependencies at resolve time, so registration order is irrelevant.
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
    public class AssociationLinkTypeModule : Module
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module AssociationLinkTypeModule");
            base.Load(builder);
            
            // Binding to the interface means the repository can be resolved only as
            // IAssociationLinkTypesRecordRepository, not by its class.
            builder.RegisterType<AssociationLinkTypesRecordRepository>().As<IAssociationLinkTypesRecordRepository>().SingleInstance();            
            // The mappers have no As<> clause, so they resolve by concrete class.
            builder.RegisterType<AssociationLinkTypesRecordDALToBLLMapper>().SingleInstance();
            builder.RegisterType<AssociationLinkTypeBLLToDTOMapper>().SingleInstance();
            builder.RegisterType<AssociationLinkTypeService>().As<IAssociationLinkTypeService>().SingleInstance();
        }
    }
}
