/*
 * Registers the field repository and mappers as singletons and the field service with the default
 * per-resolution lifetime. It also registers the field value search service as a singleton.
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
    public class FieldModule : Module
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module FieldModule");
            base.Load(builder);

            builder.RegisterType<FieldsRecordRepository>().As<IFieldsRecordRepository>().SingleInstance();

            builder.RegisterType<FieldsRecordDALToBLLMapper>().SingleInstance();
            builder.RegisterType<FieldBLLToDTOMapper>().SingleInstance();

            // There is no SingleInstance here, so each resolution of IFieldService gets a new
            // FieldService, unlike every other registration in this module.
            builder.RegisterType<FieldService>().As<IFieldService>();
            // FieldValueModule registers this same type and interface as well. Autofac keeps both
            // registrations and hands out the one added last for a single resolution, and each
            // registration has its own single instance.
            builder.RegisterType<FieldValueSearchService>().As<IFieldValueSearchService>().SingleInstance();
        }
    }
}
