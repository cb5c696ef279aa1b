/*
 * Registers the field tags definition records repository, its two mappers and the field tags
 * definition service as Autofac singletons. Only the repository and the service carry an interface
 * mapping.
 */
using Autofac;
using CalreVik.BLL.Core.Mapping.BLLToDTO;
using CalreVik.BLL.Core.Mapping.DALToBLL;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Meta;
using CalreVik.DAL.Repository;
using CalreVik.DAL.Repository.Abstractions;
using NLog;

namespace CalreVik.BLL.Core.DependencyInjection.Meta
{
    public class FieldTagsDefinitionModule : Module
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module FieldTagsDefinitionModule");
            base.Load(builder);

            // A singleton resolved from a child lifetime scope is still the root container's one
            // instance, so it is not disposed along with that scope.
            builder.RegisterType<FieldTagsDefinitionsRecordRepository>().As<IFieldTagsDefinitionsRecordRepository>().SingleInstance();

            builder.RegisterType<FieldTagsDefinitionsRecordDALToBLLMapper>().SingleInstance();
            builder.RegisterType<FieldTagsDefinitionBLLToDTOMapper>().SingleInstance();

            builder.RegisterType<FieldTagsDefinitionService>().As<IFieldTagsDefinitionService>().SingleInstance();
        }
    }
}
