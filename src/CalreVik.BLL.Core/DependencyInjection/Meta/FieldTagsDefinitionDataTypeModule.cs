/*
 * Registers the field tags definition data type repository, its record-to-business and
 * business-to-DTO mappers, and its service with Autofac. Each is a single instance. The repository
 * and service are exposed only through their interfaces, so consumers depend on
 * IFieldTagsDefinitionDataTypesRecordRepository and IFieldTagsDefinitionDataTypeService.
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
    public class FieldTagsDefinitionDataTypeModule : Module
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module FieldTagsDefinitionDataTypeModule");
            base.Load(builder);

            builder.RegisterType<FieldTagsDefinitionDataTypesRecordRepository>().As<IFieldTagsDefinitionDataTypesRecordRepository>().SingleInstance();

            builder.RegisterType<FieldTagsDefinitionDataTypesRecordDALToBLLMapper>().SingleInstance();
            builder.RegisterType<FieldTagsDefinitionDataTypeBLLToDTOMapper>().SingleInstance();

            // The first resolution of IFieldTagsDefinitionDataTypeService builds the service, and
            // every later request reuses it.
            builder.RegisterType<FieldTagsDefinitionDataTypeService>().As<IFieldTagsDefinitionDataTypeService>().SingleInstance();
        }
    }
}
