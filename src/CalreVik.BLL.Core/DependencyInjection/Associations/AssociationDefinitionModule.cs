/*
 * Registers the association definition components with Autofac. These are a records repository
 * behind its interface, a record-to-business mapper and a business-to-DTO mapper under their own
 * types, and the definition service behind its interface. Each is kept as one shared instance.
 * Nothing here runs until the module is passed to a container builder, which then calls Load.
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
    public class AssociationDefinitionModule : Module
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module AssociationDefinitionModule");
            base.Load(builder);

            // Because of As, the repository resolves only through its interface and not as its
            // concrete type.
            builder.RegisterType<AssociationDefinitionsRecordRepository>().As<IAssociationDefinitionsRecordRepository>().SingleInstance();

            // With no As call, the mappers are resolved by their concrete types.
            builder.RegisterType<AssociationDefinitionsRecordDALToBLLMapper>().SingleInstance();
            builder.RegisterType<AssociationDefinitionBLLToDTOMapper>().SingleInstance();

            builder.RegisterType<AssociationDefinitionService>().As<IAssociationDefinitionService>().SingleInstance();
        }
    }
}
