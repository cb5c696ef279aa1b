/*
 * Registers the association element definition repository, its two mappers and its service with
 * Autofac, each as a single shared instance. Load runs when the module is added to a container
 * builder, and the debug line records that it did.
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
    public class AssociationElementDefinitionModule : Module
    {
        /// <summary>
        /// The logger is static, so it is created once per class and named after that class.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module AssociationElementDefinitionModule");
            base.Load(builder);

            builder.RegisterType<AssociationElementDefinitionsRecordRepository>().As<IAssociationElementDefinitionsRecordRepository>().SingleInstance();

            builder.RegisterType<AssociationElementDefinitionsRecordDALToBLLMapper>().SingleInstance();
            builder.RegisterType<AssociationElementDefinitionBLLToDTOMapper>().SingleInstance();

            // The service is exposed only as IAssociationElementDefinitionService, so asking the
            // container for the concrete type fails.
            builder.RegisterType<AssociationElementDefinitionService>().As<IAssociationElementDefinitionService>().SingleInstance();
        }
    }
}
